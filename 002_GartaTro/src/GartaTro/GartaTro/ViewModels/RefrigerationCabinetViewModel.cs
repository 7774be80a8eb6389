/*
 * Builds the state for the refrigeration overview screen from the location held in the shared
 * context. For each unit it makes a two-size temperature label from the first sensor. It then
 * flags units that have undismissed notifications in the cached notification list for the current
 * site. Two commands are exposed: one fetches a unit's details from the API and opens its detail
 * page, the other opens the notification list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac;
using Autofac.Core;

using Newtonsoft.Json;

using GartaTro.API;
using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Logger;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.Views;

using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class RefrigerationCabinetViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only by NavigateToCabinetDetails to fetch a unit's details before navigating.
        /// </summary>
        private readonly IApiService apiService;
        private int selectedTabIndex;
        private NotificationAlarmsListViewModel notificationsViewModel;
        public int SelectedTabIndex
        {
            get => selectedTabIndex;
            set
            {
                selectedTabIndex = value;
                NotifyPropertyChanged(nameof(SelectedTabIndex));
            }
        }
        public NotificationAlarmsListViewModel NotificationsViewModel
        {
            get => notificationsViewModel;
            set
            {
                notificationsViewModel = value;
                NotifyPropertyChanged(nameof(NotificationsViewModel));
            }
        }

        public LocationModel Refrigeration { get; set; }

        public ICommand CardSelectCommand { get; set; }

        public ICommand AlarmBellCommand { get; set; }

        public RefrigerationCabinetViewModel(IApiService apiService, ContextHolder context, ICacheStorage cache,
            NotificationAlarmsListViewModel notificationsViewModel)
        {
            this.apiService = apiService;
            Refrigeration = context.Refrigeration;
            // Runs only when Refrigeration is non-null and has results; a null Refrigeration makes
            // the expression null, and the "?? false" skips the loop.
            if (!Refrigeration?.Results.IsNullOrEmpty() ?? false)
            {
                foreach (var x in Refrigeration.Results)
                {
                    // Only the first sensor is shown; a unit with no sensors gets a null
                    // FirstSensor and an empty label with no spans.
                    x.FirstSensor = x.Sensors.FirstOrDefault();
                    x.TempratureText = new FormattedString();

                    Color primaryBlack = (Color)(Application.Current.Resources["primaryBlack"]);
                    if (x.FirstSensor != null)
                    {
                        // The value is drawn at 34 and the unit abbreviation at 18, so a reading
                        // of 4.5 shows a large "4.5" followed by a smaller unit text; a null
                        // reading shows the not-applicable string instead.
                        x.TempratureText.Spans.Add(new Span
                        {
                            Text = x.FirstSensor.Value == null ? Strings.Global_NotApplicable : x.FirstSensor.Value.Value.ToString(),
                            TextColor = primaryBlack,
                            FontSize = 34
                        });

                        x.TempratureText.Spans.Add(new Span
                        {
                            Text = x.FirstSensor.UnitOfMeasurement.UmAbbreviated,
                            TextColor = primaryBlack,
                            FontSize = 18
                        });
                    }
                }
            }
            UpdateNotificationIndicator(cache);
            CardSelectCommand = new BlockingUIDelegateCommand<string>(NavigateToCabinetDetails);
            AlarmBellCommand = new BlockingUIDelegateCommand<string>(NavigateToNotification);
            NotificationsViewModel = notificationsViewModel;
        }

        /// <summary>
        /// Reads the notification list cached under the current site's key; with no cached entry or
        /// an empty list, no unit is flagged. Each notification flags every unit whose UnitId
        /// equals its CabinetID, and an IsDismissed of null counts as not dismissed. Flags are only
        /// ever set to true here, never cleared.
        /// </summary>
        private async Task UpdateNotificationIndicator(ICacheStorage cache)
        {
            var notifications = await cache.GetByKeyAsync<ResponseModel<List<NotificationsListDisplayModel>>>(GlobalConstants.CacheKey.AllNotifications.GenerateCacheKey(tokenStore.SiteId), null);

            var allNotifications = notifications?.Data;
            if (allNotifications.IsNullOrEmpty())
                return;

            allNotifications.ForEach(notification =>
            {
                Refrigeration?
                    .Results
                    .Where(x => x.UnitId == notification.CabinetID && (!notification.IsDismissed ?? true))
                    .ToList()
                    .ForEach(x => { x.AreNotificationsAvailable = true; });
            });
        }

        /// <summary>
        /// The command argument is not used.
        /// </summary>
        private async Task NavigateToNotification(string Data)
        {
            await Navigator.GoToNotificationList();
        }

        /// <summary>
        /// Shows the loader, fetches the unit's details and passes them as a typed UnitListModel
        /// parameter to the detail page. A null response or null Data hides the loader without
        /// navigating. Any exception is logged and not rethrown, and the loader is hidden on that
        /// path as well.
        /// </summary>
        private async Task NavigateToCabinetDetails(string unitId)
        {
            try
            {
                App.Instance.IsLoaderVisible = true;
                var response = await apiService.GetCabinetDetailsByUnitIDAsync(tokenStore.SiteId, unitId);
                if (response?.Data != null)
                {
                    await Navigator.GoToPageWithParametersAsync<CabinetDetailPage>(new List<Parameter>()
                    {
                        new TypedParameter(typeof(UnitListModel), response.Data)
                    });
                }
                App.Instance.IsLoaderVisible = false;
            }
            catch (Exception ex)
            {
                App.DiContainer.Resolve<ILoggerService>().LogException(ex);
                App.Instance.IsLoaderVisible = false;
            }
        }
    }
}
