/*
 * A selectable custom list entry. DisplayText reads and writes Title, and only IsCellItemSelected
 * raises change notifications.
 */
namespace GartaTro.Models
{
    public class CustomListItemModel : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;

        public int CustomListID { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null rather than reading as false.
        /// </summary>
        public bool? Value { get; set; }

        public string DisplayText
        {
            get => Title;
            set => Title = value;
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
