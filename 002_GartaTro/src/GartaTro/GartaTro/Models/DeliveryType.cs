/*
 * A selectable delivery type with a minimum and maximum temperature. DisplayText is an alias of
 * DeliveryTypeName, so editing either one changes the other.
 */
namespace GartaTro.Models
{
    public class DeliveryType : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;

        public int DeliveryTypeID { get; set; }

        public string DeliveryTypeName { get; set; }

        public double MinTemp { get; set; }

        public double MaxTemp { get; set; }

        public string DisplayText
        {
            get => DeliveryTypeName;
            set => DeliveryTypeName = value;
        }

        /// <summary>
        /// This is the only property here that raises a change notification; changes to the name or
        /// the range are not announced.
        /// </summary>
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
