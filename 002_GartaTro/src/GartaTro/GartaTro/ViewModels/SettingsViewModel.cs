/*
 * Builds a fixed list of four settings entries and handles a selected entry in one of two ways.
 * Site, Bluetooth and About entries are passed to a navigation callback that the owning view
 * supplies, and the log dump entry asks the app logger to dump its log file. Selection arrives
 * through OnListItemSelectedCommand, which wraps the async handler.
 */
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Locale;
using GartaTro.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class SettingsViewModel : BaseInstructionViewModel
    {
        private ObservableCollection<SettingsModel> listItems;
        private List<SettingsModel> duplicateItems;
        public Action<SettingsModel> GoToDetailsPageAction;
        public ICommand OnListItemSelectedCommand { get; set; }

        public SettingsViewModel()
        {
            // The command passes the selected SettingsModel straight to PerformOnItemSelection,
            // which chooses what to do from its SettingsType.
            OnListItemSelectedCommand = new BlockingUIDelegateCommand<SettingsModel>(PerformOnItemSelection);

            // The list keeps this order rather than sorting by SettingID. The Site entry's text is
            // the enum member's name, not a localized string.
            ListItems = new ObservableCollection<SettingsModel>()
            {
                new SettingsModel(){ SettingText=Strings.SettingPage_Bluetooth, SettingID=4, SettingsType=SettingsType.Bluetooth},
                new SettingsModel(){ SettingText=Strings.SettingsPage_About, SettingID=3, SettingsType=SettingsType.About},
                new SettingsModel(){ SettingText=Convert.ToString(SettingsType.Site), SettingID=1, SettingsType=SettingsType.Site},
                new SettingsModel(){ SettingText=Strings.Settings_ListItem_DumpLogFile, SettingID=2, SettingsType=SettingsType.DumpLogFile }
            };
        }

        public ObservableCollection<SettingsModel> ListItems
        {
            get => listItems;
            set
            {
                listItems = value;
                NotifyPropertyChanged(nameof(ListItems));
            }
        }

        public List<SettingsModel> DuplicateItems
        {
            get => duplicateItems;
            set
            {
                duplicateItems = value;
                NotifyPropertyChanged(nameof(DuplicateItems));
            }
        }

        private async Task PerformOnItemSelection(SettingsModel selectedItem)
        {
            // Any SettingsType value without a case here falls through, and the selection does
            // nothing.
            switch (selectedItem.SettingsType)
            {
                case SettingsType.Site:
                case SettingsType.Bluetooth:
                case SettingsType.About:
                    // If the view never assigns GoToDetailsPageAction, selecting these entries
                    // does nothing.
                    GoToDetailsPageAction?.Invoke(selectedItem);
                    break;
                case SettingsType.DumpLogFile:
                    // ConfigureAwait(false) lets the continuation run off the captured context,
                    // which is harmless because no work follows the await.
                    await App.Logger.DumpLogFile().ConfigureAwait(false);
                    break;
            }
        }
    }
}
