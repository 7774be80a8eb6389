/*
 * Filters a bound list as the user types into a SearchBar, rebuilding ListItems from the
 * DuplicateItems source by a case-insensitive substring match on each item's DisplayText.
 * Attaching subscribes Search to TextChanged and detaching unsubscribes it. DuplicateItems holds
 * the full list and is only read, while ListItems is replaced or cleared with the filtered result.
 * Any exception raised while filtering is passed to the logger service resolved from the app
 * container.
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

namespace GartaTro.Behaviors
{
    public class ListSearchBehavior<T> : Behavior<SearchBar> where T: IBaseListDisplayModel
    {
        public SearchBar AssociatedObject { get; set; }

        public ObservableCollection<T> ListItems
        {
            get { return (ObservableCollection<T>)GetValue(ListItemsProperty); }
            set { SetValue(ListItemsProperty, value); }
        }
        public static readonly BindableProperty ListItemsProperty =
            BindableProperty.Create(nameof(ListItems), typeof(ObservableCollection<T>), typeof(ListSearchBehavior<T>), null, BindingMode.OneWay);


        public List<T> DuplicateItems
        {
            get { return (List<T>)GetValue(DuplicateItemsProperty); }
            set { SetValue(DuplicateItemsProperty, value); }
        }
        public static readonly BindableProperty DuplicateItemsProperty =
            BindableProperty.Create(nameof(DuplicateItems), typeof(List<T>), typeof(ListSearchBehavior<T>), null, BindingMode.OneWay);

        protected override void OnAttachedTo(SearchBar bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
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
                // Emptying the box restores the full list from DuplicateItems.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    ListItems = DuplicateItems?.ToObservable();
                }
                else if (e.NewTextValue.Length > 1)
                {
                    // Filtering starts at two characters, e.g. typing "ab" keeps items whose
                    // DisplayText contains "ab", "AB" or "Ab".
                    var foundItems = DuplicateItems?.Where(name => name.DisplayText.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0);

                    if (!foundItems.IsNullOrEmpty())
                    {
                        ListItems = foundItems.ToObservable();
                    }
                    else
                    {
                        // With no match, the current collection is emptied in place instead of
                        // being replaced.
                        ListItems?.Clear();
                    }
                }
                else if (!String.IsNullOrWhiteSpace(e.OldTextValue) && e.OldTextValue.Length > e.NewTextValue.Length)
                {
                    // Deleting back to one character, e.g. "ab" to "a", refilters by that
                    // character, while typing a first character into an empty box leaves the list
                    // unchanged.
                    var foundItems = DuplicateItems?.Where(name => name.DisplayText.IndexOf(e.NewTextValue, StringComparison.OrdinalIgnoreCase) >= 0);
                    ListItems = foundItems?.ToObservable();
                }

            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so the search bar keeps working.
                App.DiContainer.Resolve<ILoggerService>()?.LogException(exception);
            }
        }
    }

}
