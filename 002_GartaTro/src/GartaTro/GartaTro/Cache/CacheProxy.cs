/*
 * Routes reads and writes between the view models and the API service, with a local cache and the
 * context holder in between. Fetches pick a cache key and an API call for each Resource value, may
 * fall back to the cache when offline, and store what comes back in the context holder. Saves
 * first write module logs, traceability lists and photos locally, then start the API call without
 * waiting for it. Success messages from the job processors arrive once RegisterMessageHandlers has
 * subscribed, and they update offline ids, synced flags and cached lists. The in-progress module
 * log lists are rewritten under one lock shared by all instances.
 */
using GartaTro.API;
using GartaTro.Auth;
using GartaTro.BackgroundJobs;
using GartaTro.Core;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Logger;
using GartaTro.Models;
using GartaTro.ModuleLogsOfflineConverter;
using GartaTro.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GartaTro.Cache
{
    /// <summary>
    /// Sits between the view models and the api service: reads from the cache first unless told otherwise,
    /// keeps the results in the context holder and saves writes locally before they are posted.
    /// </summary>
    public class CacheProxy : ICacheProxy
    {
        /// <summary>
        /// Lists the cache key prefixes that ClearCacheForSync removes; a stored key matches when
        /// its text before the first comma equals one of them, so longer keys starting with one of
        /// these and a comma are cleared as well.
        /// </summary>
        private static readonly string[] SyncedCacheKeys =
        {
            GlobalConstants.CacheKey.SingleModule,
            GlobalConstants.CacheKey.SiteModules,
            GlobalConstants.CacheKey.ClientDeliveryTypes,
            GlobalConstants.CacheKey.SiteSuppliers,
            GlobalConstants.CacheKey.SiteProducts,
            GlobalConstants.CacheKey.SiteStaff,
            GlobalConstants.CacheKey.SitePreference,
            GlobalConstants.CacheKey.ClientCustomListDetail,
            GlobalConstants.CacheKey.InProgressModuleLogs,
            GlobalConstants.CacheKey.DateWiseModuleLogs,
            GlobalConstants.CacheKey.Refrigeration,
            GlobalConstants.CacheKey.RefrigerationCabins,
            GlobalConstants.CacheKey.ModuleTraceability,
            GlobalConstants.CacheKey.AllNotifications,
            GlobalConstants.CacheKey.NotificationReasons,
            GlobalConstants.CacheKey.NotificationCorrectiveActions,
            GlobalConstants.CacheKey.SiteDetails,
            GlobalConstants.CacheKey.ClientDetails,
            GlobalConstants.CacheKey.ProductSupplierMappings,
        };

        // Guards the cached in-progress lists, which a save and the job processors' success messages change at once.
        private static readonly System.Threading.SemaphoreSlim InProgressLogsLock = new System.Threading.SemaphoreSlim(1, 1);
        /// <summary>
        /// Collaborators are set once by the constructor; apiService.IgnoreCache is a single
        /// setting on the shared service, written before each fetch.
        /// </summary>
        private readonly IApiService apiService;
        private readonly ICacheStorage cacheStorage;
        private readonly ContextHolder contextHolder;
        private readonly ITokenStore tokenStore;
        private readonly IMachine machine;
        private readonly ModuleLogOfflineConverter offlineConverter;
        private readonly PhotoDbService photoDb;
        private readonly ILoggerService logService;

        public CacheProxy(IApiService apiService, ICacheStorage cacheStorage, ContextHolder contextHolder, ITokenStore tokenStore, IMachine machine, ModuleLogOfflineConverter offlineConverter, PhotoDbService photoDb, ILoggerService logService)
        {
            this.apiService = apiService;
            this.cacheStorage = cacheStorage;
            this.contextHolder = contextHolder;
            this.tokenStore = tokenStore;
            this.machine = machine;
            this.offlineConverter = offlineConverter;
            this.photoDb = photoDb;
            this.logService = logService;
        }

        /// <summary>
        /// This class maps offline ids to online ids, marks logs and photos synced and sets new
        /// trace ids only in the handler reached through this subscription. The handler's task is
        /// discarded, so OnRequestSucceededAsync logs its own errors.
        /// </summary>
        public void RegisterMessageHandlers(IMessagingCenter messagingCenter)
        {
            messagingCenter.Subscribe<IJobProcessor<HttpRequestJob>, HttpRequestJob>(
                this,
                GlobalConstants.MessagingCenterMessageKeys.OnRequestSucceeded,
                (sender, job) => _ = OnRequestSucceededAsync(job));
        }

        /// <summary>
        /// Stores the item locally when its type and the resource match a case below, then returns
        /// PostDataOnline's result. A null item, or one matching no case, is only posted.
        /// </summary>
        public async Task<bool> SaveAndPostItemAsync<T>(Resource resource, string id = null, T item = default)
        {
            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.SavePostDataToQueueCalled, resource.ToString()));

            switch (item)
            {
                case ModuleLogModel log when resource == Resource.CreateModuleLog:
                    // A new log gets its OfflineID here, and the context's current log gets the
                    // same id, so both name one cached entry.
                    if (string.IsNullOrWhiteSpace(log.OfflineID))
                    {
                        log.OfflineID = Guid.NewGuid().ToString();
                        contextHolder.CurrentModuleLog.OfflineID = log.OfflineID;
                    }

                    // Saved with isSynced false; the flag turns true only in
                    // OnRequestSucceededAsync.
                    await SaveModuleLogOfflineAsync(log, false);
                    break;
                case ModuleLogModel log when resource == Resource.UpdateModuleLog:
                    if (string.IsNullOrWhiteSpace(log.Id))
                    {
                        // A log without an Id takes its online id from the converter's OfflineID
                        // mapping, which OnRequestSucceededAsync writes when a create succeeds.
                        log.Id = await offlineConverter.GetModuleLogOnlineId(log.OfflineID);
                    }

                    await SaveModuleLogOfflineAsync(log, false);
                    break;
                // The context's traceability list is saved whole, as it stands; the item itself is
                // not added here, and nothing is saved when the context has no list.
                case Traceability _ when contextHolder.Traceabilities != null:
                    await cacheStorage.SaveAsync(
                        GlobalConstants.CacheKey.ModuleTraceability.GenerateCacheKey(id),
                        new ResponseModel<List<Traceability>> { Data = contextHolder.Traceabilities, IsSuccess = true });
                    break;
                // Only photos that carry image data are stored; a photo known by its name alone is
                // skipped here.
                case PhotoData photo when !string.IsNullOrEmpty(photo.PhotoBase64Data):
                    photoDb.SavePhoto(photo, false);
                    break;
            }

            return await PostDataOnline(resource, item);
        }

        /// <summary>
        /// Starts the API call for the resource and returns an already completed task: true when
        /// the resource has a case, even for a photo without data, and false otherwise. True means
        /// the call was started, not that it succeeded; data of the wrong type reaches the API as
        /// null through the as casts.
        /// </summary>
        public Task<bool> PostDataOnline<T>(Resource item, T data)
        {
            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.PostDataOnlineCalled, item.ToString()));

            // The job is queued as soon as the call is made; its answer arrives through OnRequestSucceeded.
            switch (item)
            {
                case Resource.CreateModuleLog:
                    _ = apiService.CreateModuleLog(data as ModuleLogModel);
                    break;
                case Resource.UpdateModuleLog:
                    _ = apiService.UpdateModuleLog(data as ModuleLogModel);
                    break;
                case Resource.Traceability:
                    _ = apiService.PostTraceabilityDataAsync(data as Traceability);
                    break;
                case Resource.Photos:
                    // A photo known only by its name (a batch's earlier photo) is on the server already.
                    if (!string.IsNullOrEmpty((data as PhotoData)?.PhotoBase64Data))
                    {
                        _ = apiService.UploadPhotos(data as PhotoData);
                    }
                    break;
                case Resource.NotificationAlert:
                    // Convert.ToInt32 takes the boxed value, so an int or a numeric string works
                    // and null becomes 0.
                    _ = apiService.PostAlertNotificationDismiss(Convert.ToInt32(data));
                    break;
                case Resource.NotificationAlarm:
                    _ = apiService.PostAlarmNotificationDismiss(data as NotificationsListDisplayModel);
                    break;
                case Resource.TimerReminder:
                    _ = apiService.PostScheduledReminder(data as ReminderRequest);
                    break;
                case Resource.Files:
                case Resource.FileUpload:
                    _ = apiService.UploadFile(data as FileData);
                    break;
                // A resource without a case here, Resource.Modules for one, posts nothing and
                // reports false.
                default:
                    return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// T must match the result type of the API call CallApi picks, or the cast throws
        /// InvalidCastException. An unsupported resource throws NotSupportedException, and a
        /// non-numeric id throws FormatException where CallApi parses it.
        /// </summary>
        public async Task<ResponseModel<T>> FetchItemAsync<T>(Resource item, string id, object param = null, bool IgnoreCache = false, bool forceRefresh = false, bool isFetchedFromCacheOnly = false)
        {
            // Either flag alone asks for a fresh copy.
            var ignoreCache = IgnoreCache || forceRefresh;

            // Read the cache only when told so, or when a fresh copy cannot be had offline.
            if (isFetchedFromCacheOnly || (ignoreCache && !machine.IsInternetAvailable()))
            {
                var key = GetCacheKey(item, id, param);
                // Whether a copy exists is tested by reading the entry as a string. A resource
                // without a key, or a missing entry, ends the call here with IsSuccess false and
                // IsCached true, and the API is never called.
                if (key == null || await cacheStorage.GetByKeyAsync<string>(key) == null)
                {
                    return new ResponseModel<T> { IsSuccess = false, IsCached = true };
                }

                // A copy exists, so the call below is made with IgnoreCache false. Example:
                // IgnoreCache true while offline, with a cached entry, ends here with ignoreCache
                // false; the same call online skips this block and keeps true.
                ignoreCache = false;
            }

            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.FetchItemOnlineStarted, item.ToString()));
            apiService.IgnoreCache = ignoreCache;
            // CallApi returns the task as object because each resource has its own result type;
            // the cast restores it.
            var response = await (Task<ResponseModel<T>>)CallApi(item, id, param);
            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.FetchItemOnlineFinished, item.ToString()));

            // Only data that arrived goes to the context; a failed or empty response leaves the
            // context's previous value in place.
            if (response != null && response.Data != null)
            {
                KeepInContext(item, response.Data);
            }

            return response ?? new ResponseModel<T> { IsSuccess = false };
        }

        /// <summary>
        /// Looks the photo up by id in the local photo database first and returns it marked
        /// IsCached; only when none is stored is it downloaded.
        /// </summary>
        public async Task<ResponseModel<PhotoData>> FetchPhotoItemAsync(string id, object param)
        {
            var localPhoto = photoDb.GetPhotos(new List<string> { id }).FirstOrDefault();
            if (localPhoto != null)
            {
                return new ResponseModel<PhotoData> { Data = localPhoto, IsSuccess = true, IsCached = true };
            }

            apiService.IgnoreCache = false;
            return await apiService.DownloadPhotos(id);
        }

        public async Task ClearCacheForSync()
        {
            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ClearCacheCalled));

            // Active and expired keys are both gathered, so stale entries are cleared too;
            // Distinct keeps a key found in both lists once.
            var keys = (await cacheStorage.GetAllKeysAsync(MonkeyCache.CacheState.Active))
                .Concat(await cacheStorage.GetAllKeysAsync(MonkeyCache.CacheState.Expired))
                .Where(key => SyncedCacheKeys.Contains(key.Split(',')[0]))
                .Distinct()
                .ToArray();

            if (keys.Length > 0)
            {
                cacheStorage.ClearByKey(keys);
            }
        }

        /// <summary>
        /// Starts all the site and client fetches at once and returns their running tasks for the
        /// caller to await. Site-scoped resources use tokenStore.SiteId and client-scoped ones use
        /// ClientId. IgnoreCache defaults to true here, unlike in FetchItemAsync.
        /// </summary>
        public List<Task> GetAllFetchTask(bool IgnoreCache = true)
        {
            string siteId = tokenStore.SiteId.ToString(), clientId = tokenStore.ClientId.ToString();

            var tasks = new List<Task>
            {
                FetchItemAsync<List<ModuleModel>>(Resource.Modules, siteId, null, IgnoreCache),
                FetchItemAsync<List<SiteSupplier>>(Resource.Suppliers, siteId, null, IgnoreCache),
                FetchItemAsync<List<Staff>>(Resource.Staffs, siteId, null, IgnoreCache),
                FetchItemAsync<List<DeliveryType>>(Resource.DeliveryTypes, clientId, null, IgnoreCache),
                FetchItemAsync<List<Product>>(Resource.Products, siteId, null, IgnoreCache),
                FetchItemAsync<List<CustomListMapper>>(Resource.CustomList, clientId, null, IgnoreCache),
                FetchItemAsync<SitePreferences>(Resource.Preferences, siteId, null, IgnoreCache),
                FetchItemAsync<List<Traceability>>(Resource.Traceability, siteId, null, IgnoreCache),
                FetchItemAsync<List<NotificationsListDisplayModel>>(Resource.Notifications, siteId, null, IgnoreCache),
                FetchItemAsync<List<NotificationActionModel>>(Resource.Reasons, clientId, null, IgnoreCache),
                FetchItemAsync<List<NotificationActionModel>>(Resource.CorrectiveActions, clientId, null, IgnoreCache),
                FetchItemAsync<Site>(Resource.SiteDetail, siteId, null, IgnoreCache),
                FetchItemAsync<ClientDetailModel>(Resource.ClientDetails, clientId, null, IgnoreCache),
                FetchItemAsync<List<ProductSupplierModel>>(Resource.ProductSupplierMappings, clientId, null, IgnoreCache),
            };

            // Locations are fetched only while both preference flags hold, and a flag never
            // written counts as true, so the list has 14 tasks, or 15 with locations.
            if (Xamarin.Essentials.Preferences.Get(GlobalConstants.PreferencesKey.IsValidPremiseId, true) && Xamarin.Essentials.Preferences.Get(GlobalConstants.PreferencesKey.IsValidCompanyId, true))
            {
                tasks.Add(FetchItemAsync<LocationModel>(Resource.Locations, siteId, null, IgnoreCache));
            }

            return tasks;
        }

        public void CancelAll()
        {
            logService.Trace(GetType().Name.LogEvent(GlobalConstants.EventLogConstants.CancelAllCalled));
            apiService.CancelRunningRequests();
        }

        /// <summary>
        /// Maps each fetchable resource to its API call and returns the unawaited task as object.
        /// Ids are parsed as int except for SingleModule and Photos, the module log lists take
        /// their request from param, and a resource without a case, such as CreateModuleLog, throws
        /// NotSupportedException.
        /// </summary>
        private object CallApi(Resource item, string id, object param)
        {
            switch (item)
            {
                case Resource.SingleModule:
                    return apiService.GetModuleByIdAsync(id);
                case Resource.Modules:
                    return apiService.GetModulesBySiteIdAsync(int.Parse(id));
                case Resource.DeliveryTypes:
                    return apiService.GetClientDeliveryTypesByIdAsync(int.Parse(id));
                case Resource.Suppliers:
                    return apiService.GetSuppliersBySiteIdAsync(int.Parse(id));
                case Resource.Products:
                    return apiService.GetProductsBySiteIdAsync(int.Parse(id));
                case Resource.Staffs:
                    return apiService.GetAllStaffBySiteIdAsync(int.Parse(id));
                case Resource.Preferences:
                    return apiService.GetSitePreferencesAsync(int.Parse(id));
                case Resource.CustomList:
                    return apiService.GetAllCustomListByClientId(int.Parse(id));
                case Resource.InProgressModuleLogs:
                    // With no request model in param, id becomes the module id of a default
                    // request for incomplete logs.
                    return apiService.GetAllModulelogsByStatus(InProgressRequest(id, param));
                case Resource.ModuleLog:
                case Resource.DateWiseModuleLogs:
                    return apiService.GetAllModulelogs(param as ModuleLogRequestModel);
                case Resource.Locations:
                    return apiService.GetAllCabinetDataBySiteIdAsync(int.Parse(id));
                case Resource.Traceability:
                    return apiService.GetTraceabilityDataAsync(int.Parse(id));
                case Resource.Notifications:
                    return apiService.GetAllNotificationsBySiteIDAsync(int.Parse(id));
                case Resource.Reasons:
                case Resource.NotificationReasons:
                    return apiService.GetNotificationReasonsByClientIDAsync(int.Parse(id));
                case Resource.CorrectiveActions:
                    return apiService.GetNotificationCorrectiveActionsByClientIDAsync(int.Parse(id));
                case Resource.SiteDetail:
                    return apiService.GetSiteDetailsById(int.Parse(id));
                case Resource.ClientDetails:
                    return apiService.GetClientDetailByClientIDAsync(int.Parse(id));
                case Resource.ProductSupplierMappings:
                    return apiService.GetProductSupplierMappingsByClientIDAsync(int.Parse(id));
                case Resource.Photos:
                    return apiService.DownloadPhotos(id);
                default:
                    throw new NotSupportedException($"No fetch for {item}");
            }
        }

        /// <summary>
        /// Gives the cache key for the same resources that CallApi serves, or null when a resource
        /// has none. FetchItemAsync uses this key to decide whether an offline read can go ahead,
        /// so cases here must stay in step with CallApi.
        /// </summary>
        private string GetCacheKey(Resource item, string id, object param)
        {
            switch (item)
            {
                case Resource.SingleModule:
                    return GlobalConstants.CacheKey.SingleModule.GenerateCacheKey(id);
                case Resource.Modules:
                    return GlobalConstants.CacheKey.SiteModules.GenerateCacheKey(id);
                case Resource.DeliveryTypes:
                    return GlobalConstants.CacheKey.ClientDeliveryTypes.GenerateCacheKey(id);
                case Resource.Suppliers:
                    return GlobalConstants.CacheKey.SiteSuppliers.GenerateCacheKey(id);
                case Resource.Products:
                    return GlobalConstants.CacheKey.SiteProducts.GenerateCacheKey(id);
                case Resource.Staffs:
                    return GlobalConstants.CacheKey.SiteStaff.GenerateCacheKey(id);
                case Resource.Preferences:
                    return GlobalConstants.CacheKey.SitePreference.GenerateCacheKey(id);
                case Resource.CustomList:
                    return GlobalConstants.CacheKey.ClientCustomListDetail.GenerateCacheKey(id);
                case Resource.InProgressModuleLogs:
                    var inProgress = InProgressRequest(id, param);
                    // The suffix is SiteID-ModuleID, so site 12 and module 7 give 12-7;
                    // SaveModuleLogOfflineAsync builds the same key, so offline saves write to the
                    // key this lookup checks.
                    return GlobalConstants.CacheKey.InProgressModuleLogs.GenerateCacheKey($"{inProgress.SiteID}-{inProgress.ModuleID}");
                case Resource.ModuleLog:
                case Resource.DateWiseModuleLogs:
                    var dateWise = param as ModuleLogRequestModel;
                    // Date-wise lookups need the request model in param; without it there is no
                    // key, and a cache-only read fails.
                    return dateWise == null ? null : GlobalConstants.CacheKey.DateWiseModuleLogs.GenerateCacheKey($"{dateWise.SiteID}-{dateWise.ModuleID}");
                case Resource.Locations:
                    return GlobalConstants.CacheKey.Refrigeration.GenerateCacheKey(id);
                case Resource.Traceability:
                    return GlobalConstants.CacheKey.ModuleTraceability.GenerateCacheKey(id);
                case Resource.Notifications:
                    return GlobalConstants.CacheKey.AllNotifications.GenerateCacheKey(id);
                case Resource.Reasons:
                case Resource.NotificationReasons:
                    return GlobalConstants.CacheKey.NotificationReasons.GenerateCacheKey(id);
                case Resource.CorrectiveActions:
                    return GlobalConstants.CacheKey.NotificationCorrectiveActions.GenerateCacheKey(id);
                case Resource.SiteDetail:
                    return GlobalConstants.CacheKey.SiteDetails.GenerateCacheKey(id);
                case Resource.ClientDetails:
                    return GlobalConstants.CacheKey.ClientDetails.GenerateCacheKey(id);
                case Resource.ProductSupplierMappings:
                    return GlobalConstants.CacheKey.ProductSupplierMappings.GenerateCacheKey(id);
                case Resource.Photos:
                    return id;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A ModuleLogRequestModel in param is used as is; otherwise a request for incomplete logs
        /// of module moduleId, in the token's site and client, is built.
        /// </summary>
        private ModuleLogRequestModel InProgressRequest(string moduleId, object param)
        {
            return param as ModuleLogRequestModel ?? new ModuleLogRequestModel
            {
                ModuleID = moduleId,
                SiteID = tokenStore.SiteId,
                ClientID = tokenStore.ClientId,
                StatusID = (int)ModuleLogStatus.Incomplete,
            };
        }

        /// <summary>
        /// Copies fetched data into the context holder property for its resource. A value of the
        /// wrong type becomes null through as, and resources without a case, such as Notifications
        /// or SingleModule, are not kept.
        /// </summary>
        private void KeepInContext(Resource item, object data)
        {
            switch (item)
            {
                case Resource.Modules:
                    contextHolder.Modules = data as List<ModuleModel>;
                    break;
                case Resource.Staffs:
                    contextHolder.StaffList = data as List<Staff>;
                    break;
                case Resource.Products:
                    contextHolder.Products = data as List<Product>;
                    break;
                case Resource.Suppliers:
                    contextHolder.Suppliers = data as List<SiteSupplier>;
                    break;
                case Resource.DeliveryTypes:
                    contextHolder.DeliveryTypesList = data as List<DeliveryType>;
                    break;
                case Resource.ProductSupplierMappings:
                    contextHolder.ProductSupplierList = data as List<ProductSupplierModel>;
                    break;
                case Resource.CustomList:
                    contextHolder.AllCustomLists = data as List<CustomListMapper>;
                    break;
                case Resource.Traceability:
                    // An item that already has a PhotoDataList keeps it; the list below is built
                    // only where PhotoList exists and PhotoDataList is null.
                    contextHolder.Traceabilities = data as List<Traceability>;
                    // A batch from the server names its photos: each is downloaded when it is tapped.
                    contextHolder.Traceabilities?.Where(t => t.PhotoDataList == null && t.PhotoList != null).ToList()
                        .ForEach(t => t.PhotoDataList = new System.Collections.ObjectModel.ObservableCollection<PhotoData>(t.PhotoList.Select(name => new PhotoData { FileName = name })));
                    break;
                case Resource.Reasons:
                case Resource.NotificationReasons:
                    contextHolder.NotificationReasonsList = data as List<NotificationActionModel>;
                    break;
                case Resource.CorrectiveActions:
                    contextHolder.NotificationCorrectionActionsList = data as List<NotificationActionModel>;
                    break;
                case Resource.InProgressModuleLogs:
                    contextHolder.InProgressModules = data as List<ModuleLogModel>;
                    break;
                case Resource.Preferences:
                    contextHolder.CurrentPreferences = data as SitePreferences;
                    break;
                case Resource.SiteDetail:
                    contextHolder.CurrentSiteDetails = data as Site;
                    break;
                case Resource.ClientDetails:
                    // Client details are not kept in the context; only their style preference goes
                    // to ResourceManager, and null details pass null.
                    ResourceManager.SetResources((data as ClientDetailModel)?.ClientStylePreference);
                    break;
                case Resource.Locations:
                    contextHolder.Refrigeration = data as LocationModel;
                    break;
            }
        }

        /// <summary>
        /// Keeps a module log in the cached in-progress list of its module while it is in progress,
        /// so it can be resumed and shown offline; a finished log leaves the list.
        /// </summary>
        private async Task SaveModuleLogOfflineAsync(ModuleLogModel log, bool isSynced, bool onlyIfKept = false)
        {
            var key = GlobalConstants.CacheKey.InProgressModuleLogs.GenerateCacheKey($"{log.SiteID}-{log.ModuleID}");
            // Reading, changing and writing the list happen inside the lock as one step; the
            // finally releases it on every path, the early return included.
            await InProgressLogsLock.WaitAsync();
            try
            {
                var cached = await cacheStorage.GetByKeyAsync<ResponseModel<List<ModuleLogModel>>>(key) ?? new ResponseModel<List<ModuleLogModel>> { IsSuccess = true };
                var logs = cached.Data ?? new List<ModuleLogModel>();

                // Every copy of the log is removed first, so the list keeps at most one entry per
                // log. With onlyIfKept and no copy found, nothing is written, so a success
                // reported for a log that has already left the list does not bring it back.
                if (logs.RemoveAll(x => IsSameLog(x, log)) == 0 && onlyIfKept)
                {
                    return;
                }

                // Only an Incomplete log is put back, at the end of the list and carrying the new
                // IsSynced; any other status leaves it removed. Example: a log with OfflineID a
                // saved as complete drops the cached a and adds nothing.
                if (log.Status == (int)ModuleLogStatus.Incomplete)
                {
                    log.IsSynced = isSynced;
                    logs.Add(log);
                }

                cached.Data = logs;
                await cacheStorage.SaveAsync(key, cached);
            }
            finally
            {
                InProgressLogsLock.Release();
            }
        }

        /// <summary>
        /// Logs match when a's OfflineID is not blank and equals b's, or a's Id is not blank and
        /// equals b's. Example: a cached log with Id 55 and no OfflineID matches an update carrying
        /// Id 55, whatever that update's OfflineID.
        /// </summary>
        private static bool IsSameLog(ModuleLogModel a, ModuleLogModel b)
        {
            return (!string.IsNullOrWhiteSpace(a.OfflineID) && a.OfflineID == b.OfflineID)
                || (!string.IsNullOrWhiteSpace(a.Id) && a.Id == b.Id);
        }

        /// <summary>
        /// Updates local state from the answer of a job the processors report as succeeded. It runs
        /// unawaited, so every error is logged and swallowed here.
        /// </summary>
        private async Task OnRequestSucceededAsync(HttpRequestJob job)
        {
            try
            {
                // A module log job passes only as a POST job, and its method metadata then tells a
                // create from an update.
                if (job.HttpMethod != HttpMethod.Post || (job.Resource != Resource.ModuleLog && job.Resource != Resource.Photos && job.Resource != Resource.Traceability))
                {
                    return;
                }

                // RawOutput is read as a ResponseModel<string>; a null result, or IsSuccess not
                // true, ends here with nothing changed.
                var response = JsonConvert.DeserializeObject<ResponseModel<string>>(job.RawOutput);
                if (response?.IsSuccess != true)
                {
                    return;
                }

                string method = null;
                job.Metadata?.TryGetValue("method", out method);

                if (job.Resource == Resource.Photos)
                {
                    // The payload is the PhotoData that was sent, and its FileName names the
                    // stored photo to mark as synced.
                    photoDb.MarkSynced(JsonConvert.DeserializeObject<PhotoData>(job.Payload).FileName);
                }
                else if (job.Resource == Resource.Traceability)
                {
                    // A new trace gets the server's id, so that its next change updates it instead of adding another.
                    string listItemId = null;
                    // The trace is found by the ListItemId in the job metadata; a trace that
                    // already has a TraceabilityID, or an answer that is not an int, changes
                    // nothing.
                    job.Metadata?.TryGetValue("ListItemId", out listItemId);
                    var trace = contextHolder.Traceabilities?.Find(x => x.ListItemId == listItemId);
                    if (trace != null && trace.TraceabilityID == 0 && int.TryParse(response.Data, out var traceabilityId))
                    {
                        trace.TraceabilityID = traceabilityId;
                        // Saved under the current site's key, the one FetchItemAsync uses for
                        // Resource.Traceability with the site id.
                        await cacheStorage.SaveAsync(
                            GlobalConstants.CacheKey.ModuleTraceability.GenerateCacheKey(tokenStore.SiteId.ToString()),
                            new ResponseModel<List<Traceability>> { Data = contextHolder.Traceabilities, IsSuccess = true });
                    }
                }
                else if (method == HttpMethod.Post.Method)
                {
                    var log = JsonConvert.DeserializeObject<ModuleLogModel>(job.Payload);
                    // Records the pairing of OfflineID and server id, which SaveAndPostItemAsync
                    // reads for an update that has no Id.
                    await offlineConverter.UpdateModuleLogOfflineWithOnlineId(log.OfflineID, response.Data);
                    log.Id = response.Data;
                    // Matching by OfflineID finds the copy saved at create time, which then
                    // becomes synced and carries its Id.
                    await SaveModuleLogOfflineAsync(log, true, true);
                }
                else if (method == HttpMethod.Put.Method)
                {
                    var log = JsonConvert.DeserializeObject<ModuleLogModel>(job.Payload);
                    // An update's answer only marks the kept copy as synced; the payload's status
                    // still decides whether the log stays in the list.
                    await SaveModuleLogOfflineAsync(log, true, true);
                }
            }
            catch (Exception e)
            {
                logService.LogException(e);
            }
        }
    }
}
