/*
 * A selectable staff member with ID, name, site and PIN string. DisplayText is an alias of
 * StaffName, and IsCellItemSelected is the only property that raises PropertyChanged, even when
 * the same value is set again.
 */
namespace GartaTro.Models
{
    public class Staff : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;

        public int StaffID { get; set; }

        public string StaffName { get; set; }

        public int SiteID { get; set; }

        public string Pin { get; set; }

        public string DisplayText
        {
            get => StaffName;
            set => StaffName = value;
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
