/*
 * Sends a registration token to the server, or unregisters.
 */
namespace GartaTro.Services
{
    public interface IPushNotificationService
    {
        void SendRegistrationToServer(string Token);
        void Unregister();
    }
}
