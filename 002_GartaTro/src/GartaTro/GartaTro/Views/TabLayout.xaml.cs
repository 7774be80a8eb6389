/*
 * Lays out a row of tab buttons and tracks which one is selected. Tabs declared as XAML children
 * fill the Tabs collection. Changing that collection, or assigning a new one, rebuilds the grid
 * with one equal-width column per tab and wires each tab's click to SelectedIndex. Setting
 * SelectedIndex, from code or by a click, gives every tab UnselectedTabStyle and then gives the
 * tab at that index SelectedTabStyle.
 */
using GartaTro.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ContentProperty(nameof(Tabs))]
    public partial class TabLayout : ContentView
    {
        /// <summary>
        /// The default value creator gives each layout its own collection and subscribes to its
        /// CollectionChanged, so adding or removing a tab rebuilds the layout even though the
        /// collection instance stays the same.
        /// </summary>
        public static readonly BindableProperty TabsProperty =
        BindableProperty.Create("Tabs", typeof(ObservableCollection<Tab>), typeof(TabLayout), propertyChanged: TabsPropertyChanged, defaultValueCreator: bindable =>
        {
            var tabs = new ObservableCollection<Tab>();
            tabs.CollectionChanged += (sender, args) => TabsPropertyChanged(bindable, null, tabs);
            return tabs;
        });

        public TabLayout()
        {
            InitializeComponent();
        }

        public ObservableCollection<Tab> Tabs
        {
            get
            {
                return (ObservableCollection<Tab>)GetValue(TabsProperty);
            }

            set
            {
                SetValue(TabsProperty, value);
            }
        }

        private static void TabsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            TabLayout layout = (TabLayout)bindable;
            // The grid is rebuilt from scratch, so clearing children and columns first keeps it
            // matched to the collection; a null or empty collection leaves the grid empty.
            layout.tabsGrid.Children.Clear();
            layout.tabsGrid.ColumnDefinitions.Clear();
            ObservableCollection<Tab> observableCollection = newValue as ObservableCollection<Tab>;
            if (observableCollection.IsNullOrEmpty())
                return;

            foreach ((Tab tab, int i) in observableCollection.WithIndex())
            {
                // A star width of 1 on every column splits the width evenly; for example, three
                // tabs each get a third.
                var columnDefinition = new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                };

                layout.tabsGrid.ColumnDefinitions.Add(columnDefinition);
                layout.tabsGrid.Children.Add(tab, i, 0);

                tab.Clicked += (sender, args) =>
                {
                    Tab clickedTab = (Tab)sender;
                    // The tab's position in Tabs becomes SelectedIndex, and that property's change
                    // handler restyles the tabs; clicking the tab that is already selected sets
                    // the same value, so no change handler runs.
                    layout.SelectedIndex = layout.Tabs.ToList().FindIndex(x => x == clickedTab);
                };
            }

            // After a rebuild, every tab first gets the unselected style, and then the first tab
            // gets the selected one.
            observableCollection.ToList().ForEach(x => x.Style = layout.UnselectedTabStyle);
            observableCollection.ElementAt(0).Style = layout.SelectedTabStyle;
        }

        public Color SeparatorColor
        {
            get
            {
                return (Color)GetValue(SeparatorColorProperty);
            }

            set
            {
                SetValue(SeparatorColorProperty, value);
            }
        }

        public static readonly BindableProperty SeparatorColorProperty =
        BindableProperty.Create("SeparatorColor", typeof(Color), typeof(TabLayout), Color.White);

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create("SelectedIndex", typeof(int), typeof(TabLayout), 0, propertyChanged: SelectedIndexPropertyChanged);

        private static void SelectedIndexPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The boxed int is turned back into an index through its string form; a failed parse
            // would leave 0.
            int.TryParse(newValue.ToString(), out int newIndex);
            TabLayout currentTabs = (TabLayout)bindable;

            // render unselected
            currentTabs.Tabs.ToList().ForEach(x => x.Style = currentTabs.UnselectedTabStyle);
            // Resetting all tabs first means only the tab at newIndex keeps the selected style;
            // for example, moving from 2 to 0 returns tab 2 to the unselected style.
            currentTabs.Tabs.ElementAt(newIndex).Style = currentTabs.SelectedTabStyle;
        }

        public Style SelectedTabStyle
        {
            get
            {
                return (Style)GetValue(SelectedTabStyleProperty);
            }

            set
            {
                SetValue(SelectedTabStyleProperty, value);
            }
        }

        /// <summary>
        /// The default is read from the "selectedTabStyle" application resource when the static
        /// field is initialised, and it is null if that resource is not a Style; the change handler
        /// does nothing, so a new style shows only at the next rebuild or selection change.
        /// </summary>
        public static readonly BindableProperty SelectedTabStyleProperty =
            BindableProperty.Create("SelectedTabStyle", typeof(Style), typeof(TabLayout), Application.Current.Resources["selectedTabStyle"] as Style, propertyChanged: SelectedTabPropertyChanged);

        private static void SelectedTabPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public Style UnselectedTabStyle
        {
            get { return (Style)GetValue(UnselectedTabStyleProperty); }
            set { SetValue(UnselectedTabStyleProperty, value); }
        }

        /// <summary>
        /// The default comes from the "unselectedTabStyle" application resource in the same way,
        /// and changing this property restyles no tab until the next rebuild or selection change.
        /// </summary>
        public static readonly BindableProperty UnselectedTabStyleProperty =
      BindableProperty.Create("UnselectedTabStyle", typeof(Style), typeof(TabLayout), Application.Current.Resources["unselectedTabStyle"] as Style, propertyChanged: UnselectedTabPropertyChanged);

        static void UnselectedTabPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
    }
}
