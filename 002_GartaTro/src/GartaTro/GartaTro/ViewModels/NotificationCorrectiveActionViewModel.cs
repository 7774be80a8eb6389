/*
 * Shows the corrective actions that belong to the reason already chosen for a notification, and
 * hands the notification on once an action is picked. The constructor filters
 * holder.NotificationCorrectionActionsList by the notification's ReasonID, fills ListItems and
 * keeps a copy in DuplicateItems. ExecuteItemSelected writes the chosen action onto the
 * notification and calls GotoRemarkNext with it.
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
	public class NotificationCorrectiveActionViewModel : BaseInstructionViewModel
	{


		private ObservableCollection<IBaseListDisplayModel> listItems;
		private NotificationActionModel selectedItem { get; set; }
		private ContextHolder holder;
		private int ReasonID;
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

		public NotificationCorrectiveActionViewModel(NotificationsListDisplayModel selectedNotificationItem, ContextHolder holder)
		{
			this.holder = holder;
			// ReasonID must already be set, as NotificationReasonViewModel.ExecuteItemSelected
			// does it; a null ReasonID makes .Value throw here.
			ReasonID = selectedNotificationItem.ReasonID.Value;
			this.selectedNotificationItem = selectedNotificationItem;
			ItemSelectedCommand = new BlockingUIDelegateCommand<NotificationActionModel>(ExecuteItemSelected);
			var actionList = holder.NotificationCorrectionActionsList?.Where(a => a.ReasonID == ReasonID);
			// A missing actions list gives an empty list rather than null, so the view always has
			// a collection to bind.
			ListItems = new ObservableCollection<IBaseListDisplayModel>(actionList ?? new List<NotificationActionModel>());
			DuplicateItems = ListItems?.ToList()?.Copy();
		}

		private async Task ExecuteItemSelected(NotificationActionModel selectedItem)
		{
			this.selectedItem = selectedItem;
			// The notification passed in is changed in place, so the caller's instance carries the
			// chosen action as well.
			selectedNotificationItem.ActionID = this.selectedItem.ActionID;
			selectedNotificationItem.ActionText = this.selectedItem.ActionText;
			GotoRemarkNext?.Invoke(selectedNotificationItem);
		}

		public System.Action<NotificationsListDisplayModel> GotoRemarkNext;
	}
}
