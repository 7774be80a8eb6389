/*
 * A region that carries only a name string.
 */
namespace GartaTro.Models
{
    public class RegionModel
    {
        public string Name { get; set; }
    }
}
