// Stand-in for Xamarin.Forms: the element tree (Element, NavigableElement, VisualElement, View).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class Element : BindableObject
    {
        Element parent;
        ResourceDictionary resources;

        internal event Action ParentChangedInternal;

        // The templated view whose control template made this element (the template's root).
        internal Element TemplatedParent { get; set; }

        public Element Parent
        {
            get { return parent; }
            set
            {
                if (parent == value)
                {
                    return;
                }
                parent = value;
                OnParentSet();
                OnPropertyChanged();
            }
        }

        protected virtual void OnParentSet()
        {
            if (parent != null)
            {
                ParentBindingContextChanged(parent.BindingContext);
            }
            OnResourcesChanged();
            ParentChangedInternal?.Invoke();
        }

        // The children of this element in the logical tree (content, children, item views, pages).
        public virtual IEnumerable<Element> LogicalChildren
        {
            get { return Enumerable.Empty<Element>(); }
        }

        // This element and everything below it.
        public IEnumerable<Element> Descendants()
        {
            foreach (var child in LogicalChildren.ToList())
            {
                if (child == null)
                {
                    continue;
                }
                yield return child;
                foreach (var below in child.Descendants())
                {
                    yield return below;
                }
            }
        }

        internal ResourceDictionary ResourcesCore
        {
            get
            {
                if (resources == null)
                {
                    ResourcesCore = new ResourceDictionary();
                }
                return resources;
            }
            set
            {
                if (resources != null)
                {
                    resources.ValuesChanged -= OnResourcesChanged;
                }
                resources = value;
                if (resources != null)
                {
                    resources.ValuesChanged += OnResourcesChanged;
                }
                OnResourcesChanged();
            }
        }

        internal bool HasResources
        {
            get { return resources != null; }
        }

        // Looks a key up in this element's resources, then its parents', then the application's.
        internal bool TryGetResource(string key, out object value)
        {
            for (var element = this; element != null; element = element.Parent)
            {
                if (element.resources != null && element.resources.TryGetValue(key, out value))
                {
                    return true;
                }
                if (element is Application)
                {
                    value = null;
                    return false;
                }
            }
            var app = Application.Current;
            if (app != null && app.resources != null && app.resources.TryGetValue(key, out value))
            {
                return true;
            }
            value = null;
            return false;
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            RemoveBinding(property);
            var slot = GetSlot(property, true);
            slot.DynamicKey = key;
            slot.DynamicFromStyle = false;
            slot.Source = ValueSource.Local;
            object value;
            if (TryGetResource(key, out value))
            {
                SetValueCore(property, value, ValueSource.Local);
            }
        }

        internal void SetDynamicResourceFromStyle(BindableProperty property, string key)
        {
            var slot = GetSlot(property, true);
            if (slot.Source == ValueSource.Local)
            {
                return;
            }
            slot.DynamicKey = key;
            slot.DynamicFromStyle = true;
            object value;
            if (TryGetResource(key, out value))
            {
                SetValueCore(property, value, ValueSource.Style);
            }
            else
            {
                slot.Source = ValueSource.Style;
            }
        }

        // Resources above or here changed: refresh dynamic resources and implicit styles down the tree.
        void OnResourcesChanged()
        {
            RefreshResources();
            foreach (var element in Descendants().ToList())
            {
                element.RefreshResources();
            }
        }

        internal virtual void RefreshResources()
        {
            foreach (var pair in Slots)
            {
                var key = pair.Value.DynamicKey;
                object value;
                if (key != null && TryGetResource(key, out value))
                {
                    SetValueCore(pair.Key, value, pair.Value.DynamicFromStyle ? ValueSource.Style : ValueSource.Local);
                }
            }
        }

        // Tells the children that this element's binding context changed.
        protected override void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var child in LogicalChildren.ToList())
            {
                child?.ParentBindingContextChanged(context);
            }
            base.OnBindingContextChanged();
        }

        // Makes an element a logical child of this one.
        internal void Adopt(Element child)
        {
            if (child != null)
            {
                child.Parent = this;
            }
        }

        internal void Release(Element child)
        {
            if (child != null && child.Parent == this)
            {
                child.Parent = null;
            }
        }

        internal INameScope NameScopeCore { get; set; }

        public object FindByName(string name)
        {
            for (var element = this; element != null; element = element.Parent)
            {
                var scope = NameScope.GetNameScope(element);
                if (scope != null)
                {
                    return scope.FindByName(name);
                }
            }
            return null;
        }
    }

    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty =
            BindableProperty.Create("Style", typeof(Style), typeof(NavigableElement), null,
                propertyChanged: (b, o, n) => ((NavigableElement)b).ApplyStyles());

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        /// <summary>
        /// Setting StyleClass only stores the list here and applies no class styles, unlike
        /// Xamarin.Forms, where setting it applies the matching class styles.
        /// </summary>
        public IList<string> StyleClass { get; set; }

        public INavigation Navigation
        {
            // A new proxy is made on every read, so two reads give two different objects, whereas
            // Xamarin.Forms keeps one navigation proxy per element.
            get { return new NavigationProxy(this); }
        }

        readonly List<BindableProperty> styledProperties = new List<BindableProperty>();
        Style implicitStyle;

        internal override void RefreshResources()
        {
            base.RefreshResources();
            var found = FindImplicitStyle();
            if (found != implicitStyle)
            {
                implicitStyle = found;
                ApplyStyles();
            }
        }

        Style FindImplicitStyle()
        {
            for (var type = GetType(); type != null && type != typeof(BindableObject); type = type.BaseType)
            {
                object value;
                if (TryGetResource(type.FullName, out value) && value is Style style
                    && (type == GetType() || style.ApplyToDerivedTypes))
                {
                    return style;
                }
            }
            return null;
        }

        // Applies the implicit style, then the explicit one over it.
        void ApplyStyles()
        {
            var setters = new List<Setter>();
            if (implicitStyle != null)
            {
                setters.AddRange(implicitStyle.AllSetters());
            }
            if (Style != null)
            {
                setters.AddRange(Style.AllSetters());
            }
            var applied = new HashSet<BindableProperty>(setters.Where(s => s.Property != null).Select(s => s.Property));
            foreach (var property in styledProperties.Where(p => !applied.Contains(p)).ToList())
            {
                ClearStyleValue(property);
            }
            styledProperties.Clear();
            styledProperties.AddRange(applied);
            foreach (var setter in setters)
            {
                setter.Apply(this);
            }
        }
    }

    public interface IVisual
    {
    }

    public static class VisualMarker
    {
        public static IVisual Default { get; } = new DefaultVisual();

        sealed class DefaultVisual : IVisual
        {
        }
    }

    public partial class VisualElement : NavigableElement
    {
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);

        public static readonly BindableProperty IsEnabledProperty =
            BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true);

        public static readonly BindableProperty InputTransparentProperty =
            BindableProperty.Create("InputTransparent", typeof(bool), typeof(VisualElement), false);

        /// <summary>
        /// Opacity takes any value here, unlike Xamarin.Forms, which coerces it into the range 0 to
        /// 1.
        /// </summary>
        public static readonly BindableProperty OpacityProperty =
            BindableProperty.Create("Opacity", typeof(double), typeof(VisualElement), 1d);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Default);

        public static readonly BindableProperty HeightRequestProperty =
            BindableProperty.Create("HeightRequest", typeof(double), typeof(VisualElement), -1d,
                propertyChanged: (b, o, n) => ((VisualElement)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public static readonly BindableProperty WidthRequestProperty =
            BindableProperty.Create("WidthRequest", typeof(double), typeof(VisualElement), -1d,
                propertyChanged: (b, o, n) => ((VisualElement)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public static readonly BindableProperty MinimumHeightRequestProperty =
            BindableProperty.Create("MinimumHeightRequest", typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty MinimumWidthRequestProperty =
            BindableProperty.Create("MinimumWidthRequest", typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty ScaleProperty =
            BindableProperty.Create("Scale", typeof(double), typeof(VisualElement), 1d);

        public static readonly BindableProperty RotationProperty =
            BindableProperty.Create("Rotation", typeof(double), typeof(VisualElement), 0d);

        public static readonly BindableProperty TranslationXProperty =
            BindableProperty.Create("TranslationX", typeof(double), typeof(VisualElement), 0d);

        public static readonly BindableProperty TranslationYProperty =
            BindableProperty.Create("TranslationY", typeof(double), typeof(VisualElement), 0d);

        public static readonly BindableProperty VisualProperty =
            BindableProperty.Create("Visual", typeof(IVisual), typeof(VisualElement), VisualMarker.Default);

        public VisualElement()
        {
            var triggers = new AttachedCollection<TriggerBase>(t => t.AttachTo(this), t => t.DetachFrom(this));
            Triggers = triggers;
            var behaviors = new AttachedCollection<Behavior>(b => b.AttachTo(this), b => b.DetachFrom(this));
            Behaviors = behaviors;
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public bool InputTransparent
        {
            get { return (bool)GetValue(InputTransparentProperty); }
            set { SetValue(InputTransparentProperty, value); }
        }

        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public double HeightRequest
        {
            get { return (double)GetValue(HeightRequestProperty); }
            set { SetValue(HeightRequestProperty, value); }
        }

        public double WidthRequest
        {
            get { return (double)GetValue(WidthRequestProperty); }
            set { SetValue(WidthRequestProperty, value); }
        }

        public double MinimumHeightRequest
        {
            get { return (double)GetValue(MinimumHeightRequestProperty); }
            set { SetValue(MinimumHeightRequestProperty, value); }
        }

        public double MinimumWidthRequest
        {
            get { return (double)GetValue(MinimumWidthRequestProperty); }
            set { SetValue(MinimumWidthRequestProperty, value); }
        }

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public double Rotation
        {
            get { return (double)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }

        public double TranslationX
        {
            get { return (double)GetValue(TranslationXProperty); }
            set { SetValue(TranslationXProperty, value); }
        }

        public double TranslationY
        {
            get { return (double)GetValue(TranslationYProperty); }
            set { SetValue(TranslationYProperty, value); }
        }

        public IVisual Visual
        {
            get { return (IVisual)GetValue(VisualProperty); }
            set { SetValue(VisualProperty, value); }
        }

        // No layout pass runs here: sizes are what was requested.
        public double Width
        {
            get { return WidthRequest; }
        }

        public double Height
        {
            get { return HeightRequest; }
        }

        public ResourceDictionary Resources
        {
            get { return ResourcesCore; }
            set { ResourcesCore = value; }
        }

        public IList<TriggerBase> Triggers { get; }

        public IList<Behavior> Behaviors { get; }

        // Width and Height are the requested sizes here, so the size changes when a request does.
        public event EventHandler SizeChanged;

        // A focused picker has its choices open (as on Android, also when it is hidden).
        public bool IsFocused { get; private set; }

        public bool Focus()
        {
            // Focus always succeeds here and only sets the flag, raising no Focused event, whereas
            // Xamarin.Forms asks the platform to focus the element and returns whether it did.
            IsFocused = true;
            return true;
        }

        public void Unfocus()
        {
            // Unfocus only clears the flag here and raises no Unfocused event, as Xamarin.Forms
            // does when focus is lost.
            IsFocused = false;
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty =
            BindableProperty.Create("HorizontalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public static readonly BindableProperty VerticalOptionsProperty =
            BindableProperty.Create("VerticalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public static readonly BindableProperty MarginProperty =
            BindableProperty.Create("Margin", typeof(Thickness), typeof(View), default(Thickness));

        public View()
        {
            var gestures = new ObservableCollection<IGestureRecognizer>();
            gestures.CollectionChanged += (s, e) =>
            {
                // Only added recognizers are handled here, so a removed recognizer keeps this view
                // as its Parent, whereas Xamarin.Forms sets the Parent of a removed recognizer
                // back to null.
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems.OfType<Element>())
                    {
                        Adopt(item);
                    }
                }
            };
            GestureRecognizers = gestures;
        }

        public LayoutOptions HorizontalOptions
        {
            get { return (LayoutOptions)GetValue(HorizontalOptionsProperty); }
            set { SetValue(HorizontalOptionsProperty, value); }
        }

        public LayoutOptions VerticalOptions
        {
            get { return (LayoutOptions)GetValue(VerticalOptionsProperty); }
            set { SetValue(VerticalOptionsProperty, value); }
        }

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        public IList<IGestureRecognizer> GestureRecognizers { get; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return GestureRecognizers.OfType<Element>(); }
        }
    }

    // A collection whose items are attached to (and detached from) an owner as they come and go.
    internal sealed class AttachedCollection<T> : ObservableCollection<T>
    {
        readonly Action<T> attach;
        readonly Action<T> detach;

        public AttachedCollection(Action<T> attach, Action<T> detach)
        {
            this.attach = attach;
            this.detach = detach;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            attach(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            detach(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            detach(old);
            attach(item);
        }

        protected override void ClearItems()
        {
            var items = new List<T>(this);
            base.ClearItems();
            foreach (var item in items)
            {
                detach(item);
            }
        }
    }
}
