/*
 * Shows an alert with a title, a message and confirm text, and can be awaited.
 */
using System.Threading.Tasks;

namespace GartaTro.Services
{
    public interface IDisplayAlertService
    {
        Task ShowAlert(string Title, string Message, string ConfirmText);
    }
}
