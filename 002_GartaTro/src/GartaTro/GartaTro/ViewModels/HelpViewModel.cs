/*
 * Chooses the help text for one instruction: ExistingHelpText when IsExistingTraceability is true,
 * otherwise HelpText; a null instruction or missing text gives an empty string, so the constructor
 * never leaves HelpText null.
 */
using GartaTro.Extensions;
using GartaTro.Modules;

namespace GartaTro.ViewModels
{
    #region Help View Model

    // HelpViewModel is a view model for the HelpPage. Holds the Help text property
    public class HelpViewModel : BaseViewModel
    {
        #region Property region
        private string helpText;

        public string HelpText
        {
            get => helpText;
            set
            {
                helpText = value;
                NotifyPropertyChanged(nameof(HelpText));
            }
        }
        #endregion

        public HelpViewModel(Instruction currentInstruction)
        {
            if (currentInstruction?.IsExistingTraceability == true)
                HelpText = currentInstruction?.ExistingHelpText ?? string.Empty;
            else
                HelpText = currentInstruction?.HelpText ?? string.Empty;
        }
    }
    #endregion
}
