// Stand-in for Xamarin.Forms: layouts and templated views as property holders (no measuring or drawing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create("Padding", typeof(Thickness), typeof(Layout), default(Thickness));

        public static readonly BindableProperty IsClippedToBoundsProperty =
            BindableProperty.Create("IsClippedToBounds", typeof(bool), typeof(Layout), false);

        public static readonly BindableProperty CascadeInputTransparentProperty =
            BindableProperty.Create("CascadeInputTransparent", typeof(bool), typeof(Layout), true);

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public bool IsClippedToBounds
        {
            get { return (bool)GetValue(IsClippedToBoundsProperty); }
            set { SetValue(IsClippedToBoundsProperty, value); }
        }

        public bool CascadeInputTransparent
        {
            get { return (bool)GetValue(CascadeInputTransparentProperty); }
            set { SetValue(CascadeInputTransparentProperty, value); }
        }
    }

    // The children of a layout: adding one makes the layout its parent.
    internal class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        readonly Element owner;

        internal ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.Adopt(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            owner.Release(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            owner.Release(old);
            owner.Adopt(item);
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items)
            {
                owner.Release(item);
            }
        }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            Children = CreateChildren();
        }

        internal virtual IList<T> CreateChildren()
        {
            return new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Children.Cast<Element>().Concat(base.LogicalChildren); }
        }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create("Orientation", typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);

        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create("Spacing", typeof(double), typeof(StackLayout), 6d);

        public StackOrientation Orientation
        {
            get { return (StackOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double Spacing
        {
            get { return (double)GetValue(SpacingProperty); }
            set { SetValue(SpacingProperty, value); }
        }
    }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty =
            BindableProperty.Create("Height", typeof(GridLength), typeof(RowDefinition), GridLength.Star);

        public GridLength Height
        {
            get { return (GridLength)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty =
            BindableProperty.Create("Width", typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);

        public GridLength Width
        {
            get { return (GridLength)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }
    }

    /// <summary>
    /// In this stub this is a plain List, so adding, removing or resizing a row raises no notice.
    /// In Xamarin.Forms the definition collections notify the Grid, so that it lays out its
    /// children again.
    /// </summary>
    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
    {
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty =
            BindableProperty.Create("Row", typeof(int), typeof(Grid), 0);

        public static readonly BindableProperty ColumnProperty =
            BindableProperty.Create("Column", typeof(int), typeof(Grid), 0);

        public static readonly BindableProperty RowSpanProperty =
            BindableProperty.Create("RowSpan", typeof(int), typeof(Grid), 1);

        public static readonly BindableProperty ColumnSpanProperty =
            BindableProperty.Create("ColumnSpan", typeof(int), typeof(Grid), 1);

        public static readonly BindableProperty RowSpacingProperty =
            BindableProperty.Create("RowSpacing", typeof(double), typeof(Grid), 6d);

        public static readonly BindableProperty ColumnSpacingProperty =
            BindableProperty.Create("ColumnSpacing", typeof(double), typeof(Grid), 6d);

        /// <summary>
        /// This is a plain auto-property in this stub, not backed by a BindableProperty as in
        /// Xamarin.Forms, so it cannot be bound or styled.
        /// </summary>
        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();

        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();

        public double RowSpacing
        {
            get { return (double)GetValue(RowSpacingProperty); }
            set { SetValue(RowSpacingProperty, value); }
        }

        public double ColumnSpacing
        {
            get { return (double)GetValue(ColumnSpacingProperty); }
            set { SetValue(ColumnSpacingProperty, value); }
        }

        public new IGridList<View> Children
        {
            get { return (IGridList<View>)base.Children; }
        }

        internal override IList<View> CreateChildren()
        {
            return new GridList(this);
        }

        public static void SetColumn(BindableObject bindable, int value)
        {
            bindable.SetValue(ColumnProperty, value);
        }

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
        }

        sealed class GridList : ElementCollection<View>, IGridList<View>
        {
            public GridList(Grid owner) : base(owner)
            {
            }

            public void Add(View view, int left, int top)
            {
                SetColumn(view, left);
                view.SetValue(RowProperty, top);
                Add(view);
            }
        }
    }

    public class AbsoluteLayout : Layout<View>
    {
        public static readonly BindableProperty LayoutBoundsProperty =
            BindableProperty.Create("LayoutBounds", typeof(Rectangle), typeof(AbsoluteLayout), new Rectangle(0, 0, -1, -1));

        public static readonly BindableProperty LayoutFlagsProperty =
            BindableProperty.Create("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout), AbsoluteLayoutFlags.None);

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds)
        {
            bindable.SetValue(LayoutBoundsProperty, bounds);
        }
    }

    public class FlexLayout : Layout<View>
    {
        public static readonly BindableProperty DirectionProperty =
            BindableProperty.Create("Direction", typeof(FlexDirection), typeof(FlexLayout), FlexDirection.Row);

        public static readonly BindableProperty JustifyContentProperty =
            BindableProperty.Create("JustifyContent", typeof(FlexJustify), typeof(FlexLayout), FlexJustify.Start);

        public static readonly BindableProperty AlignItemsProperty =
            BindableProperty.Create("AlignItems", typeof(FlexAlignItems), typeof(FlexLayout), FlexAlignItems.Stretch);

        public static readonly BindableProperty AlignContentProperty =
            BindableProperty.Create("AlignContent", typeof(FlexAlignContent), typeof(FlexLayout), FlexAlignContent.Stretch);

        public static readonly BindableProperty GrowProperty =
            BindableProperty.Create("Grow", typeof(float), typeof(FlexLayout), 0f);

        public FlexDirection Direction
        {
            get { return (FlexDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        public FlexJustify JustifyContent
        {
            get { return (FlexJustify)GetValue(JustifyContentProperty); }
            set { SetValue(JustifyContentProperty, value); }
        }

        public FlexAlignItems AlignItems
        {
            get { return (FlexAlignItems)GetValue(AlignItemsProperty); }
            set { SetValue(AlignItemsProperty, value); }
        }

        public FlexAlignContent AlignContent
        {
            get { return (FlexAlignContent)GetValue(AlignContentProperty); }
            set { SetValue(AlignContentProperty, value); }
        }
    }

    // A view that may show a control template; its template root is its child.
    public class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty =
            BindableProperty.Create("ControlTemplate", typeof(ControlTemplate), typeof(TemplatedView), null,
                propertyChanged: (b, o, n) => ((TemplatedView)b).ApplyTemplate());

        Element templateRoot;

        public ControlTemplate ControlTemplate
        {
            get { return (ControlTemplate)GetValue(ControlTemplateProperty); }
            set { SetValue(ControlTemplateProperty, value); }
        }

        internal Element TemplateRoot
        {
            get { return templateRoot; }
        }

        void ApplyTemplate()
        {
            Release(templateRoot);
            templateRoot = TemplateUtilities.Instantiate(this, ControlTemplate);
            Adopt(templateRoot);
            OnTemplateApplied();
        }

        internal virtual void OnTemplateApplied()
        {
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new[] { templateRoot }.Where(c => c != null).Concat(base.LogicalChildren); }
        }
    }

    [ContentProperty("Content")]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create("Content", typeof(View), typeof(ContentView), null,
                propertyChanged: (b, o, n) => ((ContentView)b).ContentChanged((View)o, (View)n));

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        void ContentChanged(View oldContent, View newContent)
        {
            if (TemplateRoot == null)
            {
                Release(oldContent);
                Adopt(newContent);
            }
            TemplateUtilities.UpdatePresenters(this, newContent);
        }

        internal override void OnTemplateApplied()
        {
            if (TemplateRoot != null)
            {
                Release(Content);
            }
            else
            {
                Adopt(Content);
            }
            TemplateUtilities.UpdatePresenters(this, Content);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get
            {
                if (TemplateRoot == null && Content != null)
                {
                    return new Element[] { Content }.Concat(base.LogicalChildren);
                }
                return base.LogicalChildren;
            }
        }
    }

    // The place inside a control template where the templated view's content goes.
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create("Content", typeof(View), typeof(ContentPresenter), null,
                propertyChanged: (b, o, n) => ((ContentPresenter)b).ContentChanged((View)o, (View)n));

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        void ContentChanged(View oldContent, View newContent)
        {
            Release(oldContent);
            Adopt(newContent);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new Element[] { Content }.Where(c => c != null).Concat(base.LogicalChildren); }
        }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty HasShadowProperty =
            BindableProperty.Create("HasShadow", typeof(bool), typeof(Frame), true);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create("CornerRadius", typeof(float), typeof(Frame), -1f);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create("BorderColor", typeof(Color), typeof(Frame), Color.Default);

        public Frame()
        {
            Padding = new Thickness(20);
        }

        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
    }

    public class RefreshView : ContentView
    {
        public static readonly BindableProperty IsRefreshingProperty =
            BindableProperty.Create("IsRefreshing", typeof(bool), typeof(RefreshView), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((RefreshView)b).RefreshingChanged((bool)n));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(System.Windows.Input.ICommand), typeof(RefreshView), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(RefreshView), null);

        public bool IsRefreshing
        {
            get { return (bool)GetValue(IsRefreshingProperty); }
            set { SetValue(IsRefreshingProperty, value); }
        }

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        // The user pulled to refresh.
        void RefreshingChanged(bool refreshing)
        {
            if (!refreshing)
            {
                return;
            }
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
