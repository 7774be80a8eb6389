/*
 * Links one product to one supplier by ID; several rows give several links.
 */
namespace GartaTro.Models
{
    public class ProductSupplierModel
    {
        public int ProductID { get; set; }

        public int SupplierID { get; set; }
    }
}
