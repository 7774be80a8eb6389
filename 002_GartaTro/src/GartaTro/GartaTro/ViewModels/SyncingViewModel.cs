/*
 * Runs the first-time data sync: it builds one status row per cached resource, refreshes all of
 * them in parallel through the cache proxy, and keeps the Next button disabled until every row has
 * finished. SyncAllData clears the cache, arms a countdown equal to the row count, and starts one
 * task per row plus a product-supplier mapping fetch. Each row task sets its row to Syncing, and a
 * continuation then marks it Complete or Error and decrements the shared countdown. The last
 * decrement enables Next. NextButtonClicked records that the sync has happened and then leaves the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Views;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace GartaTro.ViewModels
{
    public class SyncingViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies the cache clearing and every per-resource fetch, so all sync traffic goes
        /// through this one proxy.
        /// </summary>
        readonly ICacheProxy cacheProxy;
        bool isNextEnabled;
        /// <summary>
        /// Number of row tasks still running. DisableButton sets it and UpdateCounter decrements it
        /// atomically, because continuations for different rows can finish on different threads.
        /// </summary>
        int itemCount;

        private APISyncModel photoSyncModel;
        public APISyncModel PhotoSyncModel
        {
            get
            {
                return photoSyncModel;
            }
            set
            {
                photoSyncModel = value;
                NotifyPropertyChanged("PhotoSyncModel");
            }
        }

        public bool IsNextEnabled
        {
            get
            {
                return isNextEnabled;
            }
            set
            {
                isNextEnabled = value;
                NotifyPropertyChanged("IsNextEnabled");
            }
        }

        public ObservableCollection<APISyncModel> SyncItems { get; set; }

        public ICommand ImageClickedCommand { get; set; }

        public ICommand SyncAllCommand { get; set; }

        public ICommand NextButtonCommand { get; set; }
        /// <summary>
        /// Public field with no property-change notification.
        /// </summary>
        public bool isFlyoutVisible;


        public SyncingViewModel(ICacheProxy cacheProxy)
        {
            this.cacheProxy = cacheProxy;

            var SyncItem = new List<APISyncModel>()
            {
                new APISyncModel{ ItemName= GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Modules)},
                new APISyncModel{ ItemName= GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Suppliers)},
                new APISyncModel{ ItemName= GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Staffs)},
                new APISyncModel{ ItemName= GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.DeliveryTypes)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Products)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.CustomList)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Preferences)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Traceability)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Notifications)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Reasons)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.CorrectiveActions)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.SiteDetail)},
                new APISyncModel{ ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.ClientDetails)}
            };

            // The Locations row is added only when both stored flags are true. A missing key reads
            // as true, so a fresh install gets 14 rows instead of 13.
            if (Preferences.Get(GlobalConstants.PreferencesKey.IsValidPremiseId, true) && Preferences.Get(GlobalConstants.PreferencesKey.IsValidCompanyId, true))
            {
                var location = new APISyncModel { ItemName = GartaTro.Enums.SyncLineItemEnumMapper.GetString(Resource.Locations) };
                SyncItem.Add(location);
            }


            // The photo row is kept apart from SyncItems, so it is not counted by the countdown
            // and has no fetch task here.
            PhotoSyncModel = new APISyncModel { ItemName = "Photos", SyncState = SyncState.Syncing };
            SyncItems = new ObservableCollection<APISyncModel>(SyncItem);
            SyncAllCommand = new BlockingUIDelegateCommand(SyncAllData);
            NextButtonCommand = new BlockingUIDelegateCommand(NextButtonClicked);

            // Starts a sync as soon as the view model is built. The returned task is not awaited,
            // so construction finishes while the fetches are still running.
            SyncAllData();
        }

        /// <summary>
        /// Method to navigate from synciing page
        /// user click Next button to move to next screen 
        /// </summary>
        async Task NextButtonClicked()
        {
            // The synced flag is stored before navigating, whichever route is taken below.
            Xamarin.Essentials.Preferences.Set(GlobalConstants.PreferencesKey.IsSynced, true);
            var master = Application.Current.MainPage as RootMasterDetailPage;

            if (master != null)
            {
                var navPage = master.Detail as NavigationPage;

                var isSyncingPage = navPage.CurrentPage is SyncingPage;

                // When the sync page is on top of the detail stack and its flyout is visible, only
                // the dashboard is opened. Otherwise execution falls through to rebuild the whole
                // master-detail shell.
                if (isSyncingPage && ((SyncingPage)navPage.CurrentPage).IsFlyoutVisible)
                {
                    await GartaTro.Services.Navigator.GoToDashboard(true);
                    return;
                }
            }

            Services.Navigator.InitializeMasterDetail();
        }

        /// <summary>
        /// Method to sync all data that is required in App
        /// </summary> 
        async Task SyncAllData()
        {
            // Clearing first means the fetches below cannot be served from data left by an earlier
            // session.
            await cacheProxy.ClearCacheForSync();
            // The countdown must be armed before any fetch starts, or an early completion would
            // decrement a stale count. For example, with 14 rows, Next turns on only after the
            // 14th row finishes.
            DisableButton(SyncItems.Count);
            App.Instance.EmptyExpiredPhotos();
            // Waits for every row task and the mapping fetch. A row that fails still counts as
            // finished, so Next can become enabled even when some rows show Error.
            await Task.WhenAll(GetAllSyncTask());
            await Task.Delay(1000);

        }

        /// <summary>
        /// Method to get array of  Task
        /// </summary> 
        private List<Task> GetAllSyncTask()
        {
            List<Task> allTask = new List<Task>();

            // Each row's display name is mapped back to its Resource value to choose its fetch.
            // This relies on the name mapping round-tripping for every row created in the
            // constructor.
            SyncItems.ToList().ForEach(x => allTask.Add(GetSyncDataPointTask(GartaTro.Enums.SyncLineItemEnumMapper.GetEnum(x.ItemName))));

            // The product-supplier mappings are fetched with the client id. This task is outside
            // the row countdown and so does not affect when Next becomes enabled.
            allTask.Add(cacheProxy.FetchItemAsync<List<ProductSupplierModel>>(Resource.ProductSupplierMappings, tokenStore.ClientId.ToString(), null, true));

            return allTask;
        }
        /// <summary>
        /// Method to get Task
        /// </summary> 
        private Task GetSyncDataPointTask(Resource datapoint)
        {
            // Resources are keyed either by site id or by client id, depending on the case below.
            string siteId = tokenStore.SiteId.ToString(), clientId = tokenStore.ClientId.ToString();

            switch (datapoint)
            {
                case Resource.Products:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<Product>>(datapoint, siteId, null, true), datapoint);

                case Resource.Suppliers:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<SiteSupplier>>(datapoint, siteId, null, true), datapoint);

                case Resource.Modules:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<ModuleModel>>(datapoint, siteId, null, true), datapoint);

                case Resource.DeliveryTypes:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<DeliveryType>>(datapoint, clientId, null, true), datapoint);

                case Resource.Staffs:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<Staff>>(datapoint, siteId, null, true), datapoint);

                case Resource.CustomList:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<CustomListMapper>>(datapoint, clientId, null, true), datapoint);

                case Resource.Preferences:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<SitePreferences>(datapoint, siteId, null, true), datapoint);

                case Resource.Traceability:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<Traceability>>(datapoint, siteId, null, true), datapoint);

                case Resource.Notifications:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<NotificationsListDisplayModel>>(datapoint, siteId, null, true), datapoint);

                case Resource.CorrectiveActions:
                // Reasons and corrective actions share one result type and the client-id key. They
                // differ only by the Resource passed as the cache key.
                case Resource.Reasons:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<List<NotificationActionModel>>(datapoint, clientId, null, true), datapoint);

                case Resource.Locations:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<LocationModel>(datapoint, siteId, null, true), datapoint);

                case Resource.SiteDetail:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<Site>(datapoint, siteId, null, true), datapoint);

                case Resource.ClientDetails:
                    return this.FetchAndUpdateCounter(() => cacheProxy.FetchItemAsync<ClientDetailModel>(datapoint, clientId, null, true), datapoint);
                // A resource with no case gets a short delay instead of a fetch.
                default:
                    return Task.Delay(100);
            }
        }
        /// <summary>
        /// Method to update sync counter  
        /// </summary> 
        private void UpdateCounter()
        {
            // Only the thread whose decrement reaches exactly zero enables Next, so it is set once
            // per sync run.
            if (Interlocked.Decrement(ref itemCount) == 0)
            {
                IsNextEnabled = true;
            }
        }
        /// <summary>
        /// Method find update line item result  
        /// </summary> 
        /// <param name="lineItem">line item</param>
        /// <returns>ViewModel object of sync item</returns>
        private APISyncModel FindSyncLineItem(Resource lineItem)
        {
            // The match is case-insensitive against the localized row name. The first matching row
            // is returned, or null when no row has that name.
            return SyncItems.FirstOrDefault(x => x.ItemName.Equals(SyncLineItemEnumMapper.GetString(lineItem), StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Method to fetch data from APi and update its corresponding syncItem Task
        /// </summary> 
        /// <param name="apiCall">Function call</param>
        /// <param name="endpoint">Caching key</param>
        private async Task FetchAndUpdateCounter<TResult>(Func<Task<ResponseModel<TResult>>> apiCall, Resource endpoint)
        {
            FindSyncLineItem(endpoint).SyncState = SyncState.Syncing;

            // ContinueWith runs whether the fetch succeeds, faults or is cancelled. Only a
            // completed task whose response reports success counts as Complete.
            await apiCall().ContinueWith((result) =>
            {
                var currentItem = FindSyncLineItem(endpoint);

                if (result?.Status == TaskStatus.RanToCompletion && result?.Result?.IsSuccess == true)
                {
                    // Other listeners are told when modules have synced, so they can react before
                    // the remaining rows finish.
                    if (endpoint.Equals(Resource.Modules))
                    {
                        MessagingCenter.Instance.Send(this, GlobalConstants.MessagingCenterMessageKeys.ModulesSynced);
                    }
                    currentItem.SyncState = SyncState.Complete;

                }
                else
                {
                    currentItem.SyncState = SyncState.Error;
                }

                // The counter is decremented on both the success and the error path, which
                // guarantees that each row lowers the count exactly once.
                UpdateCounter();
            });
        }

        /// <summary>
        /// Method to disableButton
        /// </summary> 
        /// <param name="count">count</param>
        private void DisableButton(int count)
        {
            IsNextEnabled = false;
            itemCount = count;
        }


    }
}
