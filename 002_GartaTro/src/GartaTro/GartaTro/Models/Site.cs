/*
 * Site details extended with a premise ID and an active flag.
 */
namespace GartaTro.Models
{
    public class Site : SiteDetailsModel
    {
        public int PremiseID { get; set; }

        public bool IsActive { get; set; }
    }
}
