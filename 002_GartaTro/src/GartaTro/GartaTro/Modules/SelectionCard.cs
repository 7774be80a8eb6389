/*
 * Carries a selection type as a single string.
 */
namespace GartaTro.Modules
{
    public class SelectionCard
    {
        public string SelectionType { get; set; }
    }
}
