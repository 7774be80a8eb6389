/*
 * Premises with a name and the region they sit in.
 */
namespace GartaTro.Models
{
    public class PremisesModel
    {
        public string Name { get; set; }

        public RegionModel Region { get; set; }
    }
}
