/*
 * Backs the settings detail page for either the Site or the About entry, with a back command in
 * both cases. Site mode copies the current site's fields into a dictionary for display and routes
 * logout to PerformLogout. About mode lists the privacy policy and terms entries; selecting one
 * opens its URL from app settings with the system launcher.
 */
using GartaTro.Auth;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Services;
using Xamarin.Essentials;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Locale;

namespace GartaTro.ViewModels
{
    public class SettingsDetailsViewModel : BaseViewModel
    {
        private readonly ContextHolder context;
        private readonly IAppSettings appSettings;
        public bool IsSite { get; set; }
        private IDictionary<string, object> listItems;
        private string selectedItemHeaderText;
        /// <summary>
        /// Display source for ListItems. It stays null in site mode when there are no site details,
        /// and for any other settings type.
        /// </summary>
        private readonly IDictionary<string, object> detailList;

        /// <summary>
        /// Set by the owner of this view model; while it is null, the logout command does nothing.
        /// </summary>
        public Action PerformLogout;
        public ICommand LogoutCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        public ICommand OnListItemSelectedCommand { get; set; }

        public IUserAuthService UserAuthService;

        public SettingsDetailsViewModel(SettingsModel selectedItem, ContextHolder context, IUserAuthService userAuthService, IAppSettings appSettings)
        {
            this.appSettings = appSettings;
            this.context = context;
            UserAuthService = userAuthService;
            GoBackCommand = new BlockingUIDelegateCommand(PerformBackCommand);
            if (selectedItem.SettingsType == SettingsType.Site)
            {
                var selectedSite = this.context?.CurrentSiteDetails;
                IsSite = true;
                SelectedItemHeaderText = "Site";
                LogoutCommand = new BlockingUIDelegateCommand(async () =>
                {
                    PerformLogout?.Invoke();
                });
                // This return skips the ListItems assignment, so the page shows no details. The
                // logout and back commands are already set at this point.
                if (selectedSite == null)
                    return;

                var responseModel = new SiteDetailsModel
                {
                    Address = selectedSite.Address,
                    City = selectedSite.City,
                    Contact = selectedSite.Contact,
                    EmailID = selectedSite.EmailID,
                    PostalCode = selectedSite.PostalCode,
                    State = selectedSite.State,
                    SiteName = selectedSite.SiteName
                };
                // The site fields become key/value pairs that are bound as the list.
                detailList = responseModel.ToDictionary();
            }
            else if (selectedItem.SettingsType == SettingsType.About)
            {
                SelectedItemHeaderText = "About";
                OnListItemSelectedCommand = new BlockingUIDelegateCommand<KeyValuePair<string, object>>(PerformListItemSelected);
                // The values are null because the selection handler looks only at the key.
                detailList = new Dictionary<string, object>
                {
                    { Strings.SettingsPage_PrivacyPolicy, null },
                    { Strings.SettingsPage_TermsNConditions, null }
                };
            }
            ListItems = detailList;
        }

        private async Task PerformBackCommand()
        {
            await Navigator.GoBackAsync();
        }

        private async Task PerformListItemSelected(KeyValuePair<string, object> selectedItem)
        {
            // The key is compared case-insensitively; any key other than the privacy policy opens
            // the terms URL.
            string clickedItemUrl = selectedItem.Key.Equals(Strings.SettingsPage_PrivacyPolicy, StringComparison.OrdinalIgnoreCase)
                ? appSettings["AppSettings:PrivacyPolicyUrl"]
                : appSettings["AppSettings:TnCUrl"];
            // If the launcher reports it cannot open the URL, the selection does nothing.
            if (await Launcher.CanOpenAsync(clickedItemUrl))
            {
                await Launcher.OpenAsync(clickedItemUrl);
            }
        }

        public IDictionary<string, object> ListItems
        {
            get => listItems;
            set
            {
                listItems = value;
                NotifyPropertyChanged(nameof(ListItems));
            }
        }

        public string SelectedItemHeaderText
        {
            get => selectedItemHeaderText;
            set
            {
                selectedItemHeaderText = value;
                NotifyPropertyChanged(nameof(SelectedItemHeaderText));
            }
        }
    }
}
