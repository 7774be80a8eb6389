// Stand-in for Xamarin.Forms: the bindable property system (BindableProperty, BindableObject).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);

    public delegate object CoerceValueDelegate(BindableObject bindable, object value);

    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);

    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public sealed class BindableProperty
    {
        BindableProperty()
        {
        }

        public string PropertyName { get; private set; }

        public Type ReturnType { get; private set; }

        public Type DeclaringType { get; private set; }

        public object DefaultValue { get; private set; }

        public BindingMode DefaultBindingMode { get; private set; }

        internal ValidateValueDelegate ValidateValue { get; private set; }

        internal BindingPropertyChangedDelegate PropertyChanged { get; private set; }

        internal BindingPropertyChangingDelegate PropertyChanging { get; private set; }

        internal CoerceValueDelegate CoerceValue { get; private set; }

        internal CreateDefaultValueDelegate DefaultValueCreator { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType,
            object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
            ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null,
            BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null,
            CreateDefaultValueDelegate defaultValueCreator = null)
        {
            // Nothing is checked for null here, whereas Xamarin.Forms throws ArgumentNullException
            // for a null propertyName, returnType or declaringType.
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue))
            {
                // A default of another type is converted here, whereas Xamarin.Forms throws
                // ArgumentException when the default value does not match the return type.
                defaultValue = ValueConverter.ConvertValue(defaultValue, returnType);
            }

            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DeclaringType = declaringType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                ValidateValue = validateValue,
                PropertyChanged = propertyChanged,
                PropertyChanging = propertyChanging,
                CoerceValue = coerceValue,
                DefaultValueCreator = defaultValueCreator
            };
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        // Where a value came from: a style or trigger is overridden by a local value.
        internal enum ValueSource
        {
            Default,
            Style,
            Local
        }

        internal sealed class Slot
        {
            public object Value;
            public ValueSource Source;
            public BindingExpression Binding;
            public string DynamicKey;
            public bool DynamicFromStyle;
        }

        readonly Dictionary<BindableProperty, Slot> slots = new Dictionary<BindableProperty, Slot>();
        bool bindingContextInherited = true;

        public static readonly BindableProperty BindingContextProperty =
            BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject), null,
                propertyChanged: (b, o, n) => b.BindingContextPropertyChanged());

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get { return GetValue(BindingContextProperty); }
            set { SetValue(BindingContextProperty, value); }
        }

        internal bool BindingContextIsInherited
        {
            get { return bindingContextInherited; }
        }

        internal Slot GetSlot(BindableProperty property, bool create)
        {
            Slot slot;
            if (!slots.TryGetValue(property, out slot) && create)
            {
                slot = new Slot { Value = property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue };
                slots[property] = slot;
            }
            return slot;
        }

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots
        {
            get { return new List<KeyValuePair<BindableProperty, Slot>>(slots); }
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            Slot slot;
            if (slots.TryGetValue(property, out slot))
            {
                return slot.Value;
            }
            if (property.DefaultValueCreator != null)
            {
                return GetSlot(property, true).Value;
            }
            return property.DefaultValue;
        }

        internal bool IsSet(BindableProperty property)
        {
            Slot slot;
            return slots.TryGetValue(property, out slot) && slot.Source != ValueSource.Default;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            var slot = GetSlot(property, true);
            if (slot.Binding != null && slot.Binding.Mode != BindingMode.TwoWay && slot.Binding.Mode != BindingMode.OneWayToSource)
            {
                RemoveBinding(property);
            }
            if (slot.DynamicKey != null && !slot.DynamicFromStyle)
            {
                slot.DynamicKey = null;
            }
            if (property == BindingContextProperty)
            {
                bindingContextInherited = false;
            }
            SetValueCore(property, value, ValueSource.Local);
        }

        // Sets the value without touching bindings; a lower source does not override a higher one.
        internal void SetValueCore(BindableProperty property, object value, ValueSource source)
        {
            var slot = GetSlot(property, true);
            if (source < slot.Source)
            {
                return;
            }
            value = ValueConverter.ConvertValue(value, property.ReturnType);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException("Value was an invalid value for " + property.PropertyName, nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            slot.Source = source;
            var old = slot.Value;
            if (Equals(old, value) && !(property == BindingContextProperty && old != null && !old.GetType().IsValueType && !ReferenceEquals(old, value)))
            {
                return;
            }
            // Only the property's own callback runs here; Xamarin.Forms also raises the object's
            // PropertyChanging event, which this stub does not have.
            property.PropertyChanging?.Invoke(this, old, value);
            slot.Value = value;
            // As in Xamarin.Forms, a two-way binding pushes the value to its source before the property's callback runs.
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, value);
        }

        // Puts back a value and where it came from (a trigger that stops applying).
        internal void RestoreValue(BindableProperty property, object value, ValueSource source)
        {
            GetSlot(property, true).Source = source;
            SetValueCore(property, value, source);
        }

        // Drops a style value: the property goes back to its default unless something local holds it.
        internal void ClearStyleValue(BindableProperty property)
        {
            Slot slot;
            if (!slots.TryGetValue(property, out slot) || slot.Source != ValueSource.Style)
            {
                return;
            }
            if (slot.DynamicFromStyle)
            {
                slot.DynamicKey = null;
                slot.DynamicFromStyle = false;
            }
            slot.Source = ValueSource.Default;
            SetValueCore(property, property.DefaultValue, ValueSource.Default);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
            {
                throw new ArgumentNullException(nameof(targetProperty));
            }
            if (binding == null)
            {
                throw new ArgumentNullException(nameof(binding));
            }
            RemoveBinding(targetProperty);
            var slot = GetSlot(targetProperty, true);
            slot.DynamicKey = null;
            slot.Source = ValueSource.Local;
            slot.Binding = new BindingExpression(binding, this, targetProperty);
            slot.Binding.Apply();
        }

        internal void RemoveBinding(BindableProperty property)
        {
            Slot slot;
            if (slots.TryGetValue(property, out slot) && slot.Binding != null)
            {
                slot.Binding.Unapply();
                slot.Binding = null;
            }
        }

        internal BindingExpression GetBinding(BindableProperty property)
        {
            Slot slot;
            return slots.TryGetValue(property, out slot) ? slot.Binding : null;
        }

        internal static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            if (!bindable.bindingContextInherited || bindable.GetBinding(BindingContextProperty) != null)
            {
                return;
            }
            bindable.SetValueCore(BindingContextProperty, value, ValueSource.Default);
        }

        void BindingContextPropertyChanged()
        {
            foreach (var pair in Slots)
            {
                if (pair.Value.Binding != null && pair.Key != BindingContextProperty)
                {
                    pair.Value.Binding.Apply();
                }
            }
            OnBindingContextChanged();
        }

        // The parent's binding context changed: re-evaluate a binding on BindingContext itself.
        internal void ParentBindingContextChanged(object parentContext)
        {
            var binding = GetBinding(BindingContextProperty);
            if (binding != null)
            {
                binding.Apply();
            }
            else
            {
                SetInheritedBindingContext(this, parentContext);
            }
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
