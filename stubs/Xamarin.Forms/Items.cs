// Stand-in for Xamarin.Forms: cells, ListView and CollectionView; item views are built from their templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public abstract class Cell : Element
    {
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View view;

        public View View
        {
            get { return view; }
            set
            {
                Release(view);
                view = value;
                Adopt(view);
                OnPropertyChanged();
            }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new Element[] { view }.Where(v => v != null); }
        }
    }

    // Builds one view per item from the item template, and rebuilds them when the items change.
    internal sealed class ItemViewBuilder
    {
        readonly Element owner;
        readonly List<Element> views = new List<Element>();
        readonly List<object> items = new List<object>();
        INotifyCollectionChanged observed;

        public ItemViewBuilder(Element owner)
        {
            this.owner = owner;
        }

        public IReadOnlyList<Element> Views
        {
            get { return views; }
        }

        public IReadOnlyList<object> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Every call discards all views and items and builds them again from the whole source, and
        /// SourceChanged calls it on any collection change, whereas Xamarin.Forms updates only the
        /// rows that a change touches.
        /// </summary>
        public void Rebuild(IEnumerable source, DataTemplate template, bool grouped)
        {
            if (observed != null)
            {
                observed.CollectionChanged -= SourceChanged;
                observed = null;
            }
            foreach (var view in views)
            {
                owner.Release(view);
            }
            views.Clear();
            items.Clear();
            if (source == null)
            {
                return;
            }
            observed = source as INotifyCollectionChanged;
            if (observed != null)
            {
                observed.CollectionChanged += SourceChanged;
            }
            lastSource = source;
            lastTemplate = template;
            lastGrouped = grouped;
            var all = new List<object>();
            foreach (var item in source.Cast<object>().ToList())
            {
                // With grouping on, each group is flattened into its items and no view is built
                // for the group's own header, unlike Xamarin.Forms, which shows group headers; a
                // string counts as one item even though it is enumerable.
                if (grouped && item is IEnumerable group && !(item is string))
                {
                    all.AddRange(group.Cast<object>());
                }
                else
                {
                    all.Add(item);
                }
            }
            foreach (var item in all)
            {
                items.Add(item);
                views.Add(CreateView(item, template));
            }
        }

        IEnumerable lastSource;
        DataTemplate lastTemplate;
        bool lastGrouped;

        // Android changes its views on the UI thread only: items changed on another thread are shown from there.
        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => SourceChanged(sender, e));
            }
            else if (sender == observed)
            {
                Rebuild(lastSource, lastTemplate, lastGrouped);
            }
        }

        Element CreateView(object item, DataTemplate template)
        {
            Element view;
            var chosen = template?.ResolveFor(item, owner);
            if (chosen != null)
            {
                view = (Element)chosen.CreateContent();
            }
            else
            {
                // Without a template a Label showing the item's ToString stands in for it, where
                // Xamarin.Forms' ListView would build a TextCell instead.
                view = new Label { Text = item?.ToString() };
            }
            view.BindingContext = item;
            owner.Adopt(view);
            return view;
        }
    }

    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView), null,
                propertyChanged: (b, o, n) => ((ListView)b).RebuildItems());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListView), null,
                propertyChanged: (b, o, n) => ((ListView)b).RebuildItems());

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
                propertyChanged: (b, o, n) => ((ListView)b).SelectedItemChanged(n));

        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create("SelectionMode", typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);

        /// <summary>
        /// Like SeparatorVisibility, GroupDisplayBinding and GroupShortNameBinding, this is only
        /// stored; nothing in this stub reads it to size or draw rows.
        /// </summary>
        public static readonly BindableProperty HasUnevenRowsProperty =
            BindableProperty.Create("HasUnevenRows", typeof(bool), typeof(ListView), false);

        public static readonly BindableProperty SeparatorVisibilityProperty =
            BindableProperty.Create("SeparatorVisibility", typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);

        public static readonly BindableProperty IsGroupingEnabledProperty =
            BindableProperty.Create("IsGroupingEnabled", typeof(bool), typeof(ListView), false,
                propertyChanged: (b, o, n) => ((ListView)b).RebuildItems());

        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create("Header", typeof(object), typeof(ListView), null,
                propertyChanged: (b, o, n) => ((ListView)b).ChromeChanged(o, n));

        public static readonly BindableProperty FooterProperty =
            BindableProperty.Create("Footer", typeof(object), typeof(ListView), null,
                propertyChanged: (b, o, n) => ((ListView)b).ChromeChanged(o, n));

        readonly ItemViewBuilder builder;

        public ListView() : this(ListViewCachingStrategy.RetainElement)
        {
        }

        /// <summary>
        /// The caching strategy is only stored: every item's view is built at once whatever the
        /// strategy, unlike Xamarin.Forms, which reuses cells under RecycleElement.
        /// </summary>
        public ListView(ListViewCachingStrategy cachingStrategy)
        {
            CachingStrategy = cachingStrategy;
            builder = new ItemViewBuilder(this);
        }

        public ListViewCachingStrategy CachingStrategy { get; set; }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public ListViewSelectionMode SelectionMode
        {
            get { return (ListViewSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public bool HasUnevenRows
        {
            get { return (bool)GetValue(HasUnevenRowsProperty); }
            set { SetValue(HasUnevenRowsProperty, value); }
        }

        public SeparatorVisibility SeparatorVisibility
        {
            get { return (SeparatorVisibility)GetValue(SeparatorVisibilityProperty); }
            set { SetValue(SeparatorVisibilityProperty, value); }
        }

        public bool IsGroupingEnabled
        {
            get { return (bool)GetValue(IsGroupingEnabledProperty); }
            set { SetValue(IsGroupingEnabledProperty, value); }
        }

        public BindingBase GroupDisplayBinding { get; set; }

        public BindingBase GroupShortNameBinding { get; set; }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        // The cells built from ItemTemplate, one per item, in order.
        public IReadOnlyList<Element> ItemViews
        {
            get { return builder.Views; }
        }

        public IReadOnlyList<object> Items
        {
            get { return builder.Items; }
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        // The user tapped an item: it becomes the selected item (unless selection is off), then ItemTapped runs.
        public void SendItemTapped(object item)
        {
            var index = builder.Items.ToList().IndexOf(item);
            if (SelectionMode != ListViewSelectionMode.None)
            {
                SelectedItem = item;
            }
            // Group is always null here, even with grouping on, while Xamarin.Forms passes the
            // group the tapped item belongs to; the index is -1 when the item is not in the list.
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
        }

        void SelectedItemChanged(object item)
        {
            ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item, builder.Items.ToList().IndexOf(item)));
        }

        void RebuildItems()
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(RebuildItems);
                return;
            }
            builder.Rebuild(ItemsSource, ItemTemplate, IsGroupingEnabled);
        }

        void ChromeChanged(object oldValue, object newValue)
        {
            Release(oldValue as Element);
            Adopt(newValue as Element);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get
            {
                return new[] { Header as Element }.Concat(builder.Views).Concat(new[] { Footer as Element })
                    .Where(e => e != null).Concat(base.LogicalChildren);
            }
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex)
        {
            Group = group;
            Item = item;
            ItemIndex = itemIndex;
        }

        public object Group { get; }

        public object Item { get; }

        public int ItemIndex { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex)
        {
            SelectedItem = selectedItem;
            SelectedItemIndex = selectedItemIndex;
        }

        public object SelectedItem { get; }

        public int SelectedItemIndex { get; }
    }

    public abstract class ItemsLayout : BindableObject
    {
        protected ItemsLayout(ItemsLayoutOrientation orientation)
        {
            Orientation = orientation;
        }

        public ItemsLayoutOrientation Orientation { get; set; }
    }

    public class LinearItemsLayout : ItemsLayout
    {
        public LinearItemsLayout() : base(ItemsLayoutOrientation.Vertical)
        {
        }

        public LinearItemsLayout(ItemsLayoutOrientation orientation) : base(orientation)
        {
        }

        public double ItemSpacing { get; set; }
    }

    public class GridItemsLayout : ItemsLayout
    {
        public GridItemsLayout() : base(ItemsLayoutOrientation.Vertical)
        {
        }

        public GridItemsLayout(ItemsLayoutOrientation orientation) : base(orientation)
        {
        }

        public int Span { get; set; } = 1;

        public double HorizontalItemSpacing { get; set; }

        public double VerticalItemSpacing { get; set; }
    }

    public class CollectionView : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(CollectionView), null,
                propertyChanged: (b, o, n) => ((CollectionView)b).RebuildItems());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(CollectionView), null,
                propertyChanged: (b, o, n) => ((CollectionView)b).RebuildItems());

        public static readonly BindableProperty EmptyViewProperty =
            BindableProperty.Create("EmptyView", typeof(object), typeof(CollectionView), null,
                propertyChanged: (b, o, n) => ((CollectionView)b).EmptyViewChanged(o, n));

        public static readonly BindableProperty ItemsLayoutProperty =
            BindableProperty.Create("ItemsLayout", typeof(ItemsLayout), typeof(CollectionView), null,
                defaultValueCreator: b => new LinearItemsLayout(ItemsLayoutOrientation.Vertical));

        public static readonly BindableProperty ItemSizingStrategyProperty =
            BindableProperty.Create("ItemSizingStrategy", typeof(ItemSizingStrategy), typeof(CollectionView), ItemSizingStrategy.MeasureAllItems);

        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create("SelectionMode", typeof(SelectionMode), typeof(CollectionView), SelectionMode.None);

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create("SelectedItem", typeof(object), typeof(CollectionView), null, BindingMode.TwoWay);

        readonly ItemViewBuilder builder;

        public CollectionView()
        {
            builder = new ItemViewBuilder(this);
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public object EmptyView
        {
            get { return GetValue(EmptyViewProperty); }
            set { SetValue(EmptyViewProperty, value); }
        }

        public ItemsLayout ItemsLayout
        {
            get { return (ItemsLayout)GetValue(ItemsLayoutProperty); }
            set { SetValue(ItemsLayoutProperty, value); }
        }

        public ItemSizingStrategy ItemSizingStrategy
        {
            get { return (ItemSizingStrategy)GetValue(ItemSizingStrategyProperty); }
            set { SetValue(ItemSizingStrategyProperty, value); }
        }

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        // The views built from ItemTemplate, one per item, in order.
        public IReadOnlyList<Element> ItemViews
        {
            get { return builder.Views; }
        }

        public IReadOnlyList<object> Items
        {
            get { return builder.Items; }
        }

        // The user tapped an item: the tap reaches the outermost tap gesture in its view, and the item
        // becomes the selected item when selection is on.
        public void SendItemTapped(object item)
        {
            var index = builder.Items.ToList().IndexOf(item);
            if (index >= 0)
            {
                TapOutermostGesture(builder.Views[index]);
            }
            // In Multiple mode the tap still sets SelectedItem; this stub has no SelectedItems
            // list, which Xamarin.Forms updates instead in that mode.
            if (SelectionMode != SelectionMode.None)
            {
                SelectedItem = item;
            }
        }

        static bool TapOutermostGesture(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return false;
            }
            if (element is View view)
            {
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                foreach (var tap in taps)
                {
                    tap.SendTapped(view);
                }
                if (taps.Count > 0)
                {
                    return true;
                }
            }
            foreach (var child in element.LogicalChildren.ToList())
            {
                if (TapOutermostGesture(child))
                {
                    return true;
                }
            }
            return false;
        }

        void RebuildItems()
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(RebuildItems);
                return;
            }
            // Grouping is always off: this stub's CollectionView has no IsGrouped, which the
            // Xamarin.Forms one has, so nested lists stay single items.
            builder.Rebuild(ItemsSource, ItemTemplate, false);
        }

        // The empty view is not a logical child while there are items, but keeps the context.
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (builder.Views.Count > 0 && EmptyView is Element empty)
            {
                empty.ParentBindingContextChanged(BindingContext);
            }
        }

        void EmptyViewChanged(object oldValue, object newValue)
        {
            Release(oldValue as Element);
            Adopt(newValue as Element);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get
            {
                // Only an Element empty view ever becomes a logical child; a string EmptyView,
                // which Xamarin.Forms shows as text, gets no view in this stub.
                if (builder.Views.Count == 0 && EmptyView is Element empty)
                {
                    return new[] { empty }.Concat(base.LogicalChildren);
                }
                return builder.Views.Concat(base.LogicalChildren);
            }
        }
    }
}
