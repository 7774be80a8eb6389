/*
 * Wraps each backend call in an HttpRequestJob, hands it to the job scheduler, and polls the job
 * until it holds raw output or a 60-second timeout ends the wait. The public methods log an
 * analytics event and build a job with a resource tag, a URL from the configured base, and usually
 * a cache key (PersistId). They then share WaitForJobAsync, which turns the raw JSON into a
 * ResponseModel and marks whether it came from cache. Each waiting call registers a
 * CancellationTokenSource under the job's QueueId, so CancelRunningRequests can end every pending
 * wait at once. A few methods reshape the result or store it in the shared ContextHolder.
 */
namespace GartaTro.API
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Extensions;
    using Logger;
    using BackgroundJobs;
    using Enums;
    using Models;
    using Microsoft.AppCenter.Analytics;
    using Newtonsoft.Json;

    /// <summary>
    /// Implements IApiService by scheduling HTTP jobs rather than calling HttpClient directly;
    /// callers only ever see deserialized ResponseModel values or null.
    /// </summary>
    public class HttpApiService : IApiService
    {
        /// <summary>
        /// Upper bound, in milliseconds, on how long WaitForJobAsync polls a job; at 100 ms per
        /// poll this allows about 600 checks.
        /// </summary>
        private const int DefaultTimeout = 60000;
        private readonly IJobScheduler<HttpRequestJob> scheduler;
        private readonly ContextHolder contextHolder;
        private ILoggerService loggerService;
        private readonly string baseUrl;

        /// <summary>
        /// Copied onto each job when its wait starts, so a change affects only requests made
        /// afterwards.
        /// </summary>
        public bool IgnoreCache { get; set; }

        /// <summary>
        /// Maps each waiting job's QueueId to the token source that ends its polling loop; entries
        /// live only while WaitForJobAsync is running for that job.
        /// </summary>
        private IDictionary<Guid, CancellationTokenSource> requestCancelTokens { get; set; }

        public HttpApiService(
            IAppSettings appSettings,
            IJobScheduler<HttpRequestJob> scheduler,
            ContextHolder contextHolder,
            ILoggerService loggerService)
        {
            // Read once at construction; every request URL is this value followed by a path that
            // starts with "/".
            this.baseUrl = appSettings["AppSettings:BaseUrl"];
            this.scheduler = scheduler;
            this.contextHolder = contextHolder;
            this.loggerService = loggerService;
            this.requestCancelTokens = new Dictionary<Guid, CancellationTokenSource>();
        }

        /// <summary>
        /// Plain concatenation with no separator handling, so the base value must not end in "/" or
        /// URLs get a double slash.
        /// </summary>
        private string GenerateUrl(string path)
        {
            return this.baseUrl + path;
        }

        /// <summary>
        /// Returns null when no output arrives before the timeout or cancellation, or when the
        /// output fails to deserialize; otherwise the parsed response with IsCached taken from the
        /// job. Writes pass isJobCancellable false so the job is not flagged cancelled when the
        /// caller stops waiting.
        /// </summary>
        private async Task<ResponseModel<T>> WaitForJobAsync<T>(HttpRequestJob job, bool isJobCancellable = true)
        {
            job.IgnoreCache = this.IgnoreCache;

            // The using declaration disposes the source when this method returns; the constructor
            // argument makes it cancel itself after DefaultTimeout.
            using var tokenSource = new CancellationTokenSource(DefaultTimeout);
            // Registered before scheduling so CancelRunningRequests can reach this wait from the
            // first poll; a second job with the same QueueId replaces this entry.
            this.requestCancelTokens[job.QueueId] = tokenSource;

            // Scheduling happens after the token is registered and IgnoreCache is copied, so the
            // job carries both settings when it starts.
            this.scheduler.Schedule(job);

            ResponseModel<T> response = null;
            var outputReceived = false;
            // Polls every 100 ms; the condition is checked only after a poll, so at least one
            // check of RawOutput always happens even if the token is already cancelled.
            do
            {
                try
                {
                    // When the token fires (timeout or CancelRunningRequests), the delay throws
                    // instead of waiting. The exception is caught so the RawOutput check below
                    // still runs once more before the loop exits.
                    await Task.Delay(100, tokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                    // Logged for both the timeout and an explicit cancel, since the two cannot be
                    // told apart here.
                    this.loggerService.Warn("{0}: requester cancelled", job.QueueId);
                }

                // Non-null RawOutput is the only signal that the job finished; an empty string
                // still counts as output.
                if (job.RawOutput != null)
                {
                    try
                    {
                        // A JSON "null" body deserializes to null, and the next line would then
                        // throw a NullReferenceException that is not caught here.
                        response = JsonConvert.DeserializeObject<ResponseModel<T>>(job.RawOutput);

                        // Lets callers tell a cached copy from a fresh server reply.
                        response.IsCached = job.IsOutputCached;
                    }
                    catch (JsonException e)
                    {
                        // A parse failure is logged but still counts as output received, so
                        // response stays null and the job is not marked cancelled.
                        this.loggerService.Error("{0}: Failed to deserialize", job.QueueId);
                        this.loggerService.LogException(e);
                    }

                    // Set before break so the cancellation check below leaves a finished job
                    // alone.
                    outputReceived = true;
                    break;
                }
            }
            while (!tokenSource.IsCancellationRequested);

            // Only jobs that produced nothing and are allowed to be cancelled get flagged;
            // non-cancellable writes keep their job untouched even after the caller gives up.
            if (isJobCancellable && !outputReceived)
            {
                job.IsCancelled = true;
            }

            // Removing a key that CancelRunningRequests already cleared just returns false, so
            // this is harmless after a bulk cancel.
            this.requestCancelTokens.Remove(job.QueueId);

            return response;
        }

        /// <summary>
        /// Unwraps a list mapper into a plain list response. Returns null when the response or its
        /// Data is null; otherwise IsSuccess is set to true and the mapper's DataList becomes Data.
        /// The original IsCached flag and messages are not copied over.
        /// </summary>
        private ResponseModel<List<TResult>> ExtractDataList<TResult, TResponse>(ResponseModel<TResponse> original)
            where TResponse : IResponseListMapper<TResult>
        {
            if (original != null && original.Data != null)
            {
                return new ResponseModel<List<TResult>>
                {
                    Data = original.Data?.DataList,
                    IsSuccess = true
                };
            }

            return null;
        }

        /// <summary>
        /// Ends every pending wait: each polling loop wakes from its delay, exits, and flags its
        /// job cancelled if it was cancellable.
        /// </summary>
        public void CancelRunningRequests()
        {
            // ToList takes a snapshot so the dictionary is not enumerated directly while Cancel
            // runs.
            foreach (var tokenSource in this.requestCancelTokens.Values.ToList())
            {
                tokenSource.Cancel();
            }
            // Clears all entries at once; each WaitForJobAsync later calls Remove on its own key,
            // which then finds nothing.
            this.requestCancelTokens.Clear();
        }

        public async Task<ResponseModel<ModuleModel>> GetModuleByIdAsync(string id)
        {
            Analytics.TrackEvent("GetModuleByIdAsync");

            return await this.WaitForJobAsync<ModuleModel>(new HttpRequestJob
            {
                Resource = Resource.SingleModule,
                PersistId = GlobalConstants.CacheKey.SingleModule.GenerateCacheKey(id),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/moduleapi/Module/GetModuleByID/{id}")
            });
        }

        public async Task<ResponseModel<List<ModuleModel>>> GetModulesBySiteIdAsync(int id)
        {
            Analytics.TrackEvent("GetModulesBySiteIdAsync");

            // The server wraps the module list in ModuleListMapper, so the list is pulled out
            // afterwards by ExtractDataList.
            var response = await this.WaitForJobAsync<ModuleListMapper>(new HttpRequestJob
            {
                Resource = Resource.Modules,
                PersistId = GlobalConstants.CacheKey.SiteModules.GenerateCacheKey(id),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/SiteModule/GetAllModulesBySiteID/{id}")
            });

            // Yields null if the wait timed out or the payload had no Data.
            return this.ExtractDataList<ModuleModel, ModuleListMapper>(response);
        }

        public async Task<ResponseModel<List<DeliveryType>>> GetClientDeliveryTypesByIdAsync(int clientId)
        {
            Analytics.TrackEvent("GetClientDeliveryTypesByIdAsync");

            return await this.WaitForJobAsync<List<DeliveryType>>(new HttpRequestJob
            {
                Resource = Resource.DeliveryTypes,
                PersistId = GlobalConstants.CacheKey.ClientDeliveryTypes.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/clientapi/ClientDeliveryType/GetAllDeliveryTypesByClientID/{clientId}")
            });
        }

        public async Task<ResponseModel<List<SiteSupplier>>> GetSuppliersBySiteIdAsync(int siteId)
        {
            Analytics.TrackEvent("GetSuppliersBySiteIdAsync");

            // Same two-step shape as the module list: wait for the mapper type, then unwrap it
            // into a list of SiteSupplier.
            var reponse = await this.WaitForJobAsync<SupplierListMapper>(new HttpRequestJob
            {
                Resource = Resource.Suppliers,
                PersistId = GlobalConstants.CacheKey.SiteSuppliers.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/SiteProductSupplier/GetAllSuppliersBySiteID/{siteId}")
            });

            return this.ExtractDataList<SiteSupplier, SupplierListMapper>(reponse);
        }

        public async Task<ResponseModel<List<Product>>> GetProductsBySiteIdAsync(int siteId)
        {
            Analytics.TrackEvent("GetProductsBySiteIdAsync");

            // Waits for the ProductListMapper wrapper, then unwraps it below into a list of
            // Product.
            var reponse = await this.WaitForJobAsync<ProductListMapper>(new HttpRequestJob
            {
                Resource = Resource.Products,
                PersistId = GlobalConstants.CacheKey.SiteProducts.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/SiteProductSupplier/GetAllProductsBySiteID/{siteId}")
            });

            return this.ExtractDataList<Product, ProductListMapper>(reponse);
        }

        public async Task<ResponseModel<List<Staff>>> GetAllStaffBySiteIdAsync(int siteId)
        {
            Analytics.TrackEvent("GetAllStaffBySiteIdAsync");

            return await this.WaitForJobAsync<List<Staff>>(new HttpRequestJob
            {
                Resource = Resource.Staffs,
                PersistId = GlobalConstants.CacheKey.SiteStaff.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/SiteStaff/GetAllStaffsBySiteID/{siteId}")
            });
        }

        public async Task<ResponseModel<SitePreferences>> GetSitePreferencesAsync(int siteId)
        {
            Analytics.TrackEvent("GetSitePreferencesAsync");

            return await this.WaitForJobAsync<SitePreferences>(new HttpRequestJob
            {
                Resource = Resource.Preferences,
                PersistId = GlobalConstants.CacheKey.SitePreference.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/SitePreference/GetPreferencesBySiteID/{siteId}")
            });
        }

        public async Task<ResponseModel<List<CustomListMapper>>> GetAllCustomListByClientId(int clientId)
        {
            Analytics.TrackEvent("GetAllCustomListByClientId");

            return await this.WaitForJobAsync<List<CustomListMapper>>(new HttpRequestJob
            {
                Resource = Resource.CustomList,
                PersistId = GlobalConstants.CacheKey.ClientCustomListDetail.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/clientapi/ClientCustomList/GetCustomListByClientIDForMobileView/{clientId}")
            });
        }

        public async Task<ResponseModel<string>> CreateModuleLog(ModuleLogModel model)
        {
            Analytics.TrackEvent("CreateModuleLog");

            // Metadata records the verb as "POST" although the job itself is sent as POST;
            // UpdateModuleLog reuses the same endpoint shape but records "PUT".
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.ModuleLog,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/modulelogapi/ModuleLog/CreateModuleLog"),
                Metadata = new Dictionary<string, string>
                {
                    { "method", HttpMethod.Post.Method },
                },
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<string>> PostTraceabilityDataAsync(Traceability traceability)
        {
            Analytics.TrackEvent("PostTraceabilityDataAsync");

            // The ListItemId travels in Metadata as a string, alongside the full serialized record
            // in Payload.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Traceability,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(traceability),
                Url = this.GenerateUrl("/TraceabilityAPI/Traceability/SaveTraceability"),
                Metadata = new Dictionary<string, string>
                {
                    { "ListItemId", traceability.ListItemId.ToString() }
                },
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<List<ModuleLogModel>>> GetAllModulelogsByStatus(ModuleLogRequestModel model)
        {
            Analytics.TrackEvent("GetAllModulelogsByStatus");

            // The cache key joins site and module ids with a dash; for example SiteID 5 and
            // ModuleID 7 give the key suffix "5-7".
            return await this.WaitForJobAsync<List<ModuleLogModel>>(new HttpRequestJob
            {
                Resource = Resource.InProgressModuleLogs,
                PersistId = GlobalConstants.CacheKey.InProgressModuleLogs.GenerateCacheKey($"{model.SiteID}-{model.ModuleID}"),
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/modulelogapi/ModuleLog/GetAllModuleLogsByStatus")
            });
        }

        public async Task<ResponseModel<List<ModuleLogModel>>> GetAllModulelogs(ModuleLogRequestModel model)
        {
            Analytics.TrackEvent("GetAllModulelogs");

            // Shares the "5-7" style site-module suffix with the status query but uses a different
            // cache key prefix, so the two result sets are stored apart.
            return await this.WaitForJobAsync<List<ModuleLogModel>>(new HttpRequestJob
            {
                Resource = Resource.ModuleLog,
                PersistId = GlobalConstants.CacheKey.DateWiseModuleLogs.GenerateCacheKey($"{model.SiteID}-{model.ModuleID}"),
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/modulelogapi/ModuleLog/GetAllModuleLogsByDate")
            });
        }

        public async Task<ResponseModel<LocationModel>> GetAllCabinetDataBySiteIdAsync(int siteId)
        {
            Analytics.TrackEvent("GetAllCabinetDataBySiteIdAsync");

            var response = await this.WaitForJobAsync<LocationModel>(new HttpRequestJob
            {
                Resource = Resource.Locations,
                PersistId = GlobalConstants.CacheKey.Refrigeration.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/refrigerationapi/Location/GetAllLocationDetailsBySiteID/{siteId}")
            });

            // Stores the result in shared context even when it is null, so a failed call clears
            // any earlier refrigeration data.
            this.contextHolder.Refrigeration = response?.Data;

            return response;
        }

        public async Task<ResponseModel<UnitListModel>> GetCabinetDetailsByUnitIDAsync(int siteId, string unitId)
        {
            Analytics.TrackEvent("GetCabinetDetailsByUnitIDAsync");

            // The cache key adds a fixed default date to the site and unit ids, so this undated
            // call never shares a cache entry with the dated overload.
            var response = await this.WaitForJobAsync<UnitListModel>(new HttpRequestJob
            {
                Resource = Resource.Locations,
                PersistId = GlobalConstants.CacheKey.RefrigerationCabins.GenerateCacheKey(siteId.ToString() + unitId + GlobalConstants.CacheKey.DateTimeDefault),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/refrigerationapi/Location/GetLocationDetailsByUnitID/{siteId}/{unitId}")
            });
            // As with Refrigeration, a null response sets Cabinets to null.
            this.contextHolder.Cabinets = response?.Data;

            return response;
        }

        public async Task<ResponseModel<UnitListModel>> GetCabinetDetailsByUnitIDAsync(int siteId, string unitId, string fromDate, string toDate)
        {
            Analytics.TrackEvent("GetCabinetDetailsByUnitIDAsync");

            // Ids and dates are concatenated with no separator; siteId 12, unitId "U3", fromDate
            // "a", toDate "b" produce the suffix "12U3ab".
            var response = await this.WaitForJobAsync<UnitListModel>(new HttpRequestJob
            {
                Resource = Resource.Locations,
                PersistId = GlobalConstants.CacheKey.RefrigerationCabins.GenerateCacheKey(siteId.ToString() + unitId + fromDate + toDate),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/refrigerationapi/Location/GetLocationDetailsByUnitID/{siteId}/{unitId}/{fromDate}/{toDate}")
            });
            // Overwrites the same Cabinets slot as the undated overload, so whichever call
            // finishes last wins.
            this.contextHolder.Cabinets = response?.Data;

            return response;
        }

        public async Task<ResponseModel<List<Traceability>>> GetTraceabilityDataAsync(int siteId)
        {
            Analytics.TrackEvent("GetTraceabilityDataAsync");

            var response = await this.WaitForJobAsync<List<Traceability>>(new HttpRequestJob
            {
                Resource = Resource.Traceability,
                PersistId = GlobalConstants.CacheKey.ModuleTraceability.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/TraceabilityAPI/Traceability/GetTraceabilityBySiteID/{siteId}")
            });

            // Each item gets a fresh random ListItemId on every call, including cached results, so
            // ids do not stay the same across fetches.
            response?.Data?.ForEach(x => x.ListItemId = Guid.NewGuid().ToString());

            return response;
        }

        public async Task<ResponseModel<List<NotificationsListDisplayModel>>> GetAllNotificationsBySiteIDAsync(int siteId)
        {
            Analytics.TrackEvent("GetAllNotificationsBySiteIDAsync");

            return await this.WaitForJobAsync<List<NotificationsListDisplayModel>>(new HttpRequestJob
            {
                Resource = Resource.Notifications,
                PersistId = GlobalConstants.CacheKey.AllNotifications.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/NotificationAPI/Notification/GetAllNotificationsBySiteID/{siteId}")
            });
        }

        public async Task<ResponseModel<List<NotificationActionModel>>> GetNotificationReasonsByClientIDAsync(int clientId)
        {
            Analytics.TrackEvent("GetNotificationReasonsByClientIDAsync");

            return await this.WaitForJobAsync<List<NotificationActionModel>>(new HttpRequestJob
            {
                Resource = Resource.NotificationReasons,
                PersistId = GlobalConstants.CacheKey.NotificationReasons.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/RefrigerationAPI/Reason/GetAllReasonsByClientID/{clientId}")
            });
        }

        public async Task<ResponseModel<string>> PostAlertNotificationDismiss(int notificationID)
        {
            Analytics.TrackEvent("PostAlertNotificationDismiss");

            // Uses DELETE with the id in the path and sends no payload or cache key.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Notifications,
                HttpMethod = HttpMethod.Delete,
                Url = this.GenerateUrl($"/NotificationAPI/Notification/DismissNotification/{notificationID}")
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<List<NotificationActionModel>>> GetNotificationCorrectiveActionsByClientIDAsync(int clientId)
        {
            Analytics.TrackEvent("GetNotificationCorrectiveActionsByClientIDAsync");

            return await this.WaitForJobAsync<List<NotificationActionModel>>(new HttpRequestJob
            {
                Resource = Resource.CorrectiveActions,
                PersistId = GlobalConstants.CacheKey.NotificationCorrectiveActions.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/RefrigerationAPI/CorrectiveAction/GetAllCorrectiveActionsByClientID/{clientId}")
            });
        }

        public async Task<ResponseModel<string>> PostAlarmNotificationDismiss(NotificationsListDisplayModel model)
        {
            Analytics.TrackEvent("PostAlarmNotificationDismiss");

            // Dismissal here is a POST of the whole notification model, unlike the alert dismissal
            // above, which uses DELETE by id.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Notifications,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/NotificationAPI/Notification/SaveNotification")
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<string>> UpdateModuleLog(ModuleLogModel model)
        {
            Analytics.TrackEvent("UpdateModuleLog");

            // Sent as POST while the Metadata entry records "PUT"; it is non-cancellable like the
            // other module log writes.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.ModuleLog,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/modulelogapi/ModuleLog/UpdateModuleLog"),
                Metadata = new Dictionary<string, string>
                {
                    { "method", HttpMethod.Put.Method },
                },
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<string>> UploadPhotos(PhotoData model)
        {
            Analytics.TrackEvent("UploadPhotos");

            // Non-cancellable, so a slow upload is not flagged cancelled when the caller stops
            // waiting after the timeout.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Photos,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(model),
                Url = this.GenerateUrl("/modulelogapi/ModuleLog/UploadPhotos")
            }, isJobCancellable: false);
        }

        public async Task<ResponseModel<PhotoData>> DownloadPhotos(string fileName)
        {
            Analytics.TrackEvent("DownloadPhotos");

            // The file name itself is the cache key, with no prefix, and the body is read as a
            // base64 string.
            var response = await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Photos,
                PersistId = fileName,
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/modulelogapi/ModuleLog/DownloadPhoto/{fileName}")
            });

            // Rewraps the string result as PhotoData, keeping the caller's file name and copying
            // every status field, so IsCached and messages survive, unlike ExtractDataList.
            return response == null ? null :
                new ResponseModel<PhotoData>
                {
                    Data = new PhotoData()
                    {
                        FileName = fileName,
                        PhotoBase64Data = response.Data,
                    },
                    IsSuccess = response.IsSuccess,
                    ReturnMessage = response.ReturnMessage,
                    IsCached = response.IsCached,
                    ErrorMessage = response.ErrorMessage,
                };
        }

        public async Task<ResponseModel<Site>> GetSiteDetailsById(int siteId)
        {
            Analytics.TrackEvent("GetSiteDetailsById");

            return await this.WaitForJobAsync<Site>(new HttpRequestJob
            {
                Resource = Resource.SiteDetail,
                PersistId = GlobalConstants.CacheKey.SiteDetails.GenerateCacheKey(siteId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/siteapi/Site/GetSiteDetailBySiteID/{siteId}")
            });
        }

        public async Task<ResponseModel<string>> PostScheduledReminder(ReminderRequest reminderRequest)
        {
            Analytics.TrackEvent("PostScheduledReminder");

            // Unlike the other writes, this keeps the default cancellable flag, so a reminder that
            // gets no reply in time has its job marked cancelled.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.TimerReminder,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(reminderRequest),
                Url = this.GenerateUrl("/Schedulerapi/Scheduler/SaveSingleReminder")
            });
        }

        public async Task<ResponseModel<ClientDetailModel>> GetClientDetailByClientIDAsync(int clientId)
        {
            Analytics.TrackEvent("GetClientDetailByClientIDAsync");

            return await this.WaitForJobAsync<ClientDetailModel>(new HttpRequestJob
            {
                Resource = Resource.ClientDetails,
                PersistId = GlobalConstants.CacheKey.ClientDetails.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/clientapi/Client/GetClientDetailByClientID/{clientId}")
            });
        }

        public async Task<ResponseModel<List<ProductSupplierModel>>> GetProductSupplierMappingsByClientIDAsync(int clientId)
        {
            Analytics.TrackEvent("GetProductSupplierMappingsByClientIDAsync");

            return await this.WaitForJobAsync<List<ProductSupplierModel>>(new HttpRequestJob
            {
                Resource = Resource.ProductSupplierMappings,
                PersistId = GlobalConstants.CacheKey.ProductSupplierMappings.GenerateCacheKey(clientId),
                HttpMethod = HttpMethod.Get,
                Url = this.GenerateUrl($"/clientapi/ClientProductSupplier/GetAllProductSupplierMappingsByClientID/{clientId}")
            });
        }

        public async Task<ResponseModel<string>> UploadFile(FileData fileData)
        {
            Analytics.TrackEvent("UploadFile");

            // Also keeps the default cancellable flag, so a file upload still waiting at the
            // timeout has its job flagged cancelled.
            return await this.WaitForJobAsync<string>(new HttpRequestJob
            {
                Resource = Resource.Files,
                HttpMethod = HttpMethod.Post,
                Payload = JsonConvert.SerializeObject(fileData),
                Url = this.GenerateUrl("/LogAPI/FileLog/UploadToAzureBlob")
            });
        }
    }
}
