/*
 * Cache layer whose calls choose a resource by the Resource enum. Fetches accept flags to ignore
 * the cache, force a refresh, or read from the cache only. It also saves and posts items, fetches
 * photos, clears the cache for sync, returns fetch tasks, cancels all work, and registers handlers
 * on a messaging center.
 */
using GartaTro.Enums;
using GartaTro.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GartaTro.Cache
{
    public interface ICacheProxy
    {
        void RegisterMessageHandlers(IMessagingCenter messagingCenter);

        Task<bool> SaveAndPostItemAsync<T>(Resource resource, string id = null, T item = default);

        Task<bool> PostDataOnline<T>(Resource item, T data);

        Task<ResponseModel<T>> FetchItemAsync<T>(Resource item, string id, object param = null, bool IgnoreCache = false, bool forceRefresh = false, bool isFetchedFromCacheOnly = false);

        Task<ResponseModel<PhotoData>> FetchPhotoItemAsync(string id, object param);

        Task ClearCacheForSync();

        List<Task> GetAllFetchTask(bool IgnoreCache = true);

        void CancelAll();
    }
}
