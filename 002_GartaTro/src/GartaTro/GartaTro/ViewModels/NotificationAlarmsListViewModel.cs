/*
 * Keeps the list of alarm notifications for the current site. The constructor loads it once,
 * ShowAllAlarmsCommand reloads it with or without dismissed alarms, and a MessagingCenter
 * subscription adds or removes single alarms as messages arrive. Each load rebuilds AlarmListItems
 * and AlarmDuplicateItems from the same filtered result, so the two are separate lists holding the
 * same instances. Tapping an item opens the notification detail page, with that item passed as a
 * typed parameter.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using GartaTro.Models;
using GartaTro.Cache;
using GartaTro.Enums;
using System.Collections.Generic;
using GartaTro.Commands;
using GartaTro.Extensions;
using System.Threading.Tasks;
using GartaTro.Services;
using Autofac;
using GartaTro.Views;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
	public class NotificationAlarmsListViewModel : BaseViewModel
	{
		private readonly ICacheProxy cacheProxy = null;
		private ObservableCollection<NotificationsListDisplayModel> listItems = new ObservableCollection<NotificationsListDisplayModel>();
		private List<NotificationsListDisplayModel> duplicateItems;

		public ICommand OnListItemSelectedCommand { get; set; }
		public List<NotificationsListDisplayModel> AlarmDuplicateItems
		{
			get
			{
				return duplicateItems;
			}
			set
			{
				duplicateItems = value;
				NotifyPropertyChanged(nameof(AlarmDuplicateItems));
			}
		}
		public ObservableCollection<NotificationsListDisplayModel> AlarmListItems
		{
			get
			{
				return listItems;
			}
			set
			{
				listItems = value;
				NotifyPropertyChanged(nameof(AlarmListItems));
			}
		}

		public ICommand ShowAllAlarmsCommand { get; set; }


		public NotificationAlarmsListViewModel(ICacheProxy cacheProxy)
		{
			this.cacheProxy = cacheProxy;
			// The first load is started without awaiting, so the constructor returns at once. A
			// failed load is only logged through the OnlyOnFaulted continuation and leaves
			// AlarmListItems as the empty collection it started with.
			_ = PerformListSort().ContinueWith(task => LogService.LogException(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
			SubscribeMessageCenter();
			ShowAllAlarmsCommand = new BlockingUIDelegateCommand<bool>(PerformListSort);
			OnListItemSelectedCommand = new BlockingUIDelegateCommand<NotificationsListDisplayModel>(PerformItemSelectionAsync);
		}

		private async Task PerformListSort(bool showAll = false)
		{
			var apiData = await cacheProxy.FetchItemAsync<List<NotificationsListDisplayModel>>(Resource.Notifications, tokenStore.SiteId.ToString(), forceRefresh: true);
			// Keeps only alarm-type entries. When the API returns the same NotificationID more
			// than once, only the first entry for that ID is kept.
			var data = apiData?.Data?.Where(a => a.NotificationTypeID == (int)NotificationsTypes.Alarm).GroupBy(x => x.NotificationID).Select(x => x.First());
			// With showAll, dismissed alarms are kept but placed after undismissed ones, and each
			// group is sorted newest first; otherwise dismissed alarms are dropped. For example,
			// dismissed A raised at 10:00 and open B raised at 09:00 give B, A with showAll and
			// just B without.
			var result = showAll ?
				data?.OrderByDescending(a => a.IsDismissed != true).ThenByDescending(a => a.RaisedOn).ToList() :
				data?.Where(a => a.IsDismissed != true).OrderByDescending(a => a.RaisedOn).ToList();
			AlarmListItems = new ObservableCollection<NotificationsListDisplayModel>(result ?? new List<NotificationsListDisplayModel>());
			AlarmDuplicateItems = result ?? new List<NotificationsListDisplayModel>();
		}

		private void SubscribeMessageCenter()
		{
			MessagingCenter.Subscribe<string, NotificationsListDisplayModel>(GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterKey, GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterSubscriberKey, (sender, data) =>
			   {
				   if (data.NotificationTypeID == (int)NotificationsTypes.Alarm)
				   {
					   // A message for an alarm not yet shown adds it to both lists and replaces
					   // AlarmListItems with a re-sorted copy, while AlarmDuplicateItems keeps
					   // arrival order. A message for an ID already shown removes that instance
					   // from both lists instead, so a repeated ID takes the entry off.
					   if (!AlarmListItems.Any(a => a.NotificationID == data?.NotificationID))
					   {
						   AlarmListItems?.Add(data);
						   AlarmDuplicateItems?.Add(data);
						   AlarmListItems = AlarmListItems?.OrderByDescending(a => a.IsDismissed != true).ThenByDescending(a => a.RaisedOn).ToObservable();
					   }
					   else
					   {
						   var removeItem = AlarmListItems?.Where(a => a.NotificationID == data?.NotificationID).First();
						   AlarmDuplicateItems?.Remove(removeItem);
						   AlarmListItems?.Remove(removeItem);
					   }
				   }
			   });
		}

		private async Task PerformItemSelectionAsync(NotificationsListDisplayModel notiData)
		{
			await Navigator.GoToPageWithVmAsync<NotificationDetailPage, NotificationsViewModel>(new List<TypedParameter>() { new TypedParameter(typeof(NotificationsListDisplayModel), notiData) });
		}
	}
}
