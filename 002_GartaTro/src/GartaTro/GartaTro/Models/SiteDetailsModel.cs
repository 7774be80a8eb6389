namespace GartaTro.Models
{
    /// <summary>
    /// The site details shown on the settings site page.
    /// </summary>
    public class SiteDetailsModel
    {
        public string SiteName { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Contact { get; set; }

        public string EmailID { get; set; }
    }
}
