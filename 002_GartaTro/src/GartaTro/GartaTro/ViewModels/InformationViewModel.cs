namespace GartaTro.ViewModels
{
    // InformationViewModel is a view model for the InformationPage. Holds the info text to be viewed
    public class InformationViewModel : BaseInstructionViewModel
    {
        public string InformationText { get; set; }

        public InformationViewModel(string text)
        {
            // Set once, with no change notification, so later changes do not reach the view.
            InformationText = text;
        }
    }
}
