/*
 * Dismisses a notification with an optional remark. It marks the item dismissed, copies the
 * reason, action, remark and dismissal time onto the matching entries in the cached notifications
 * list, and saves that list back to cache storage. It then posts the item and returns to the root
 * page through GoToRootPage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using GartaTro.Commands;
using GartaTro.Cache;
using GartaTro.Enums;
using GartaTro.Models;
using GartaTro.Extensions;

namespace GartaTro.ViewModels
{
	public class NotificationRemarkViewModel : BaseInstructionViewModel
	{
		private NotificationsListDisplayModel selectedNotificationItem { get; set; }
		private string inputText;
		private readonly ICacheStorage cacheStorage;
		private ICacheProxy cacheProxy;
		internal System.Action GoToRootPage;

		public ICommand DismissCommand { get; set; }

		public string InputText
		{
			get
			{
				return inputText;
			}
			set
			{
				inputText = value;
				NotifyPropertyChanged(nameof(InputText));
			}
		}

		public NotificationRemarkViewModel(NotificationsListDisplayModel selectedNotificationItem, ICacheStorage cacheStorage, ICacheProxy cacheProxy, ContextHolder holder)
		{
			this.selectedNotificationItem = selectedNotificationItem;
			this.cacheProxy = cacheProxy;
			this.cacheStorage = cacheStorage;
			DismissCommand = new BlockingUIDelegateCommand(PerformNotificationDismiss);
		}

		private async Task PerformNotificationDismiss()
		{
			// Cache records
			var allNotifications = await cacheProxy.FetchItemAsync<System.Collections.Generic.List<GartaTro.Models.NotificationsListDisplayModel>>(GartaTro.Enums.Resource.Notifications, tokenStore.SiteId.ToString(), null, false);
			selectedNotificationItem.IsDismissed = true;
			// The dismissal time is stamped in UTC. A blank or whitespace-only remark is stored as
			// an empty string.
			selectedNotificationItem.DismmisedOn = DateTime.UtcNow;
			selectedNotificationItem.Remarks = string.IsNullOrWhiteSpace(InputText) ? string.Empty : inputText;
			// Select is used for its side effect: each cached entry with the same NotificationID
			// gets the dismissal fields copied onto it. The trailing ToList is what makes the
			// deferred query run, and the resulting list is discarded.
			allNotifications.Data?.Where(S => S.NotificationID == selectedNotificationItem.NotificationID).Select(item =>
		   {
			   item.Remarks = selectedNotificationItem.Remarks;
			   item.IsDismissed = selectedNotificationItem.IsDismissed;
			   item.ReasonID = selectedNotificationItem.ReasonID;
			   item.ReasonText = selectedNotificationItem.ReasonText;
			   item.ActionID = selectedNotificationItem.ActionID;
			   item.ActionText = selectedNotificationItem.ActionText;
			   item.DismmisedOn = selectedNotificationItem.DismmisedOn;
			   return item;
		   })?.ToList();
			// The cache is written before posting, so the local dismissal stays in place even if
			// the post that follows throws.
			await cacheStorage.SaveAsync(GlobalConstants.CacheKey.AllNotifications.GenerateCacheKey(tokenStore.SiteId), allNotifications);

			// The loader is shown only around the post, and navigation to the root page happens
			// after the post completes.
			App.Instance.IsLoaderVisible = true;
			await cacheProxy.SaveAndPostItemAsync<NotificationsListDisplayModel>(GartaTro.Enums.Resource.NotificationAlarm, item: selectedNotificationItem);
			App.Instance.IsLoaderVisible = false;
			GoToRootPage?.Invoke();
		}
	}
}
