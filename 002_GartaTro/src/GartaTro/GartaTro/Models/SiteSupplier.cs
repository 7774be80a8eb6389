/*
 * A selectable supplier. DisplayText reads and writes SupplierName, and only IsCellItemSelected
 * announces changes, so renaming a supplier does not refresh bindings.
 */
namespace GartaTro.Models
{
    public class SiteSupplier : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;

        public int SupplierID { get; set; }

        public string SupplierName { get; set; }

        public string DisplayText
        {
            get => SupplierName;
            set => SupplierName = value;
        }

        public bool IsCellItemSelected
        {
            get => isCellItemSelected;
            set
            {
                isCellItemSelected = value;
                NotifyPropertyChanged(nameof(IsCellItemSelected));
            }
        }
    }
}
