/*
 * A client's active flag together with its style preferences (colors and logo).
 */
namespace GartaTro.Models
{
    public class ClientDetailModel
    {
        public bool IsActive { get; set; }

        public ClientStylePreferenceModel ClientStylePreference { get; set; }
    }
}
