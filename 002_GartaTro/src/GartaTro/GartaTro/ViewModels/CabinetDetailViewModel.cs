/*
 * Loads a cabinet's chart data for one unit over a chosen time range and passes it to the
 * LoadChart callback. GraphDataTimeFrameChanged sets the range for the one-day and one-week frames
 * and fetches directly. Setting FromDate or ToDate fetches only in the custom frame. Both paths
 * call GetCabinetDetailsByUnitIDAsync with the token store's site ID and the dates converted to
 * UTC text, and show the app loader while they wait.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.API;
using GartaTro.Enums;
using GartaTro.Models;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class CabinetDetailViewModel : BaseViewModel
    {
        private readonly IApiService service;
        TimeFrame timeFrame;
        DateTime fromDate = DateTime.MinValue;
        DateTime toDate = DateTime.MinValue;
        bool isOneDay;
        bool isOneWeek;
        bool isCustom;
        /// <summary>
        /// Must be set before any fetch, because both requests send its UnitId.
        /// </summary>
        public UnitListModel unitListModel;
        /// <summary>
        /// Receives the fetched unit data. It is invoked without a null check, and only when the
        /// response carries data.
        /// </summary>
        public Action<UnitListModel> LoadChart;
        public DateTime FromDate
        {
            get => fromDate;
            set
            {
                fromDate = value;
                // Each change starts a fetch without awaiting it, and LoadChartAsync decides
                // whether the request is actually made.
                _ = LoadChartAsync();
                NotifyPropertyChanged(nameof(FromDate));
            }
        }
        async Task LoadChartAsync()
        {
            App.Instance.IsLoaderVisible = true;
            // Only a custom frame with FromDate not after ToDate is fetched here. The preset
            // frames fetch in GraphDataTimeFrameChanged, so the loader shown above is hidden again
            // before returning.
            if (FromDate > ToDate || CurrentTimeFrame != TimeFrame.Custom)
            {
                App.Instance.IsLoaderVisible = false;
                return;
            }

            var response = await service.GetCabinetDetailsByUnitIDAsync(tokenStore.SiteId, unitListModel.UnitId, FromDate.ToUniversalTime().ToString(GlobalConstants.DateTimeFormatConstants.RefrigerationDateFormat), ToDate.ToUniversalTime().ToString(GlobalConstants.DateTimeFormatConstants.RefrigerationDateFormat));
            if (response?.Data != null)
            {
                LoadChart(response.Data);
            }
            App.Instance.IsLoaderVisible = false;
        }
        public DateTime ToDate
        {
            get => toDate; set
            {
                toDate = value;
                _ = LoadChartAsync();
                NotifyPropertyChanged(nameof(ToDate));
            }
        }
        #region Getters

        public TimeFrame CurrentTimeFrame { get => timeFrame; set { timeFrame = value; NotifyPropertyChanged(nameof(CurrentTimeFrame)); } }
        public bool IsOneDay { get => isOneDay; set { isOneDay = value; NotifyPropertyChanged(nameof(IsOneDay)); } }
        public bool IsOneWeek { get => isOneWeek; set { isOneWeek = value; NotifyPropertyChanged(nameof(IsOneWeek)); } }
        public bool IsCustom { get => isCustom; set { isCustom = value; NotifyPropertyChanged(nameof(IsCustom)); } }
        #endregion

        #region Command

        public ICommand GraphDataTimeFrameChangedCommand { get; set; }
        #endregion
        #region Constructor
        public CabinetDetailViewModel(IApiService service)
        {
            // Both dates start at the current time, so the initial range has zero length.
            FromDate = ToDate = DateTime.Now;
            this.service = service;
            GraphDataTimeFrameChangedCommand = new Command<TimeFrame>(GraphDataTimeFrameChanged);
        }

        private async void GraphDataTimeFrameChanged(TimeFrame timeFrame)
        {
            // Choosing the frame that is already active does nothing.
            if (CurrentTimeFrame == timeFrame)
                return;
            // Set before FromDate changes below, so the LoadChartAsync call from the FromDate
            // setter sees a preset frame and returns without making a second request.
            CurrentTimeFrame = timeFrame;
            switch (timeFrame)
            {
                case TimeFrame.OneDay:
                    IsOneDay = true;
                    IsCustom = IsOneWeek = false;
                    // The range ends at ToDate. With ToDate at noon today, FromDate becomes noon
                    // yesterday.
                    FromDate = ToDate.AddDays(-1);
                    break;
                case TimeFrame.OneWeek:
                    IsOneWeek = true;
                    IsCustom = IsOneDay = false;
                    FromDate = ToDate.AddDays(-7);
                    break;
                // Custom keeps the current dates and fetches them once below. Later date picks
                // fetch through the setters.
                case TimeFrame.Custom:
                    IsCustom = true;
                    IsOneWeek = IsOneDay = false;
                    timeFrame = TimeFrame.OneDay;
                    break;
            }
            ResponseModel<UnitListModel> response;
            App.Instance.IsLoaderVisible = true;
            response = await service.GetCabinetDetailsByUnitIDAsync(tokenStore.SiteId, unitListModel.UnitId, FromDate.ToUniversalTime().ToString(GlobalConstants.DateTimeFormatConstants.RefrigerationDateFormat), ToDate.ToUniversalTime().ToString(GlobalConstants.DateTimeFormatConstants.RefrigerationDateFormat));
            App.Instance.IsLoaderVisible = false;
            if (response?.Data != null)
            {
                LoadChart(response.Data);
            }
        }
        #endregion
    }
}
