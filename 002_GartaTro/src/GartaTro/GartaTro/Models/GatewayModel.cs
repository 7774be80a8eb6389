/*
 * A gateway, described only by the premises it belongs to.
 */
namespace GartaTro.Models
{
    public class GatewayModel
    {
        public PremisesModel Premises { get; set; }
    }
}
