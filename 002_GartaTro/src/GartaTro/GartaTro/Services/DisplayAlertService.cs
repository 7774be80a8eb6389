/*
 * Shows a one-button alert on the current main page, running the call on the UI thread and
 * awaiting its dismissal.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GartaTro.Services
{
    public class DisplayAlertService : IDisplayAlertService
    {
        public async Task ShowAlert(string Title, string Message, string ConfirmText)
        {
            await Device.InvokeOnMainThreadAsync(async () => await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Title, Message, ConfirmText));
        }
    }
}
