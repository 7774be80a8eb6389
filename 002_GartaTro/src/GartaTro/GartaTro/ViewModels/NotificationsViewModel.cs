/*
 * Loads the site's notifications from cache, shows those not yet dismissed newest first, and
 * handles selecting, dismissing and live updates. The constructor starts InitList, which fills
 * CachedNotificationsList, ListItems and DuplicateItems. Selecting an item stores SelectedItem and
 * calls GoToNextPage. CreateAlarmNotificationLogs and DismissCommand both act on SelectedItem, so
 * it must be set before either runs. Dismissing a non-alarm notification writes the flag into the
 * cached list, posts it, reloads and calls GoToBack. Once AppearingCommand has run, messages on
 * the notification key add or remove entries in both visible lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Logger;
using GartaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using GartaTro.Cache;
using System.Threading.Tasks;

namespace GartaTro.ViewModels
{
    /// <summary>
    /// ViewModel for the notifications list and notification details
    /// </summary>
    public class NotificationsViewModel : BaseInstructionViewModel
    {
        private ObservableCollection<NotificationsListDisplayModel> listItems;
        /// <summary>
        /// Full list as read from cache, dismissed entries included; dismissing edits it in place
        /// and saves it back whole.
        /// </summary>
        private List<NotificationsListDisplayModel> CachedNotificationsList;
        private NotificationsListDisplayModel selectedItem;
        private readonly ICacheProxy cacheProxy;
        private readonly ICacheStorage cacheStorage;
        /// <summary>
        /// Holds the same visible items as ListItems; the message handler adds to and removes from
        /// both, but only ListItems is re-sorted after an add.
        /// </summary>
        private List<NotificationsListDisplayModel> duplicateItems;
        private readonly ILoggerService logService;
        private IDictionary<string, string> displayList;
        private bool isAlarm;

        /// <summary>
        /// Navigation callbacks; each is invoked with ?. so one left unset just skips that
        /// navigation.
        /// </summary>
        internal Action GoToNextPage;
        internal Action<NotificationsListDisplayModel> GoToReasonPage;
        internal Action GoToBack;
        public ICommand AppearingCommand { get; set; }
        public ICommand OnListItemSelectedCommand { get; set; }
        public ICommand DismissCommand { get; set; }

        public bool IsAlarm
        {
            get => isAlarm; set
            {
                isAlarm = value;
                NotifyPropertyChanged(nameof(IsAlarm));
            }
        }

        public NotificationsViewModel(NotificationsListDisplayModel selectedItem, ICacheStorage cacheStorage, ICacheProxy cacheProxy, ILoggerService logService)
        {
            this.cacheProxy = cacheProxy;
            this.cacheStorage = cacheStorage;
            this.logService = logService;

            // InitList is async void, so the constructor returns before the list is loaded and
            // ListItems stays null until the fetch completes.
            InitList();
            SelectedItem = selectedItem;
            OnListItemSelectedCommand = new BlockingUIDelegateCommand<NotificationsListDisplayModel>(PerformOnItemSelection);
            DismissCommand = new BlockingUIDelegateCommand(PerformNotificationDismiss);
            AppearingCommand = new Command(SubscribeMessageCenter);
            IsNotificationTriggered = false;
        }

        public IDictionary<string, string> DisplayList
        {
            get => displayList; set
            {
                displayList = value;
                NotifyPropertyChanged(nameof(DisplayList));
            }
        }

        public ObservableCollection<NotificationsListDisplayModel> ListItems
        {
            get => listItems; set
            {
                listItems = value;
                NotifyPropertyChanged(nameof(ListItems));
            }
        }

        public NotificationsListDisplayModel SelectedItem
        {
            get => selectedItem; set
            {
                selectedItem = value;
                NotifyPropertyChanged(nameof(SelectedItem));
            }
        }

        public List<NotificationsListDisplayModel> DuplicateItems
        {
            get => duplicateItems; set
            {
                duplicateItems = value;
                NotifyPropertyChanged(nameof(DuplicateItems));
            }
        }

        private async Task PerformOnItemSelection(NotificationsListDisplayModel selectedItem)
        {
            SelectedItem = selectedItem;
            GoToNextPage?.Invoke();
        }

        private async Task PerformNotificationDismiss()
        {
            try
            {
                // Alarms are not dismissed here: the item is handed to GoToReasonPage and nothing
                // is saved or posted.
                if (SelectedItem.NotificationTypeID == (int)NotificationsTypes.Alarm)
                {
                    GoToReasonPage?.Invoke(SelectedItem);
                }
                else
                {
                    // update in cache
                    var cachedNotification = CachedNotificationsList.Find(ss => ss.NotificationID == SelectedItem.NotificationID);
                    // Find returns null when the ID is missing; the list is then saved unchanged
                    // and the post below still runs.
                    if (cachedNotification != null) cachedNotification.IsDismissed = true;
                    // The entire list, not just this item, is written under the site's
                    // AllNotifications key with IsSuccess set.
                    await cacheStorage.SaveAsync(GlobalConstants.CacheKey.AllNotifications.GenerateCacheKey(tokenStore.SiteId), new ResponseModel<List<NotificationsListDisplayModel>> { Data = CachedNotificationsList, IsSuccess = true });

                    // The loader is hidden after the post; if the post throws, the catch block
                    // hides it instead.
                    App.Instance.IsLoaderVisible = true;
                    await cacheProxy.SaveAndPostItemAsync<int>(Resource.NotificationAlert, null, SelectedItem.NotificationID);
                    App.Instance.IsLoaderVisible = false;

                    // update list and go back
                    InitList();
                    // InitList is not awaited, so GoToBack runs before the reloaded list arrives.
                    GoToBack?.Invoke();
                }
            }
            catch (Exception e)
            {
                // Failures in either branch are logged and swallowed; GoToBack is skipped, so the
                // page stays open.
                logService.LogException(e);
                App.Instance.IsLoaderVisible = false;
            }
        }

        private async void InitList()
        {
            // Refreshing with new notifications
            var notificationResult = await cacheProxy.FetchItemAsync<List<NotificationsListDisplayModel>>
                (Resource.Notifications, tokenStore.SiteId.ToString(), isFetchedFromCacheOnly: true);

            // Data may be null; the ?. chain and the ?? fallbacks below then give empty lists.
            CachedNotificationsList = notificationResult.Data;

            // Load notification list
            var datumNotifications = CachedNotificationsList?.Where(a => a.IsDismissed != true).OrderByDescending(a => a.RaisedOn).ToList();

            // ListItems gets its own copy of the items while DuplicateItems holds the filtered
            // list itself, so later Add or Remove on one collection does not change the other.
            ListItems = new ObservableCollection<NotificationsListDisplayModel>(datumNotifications ?? new List<NotificationsListDisplayModel>());
            DuplicateItems = datumNotifications ?? new List<NotificationsListDisplayModel>();
        }

        internal void SubscribeMessageCenter()
        {
            // The subscriber registers under the shared subscriber key with string as the sender
            // type; each message acts as a toggle keyed by NotificationID.
            MessagingCenter.Subscribe<string, NotificationsListDisplayModel>(
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterKey,
                GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterSubscriberKey,
                (sender, data) =>
                {
                    // An ID already shown means the notification is withdrawn: the first match is
                    // removed from both lists by reference.
                    if (ListItems.Any(a => a.NotificationID == data?.NotificationID))
                    {
                        var NotificationValue = ListItems.Where(a => a.NotificationID == data?.NotificationID).First();
                        DuplicateItems?.Remove(NotificationValue);
                        ListItems?.Remove(NotificationValue);
                    }
                    else
                    {
                        // A new ID is appended to both lists, then ListItems is replaced by a copy
                        // sorted by RaisedOn descending, so the newest stays on top.
                        ListItems?.Add(data);
                        DuplicateItems?.Add(data);
                        ListItems = ListItems.OrderByDescending(a => a.RaisedOn).ToObservable();
                    }
                });
        }

        internal void CreateAlarmNotificationLogs()
        {
            // Maps each localized label to the selected item's value; dates are converted to local
            // time and formatted, and DismmisedOn yields null while the item is undismissed.
            var datum = new Dictionary<string, string>
            {
                { Strings.NotificationDetailPage_Message, SelectedItem.NotificationText },
                { Strings.NotificationDetailPage_RaisedBy, SelectedItem.RaisedBy },
                { Strings.NotificationDetailPage_CabinetName, SelectedItem.CabinetName},
                { Strings.NotificationDetailPage_RaisedOn, SelectedItem.RaisedOn.ToLocalTime().ToString(GlobalConstants.LoggingConstants.DateTimeInstructionDateFormat)},
                { Strings.NotificationDetailPage_Reason, SelectedItem.ReasonText },
                { Strings.NotificationDetailPage_Action, SelectedItem.ActionText},
                { Strings.NotificationDetailPage_Remark, SelectedItem.Remarks },
                { Strings.NotificationDetailPage_DismissedBy, SelectedItem.DismissedBy},
                { Strings.NotificationDetailPage_DismissedOn, SelectedItem.DismmisedOn?.ToLocalTime().ToString(GlobalConstants.LoggingConstants.DateTimeInstructionDateFormat)},

            };
            // Entries with null, empty or whitespace values are dropped, so an undismissed alarm
            // shows no DismissedBy or DismissedOn rows.
            DisplayList = datum.Where(x => !string.IsNullOrWhiteSpace(x.Value)).ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
