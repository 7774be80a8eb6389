/*
 * Holds a captured signature as a Base64 string and enables the Next step only while that string
 * is non-empty. SaveData hands the current string to the inherited SaveLog.
 */
using GartaTro.Enums;

namespace GartaTro.ViewModels
{
    public class SignatureViewModel : BaseInstructionViewModel
    {
        private string base64String;
        private bool isNextEnable;
        public string ImageBase64String
        {
            get => base64String;
            set
            {
                base64String = value;
                NotifyPropertyChanged(nameof(ImageBase64String));
                // Every assignment recomputes the flag. Null or "" disables Next, and any other
                // value enables it.
                IsNextEnable = !(string.IsNullOrEmpty(base64String));
            }
        }

        public System.Windows.Input.ICommand ClearCommand { get; set; }

        public bool IsNextEnable
        {
            get => isNextEnable;
            set
            {
                isNextEnable = value;
                NotifyPropertyChanged(nameof(IsNextEnable));
            }
        }

        public SignatureViewModel()
        {
            // Clearing resets only the Next flag and leaves ImageBase64String unchanged.
            ClearCommand = new Xamarin.Forms.Command(
                () =>
                {
                    IsNextEnable = false;
                });
        }

        public void SaveData()
        {
            SaveLog(ImageBase64String);
        }
    }
}
