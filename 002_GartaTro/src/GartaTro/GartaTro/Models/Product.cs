/*
 * A selectable product with NUBDDays and a TraceabilityStatus. DisplayText is an alias of
 * ProductName, and only selection raises change notifications.
 */
using GartaTro.Enums;

namespace GartaTro.Models
{
    public class Product : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;

        public int ProductID { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// A double, so fractional day counts such as 1.5 are kept.
        /// </summary>
        public double NUBDDays { get; set; }

        public TraceabilityStatus Status { get; set; }

        public string DisplayText
        {
            get => ProductName;
            set => ProductName = value;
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
