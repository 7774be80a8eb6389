/*
 * Sync progress states; Syncing is 0 and therefore the default.
 */
namespace GartaTro.Enums
{
    public enum SyncState
    {
        Syncing = 0,

        Complete = 1,

        Error = 2,
    }
}
