/*
 * Base class for view models. Its constructor resolves the logger and token store from
 * App.DiContainer for subclasses, and it exposes an IsNotificationTriggered flag that raises a
 * change notification on every set.
 */
using Autofac;
using GartaTro.Auth;
using GartaTro.Logger;
using GartaTro.Models;

namespace GartaTro.ViewModels
{
    public class BaseViewModel : BaseNotifyPropertyChanged
    {
        public readonly ILoggerService LogService;

        protected readonly ITokenStore tokenStore;
        bool isNotificationTriggered { get; set; }
        public BaseViewModel()
        {
            LogService = App.DiContainer.Resolve<ILoggerService>();
            tokenStore = App.DiContainer.Resolve<ITokenStore>();
        }
        public bool IsNotificationTriggered { get => isNotificationTriggered; set { isNotificationTriggered = value; NotifyPropertyChanged(nameof(IsNotificationTriggered)); } }
    }
}
