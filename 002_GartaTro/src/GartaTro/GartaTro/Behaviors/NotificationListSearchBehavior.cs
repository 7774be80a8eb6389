/*
 * Filters a notification list as the user types in the SearchBar it is attached to. DuplicateItems
 * holds the full list, and ListItems, the bound display list, is rebuilt from it on each text
 * change. A notification matches when the text occurs, ignoring case, in its DisplayText or
 * CabinetName. Clearing the text restores the full list, while typing a first character leaves the
 * list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using GartaTro.Extensions;
using GartaTro.Logger;
using GartaTro.Models;
using Xamarin.Forms;

namespace GartaTro.Behaviors{
    public class NotificationListSearchBehavior : Behavior<SearchBar> {

        public static readonly BindableProperty ListItemsProperty = BindableProperty.Create(
            nameof(ListItems), typeof(ObservableCollection<NotificationsListDisplayModel>),
            typeof(ListSearchBehavior<NotificationsListDisplayModel>), null, BindingMode.TwoWay, null, null,
            null, null, null);

        /// <summary>
        /// DuplicateItems is never changed here. It must be bound before the user searches, because
        /// each filter starts from it.
        /// </summary>
        public static readonly BindableProperty DuplicateItemsProperty = BindableProperty.Create(
            nameof(DuplicateItems), typeof(List<NotificationsListDisplayModel>),
            typeof(ListSearchBehavior<NotificationsListDisplayModel>), null, BindingMode.TwoWay, null, null,
            null, null, null);

        public SearchBar AssociatedObject { get; set; }

        public ObservableCollection<NotificationsListDisplayModel> ListItems
        {
            get => (ObservableCollection<NotificationsListDisplayModel>) GetValue(ListItemsProperty);
            set => SetValue(ListItemsProperty, value);
        }

        public List<NotificationsListDisplayModel> DuplicateItems
        {
            get => (List<NotificationsListDisplayModel>) GetValue(DuplicateItemsProperty);
            set => SetValue(DuplicateItemsProperty, value);
        }

        protected override void OnAttachedTo(SearchBar bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            // The handler is added here and removed on detach, so a detached SearchBar no longer
            // drives this behavior.
            AssociatedObject.TextChanged += Search;
        }

        protected override void OnDetachingFrom(SearchBar bindable)
        {
            base.OnDetachingFrom(bindable);
            AssociatedObject.TextChanged -= Search;
        }

        private void Search(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.NewTextValue)) // If the search text is null or empty, show the backup list.
                {
                    ListItems = DuplicateItems.ToObservable();
                }
                else if (e.NewTextValue.Length > 1) // Search only if the search text has at least 2 characters.
                {
                    // A null CabinetName makes its comparison null, which fails the >= 0 test, so
                    // such items match on DisplayText only.
                    var data = DuplicateItems.Where(name => name.DisplayText.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0 || name.CabinetName?.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0);

                    if (data != null && data.Any())
                    {
                        ListItems = data.ToObservable();
                    }

                    else
                    {
                        // When nothing matches, the existing bound collection is emptied rather
                        // than replaced.
                        ListItems.Clear();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(e.OldTextValue) && e.OldTextValue.Length > e.NewTextValue.Length)
                {
                    var data = DuplicateItems.Where(name => name.DisplayText.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0 || name.CabinetName?.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0);
                    ListItems = data.ToObservable();
                }
            }
            catch (Exception ex)
            {
                // Any failure, for example filtering while DuplicateItems is still null, is logged
                // and the list is left as it was.
                App.DiContainer.Resolve<ILoggerService>().LogException(ex);
            }
        }
    }
}
