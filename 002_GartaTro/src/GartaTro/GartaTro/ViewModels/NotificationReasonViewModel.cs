/*
 * Lists every notification reason from the ContextHolder, unfiltered. It records the picked reason
 * on the notification being handled before calling GoToCorrectiveList with it. ListItems is the
 * collection the view binds to, while DuplicateItems holds a copy of the same entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Commands;
using GartaTro.Cache;
using GartaTro.Models;

namespace GartaTro.ViewModels
{
	public class NotificationReasonViewModel : BaseInstructionViewModel
	{
		private ObservableCollection<IBaseListDisplayModel> listItems;
		private NotificationActionModel selectedItem;
		private readonly ContextHolder holder;
		private NotificationsListDisplayModel selectedNotificationItem;
		private List<IBaseListDisplayModel> duplicateItems;

		public ICommand ItemSelectedCommand { get; set; }
		public ObservableCollection<IBaseListDisplayModel> ListItems
		{
			get
			{
				return listItems;
			}
			set
			{
				listItems = value;
				NotifyPropertyChanged(nameof(ListItems));
			}
		}
		public List<IBaseListDisplayModel> DuplicateItems
		{
			get
			{
				return duplicateItems;
			}
			set
			{
				duplicateItems = value;
				NotifyPropertyChanged(nameof(DuplicateItems));
			}
		}

		public NotificationReasonViewModel(ContextHolder holder, NotificationsListDisplayModel selectedNotificationItem)
		{
			this.holder = holder;
			this.selectedNotificationItem = selectedNotificationItem;
			ItemSelectedCommand = new BlockingUIDelegateCommand<NotificationActionModel>(ExecuteItemSelected);
			var reasonList = holder.NotificationReasonsList;
			// A missing reasons list gives an empty list rather than null, so the view always has
			// a collection to bind.
			ListItems = new ObservableCollection<IBaseListDisplayModel>(reasonList ?? new List<NotificationActionModel>());
			DuplicateItems = ListItems?.ToList()?.Copy();
		}

		private async Task ExecuteItemSelected(NotificationActionModel selectedItem)
		{
			this.selectedItem = selectedItem;
			// The ReasonID set here is what NotificationCorrectiveActionViewModel later reads with
			// .Value to filter its actions. The notification is changed in place.
			selectedNotificationItem.ReasonID = this.selectedItem.ReasonID;
			selectedNotificationItem.ReasonText = this.selectedItem.ReasonText;
			// With no handler attached, the selection is recorded but the flow does not move on.
			GoToCorrectiveList?.Invoke(selectedNotificationItem);
		}

		public System.Action<NotificationsListDisplayModel> GoToCorrectiveList;
	}
}
