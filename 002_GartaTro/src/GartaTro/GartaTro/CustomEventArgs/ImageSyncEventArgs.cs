/*
 * Carries image sync progress for event handlers: the total photo count, how many are synced and
 * the sync state, all set once in the constructor and read-only afterwards.
 */
using GartaTro.Enums;
using System;

namespace GartaTro.CustomEventArgs
{
    /// <summary>
    /// Event custom arguments used in dashboard image download.
    /// </summary>
    public class ImageSyncEventArgs : EventArgs
    {
        public ImageSyncEventArgs(int allPhotoCount, int syncedPhotoCount, SyncState syncState)
        {
            this.AllPhotoCount = allPhotoCount;
            this.SyncedPhotoCount = syncedPhotoCount;
            this.SyncState = syncState;
        }

        public int AllPhotoCount { get; }

        public int SyncedPhotoCount { get; }

        public SyncState SyncState { get; }
    }
}
