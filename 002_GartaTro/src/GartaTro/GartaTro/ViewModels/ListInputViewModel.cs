using GartaTro.Extensions;
using GartaTro.Modules;
using System.Collections.ObjectModel;

namespace GartaTro.ViewModels
{
    // ListInputViewModel is a view model for the ListInputPage. Used in the Options Page
    // and Selection with Options Page
    public class ListInputViewModel : BaseInstructionViewModel
    {
        #region Property region
        private ObservableCollection<Option> subOptions;
        public ObservableCollection<Option> SubOptions
        {
            get => subOptions;
            set
            {
                subOptions = value;
                NotifyPropertyChanged(nameof(SubOptions));
            }
        }
        #endregion

        public ListInputViewModel(Instruction currentInstruction)
        {
            // currentInstruction must not be null, because SubOptions is read from it directly.
            SubOptions = currentInstruction.SubOptions.ToObservable();
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ViewModelInitialized));
        }
    }
}
