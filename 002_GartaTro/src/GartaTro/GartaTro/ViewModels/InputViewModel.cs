using GartaTro.Modules;

namespace GartaTro.ViewModels
{
    #region Input View Model

    // InputViewModel is a view model for the InputPage. Holds the input text property and a save data
    // function to be called from the Page, which populates the Save Log method
    public class InputViewModel : BaseInstructionViewModel
    {
        #region Property region
        /// <summary>
        /// Starts empty rather than null, so saving before any typing logs an empty string.
        /// </summary>
        private string inputText = string.Empty;

        public string InputText
        {
            get => inputText;
            set
            {
                inputText = value;
                NotifyPropertyChanged(nameof(InputText));
            }
        }
        #endregion

        // Save the data to logs
        internal void SaveInputData()
        {
            SaveLog(InputText);
        }
    }
    #endregion
}
