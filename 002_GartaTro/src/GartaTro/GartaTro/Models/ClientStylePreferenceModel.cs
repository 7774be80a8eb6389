/*
 * Client branding as three strings: a primary color, a tertiary color and a logo.
 */
namespace GartaTro.Models
{
    public class ClientStylePreferenceModel
    {
        public string PrimaryColor { get; set; }

        public string TertiaryColor { get; set; }

        public string Logo { get; set; }
    }
}
