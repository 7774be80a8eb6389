/*
 * Anything that exposes a settable SearchText string.
 */
namespace GartaTro.Services
{
    public interface ISearchable
    {
        string SearchText { get; set; }
    }
}
