/*
 * Pairs an item name with its SyncState. Setting SyncState always raises a change notification,
 * even when the value is unchanged, while ItemName raises none.
 */
using GartaTro.Enums;

namespace GartaTro.Models
{
    public class APISyncModel : BaseNotifyPropertyChanged
    {
        private SyncState syncState;

        public string ItemName { get; set; }

        public SyncState SyncState
        {
            get => syncState;
            set
            {
                syncState = value;
                NotifyPropertyChanged(nameof(SyncState));
            }
        }
    }
}
