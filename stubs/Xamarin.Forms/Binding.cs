// Stand-in for Xamarin.Forms: bindings (Binding, TemplateBinding) and the expression that keeps them up to date.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }

        public string StringFormat { get; set; }

        internal abstract string BindingPath { get; }

        internal abstract IValueConverter BindingConverter { get; }

        internal abstract object BindingConverterParameter { get; }

        // The object the path starts from for the given target.
        internal abstract object FindSource(BindableObject target, BindableProperty property, out bool found);
    }

    public sealed class Binding : BindingBase
    {
        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null,
            object converterParameter = null, string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }

        public object Source { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        internal override string BindingPath
        {
            get { return Path; }
        }

        internal override IValueConverter BindingConverter
        {
            get { return Converter; }
        }

        internal override object BindingConverterParameter
        {
            get { return ConverterParameter; }
        }

        internal override object FindSource(BindableObject target, BindableProperty property, out bool found)
        {
            if (Source != null)
            {
                found = true;
                return Source;
            }
            if (property == BindableObject.BindingContextProperty)
            {
                var parent = (target as Element)?.Parent;
                found = parent != null;
                return parent?.BindingContext;
            }
            found = true;
            return target.BindingContext;
        }
    }

    public class TemplateBinding : BindingBase
    {
        public TemplateBinding()
        {
        }

        public TemplateBinding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null,
            object converterParameter = null, string stringFormat = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
        }

        public string Path { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        internal override string BindingPath
        {
            get { return Path; }
        }

        internal override IValueConverter BindingConverter
        {
            get { return Converter; }
        }

        internal override object BindingConverterParameter
        {
            get { return ConverterParameter; }
        }

        // The source is the templated view that the control template was applied to.
        internal override object FindSource(BindableObject target, BindableProperty property, out bool found)
        {
            var element = target as Element;
            while (element != null)
            {
                if (element.TemplatedParent != null)
                {
                    found = true;
                    return element.TemplatedParent;
                }
                element = element.Parent;
            }
            found = false;
            return null;
        }
    }

    // A binding applied to one property of one target: follows the path and pushes values each way.
    internal sealed class BindingExpression
    {
        readonly BindingBase binding;
        readonly BindableObject target;
        readonly BindableProperty property;
        readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> subscriptions =
            new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        readonly List<Element> ancestors = new List<Element>();
        bool applying;
        bool targetSubscribed;
        object lastObject;
        PropertyInfo lastProperty;
        bool resolved;

        public BindingExpression(BindingBase binding, BindableObject target, BindableProperty property)
        {
            this.binding = binding;
            this.target = target;
            this.property = property;
        }

        public BindingMode Mode
        {
            get { return binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode; }
        }

        string[] Parts
        {
            get
            {
                var path = (binding.BindingPath ?? "").Trim();
                if (path == "" || path == ".")
                {
                    return new string[0];
                }
                // Paths are split only at dots, and FindProperty skips indexed properties, so an
                // indexer part such as "Items[0]" never resolves in this stub. Xamarin.Forms
                // accepts indexer parts in binding paths.
                return path.Split('.');
            }
        }

        public void Apply()
        {
            Unsubscribe();
            bool found;
            var source = binding.FindSource(target, property, out found);
            if (!found && (binding is TemplateBinding || property == BindableObject.BindingContextProperty))
            {
                WatchAncestors();
            }
            var parts = Parts;
            object current = source;
            resolved = found && source != null || parts.Length == 0 && found;
            lastObject = null;
            lastProperty = null;
            for (var i = 0; i < parts.Length && resolved; i++)
            {
                if (current == null)
                {
                    resolved = false;
                    break;
                }
                Subscribe(current, parts[i]);
                var info = FindProperty(current.GetType(), parts[i]);
                if (info == null)
                {
                    resolved = false;
                    break;
                }
                if (i == parts.Length - 1)
                {
                    lastObject = current;
                    lastProperty = info;
                }
                else
                {
                    current = info.GetValue(current);
                }
            }
            var mode = Mode;
            if (mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource)
            {
                if (!targetSubscribed)
                {
                    target.PropertyChanged += TargetPropertyChanged;
                    targetSubscribed = true;
                }
            }
            if (mode == BindingMode.OneWayToSource)
            {
                PushToSource();
                return;
            }
            object value;
            if (!resolved)
            {
                value = property.DefaultValue;
            }
            else
            {
                value = lastProperty != null ? lastProperty.GetValue(lastObject) : current;
                value = ConvertToTarget(value);
            }
            applying = true;
            try
            {
                target.SetValueCore(property, value, BindableObject.ValueSource.Local);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                // As in Xamarin.Forms, a value that does not fit the property is not set.
                Debug.WriteLine("Binding: " + e.Message);
            }
            finally
            {
                applying = false;
            }
        }

        object ConvertToTarget(object value)
        {
            var converter = binding.BindingConverter;
            if (converter != null)
            {
                value = converter.Convert(value, property.ReturnType, binding.BindingConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (binding.StringFormat != null && (property.ReturnType == typeof(string) || property.ReturnType == typeof(object)))
            {
                value = string.Format(binding.StringFormat, value);
            }
            return value;
        }

        void PushToSource()
        {
            if (!resolved || lastProperty == null || !lastProperty.CanWrite)
            {
                return;
            }
            var value = target.GetValue(property);
            var converter = binding.BindingConverter;
            if (converter != null)
            {
                value = converter.ConvertBack(value, lastProperty.PropertyType, binding.BindingConverterParameter, CultureInfo.CurrentUICulture);
            }
            try
            {
                value = ValueConverter.ConvertValue(value, lastProperty.PropertyType);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                Debug.WriteLine("Binding: " + e.Message);
                return;
            }
            if (Equals(lastProperty.GetValue(lastObject), value))
            {
                return;
            }
            applying = true;
            try
            {
                lastProperty.SetValue(lastObject, value);
            }
            finally
            {
                applying = false;
            }
        }

        void TargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!applying && e.PropertyName == property.PropertyName)
            {
                PushToSource();
            }
        }

        void Subscribe(object source, string name)
        {
            var notify = source as INotifyPropertyChanged;
            if (notify == null)
            {
                return;
            }
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (!applying && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name))
                {
                    Apply();
                }
            };
            notify.PropertyChanged += handler;
            subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(notify, handler));
        }

        // A template binding or a BindingContext binding found no source yet: wait for the parents to arrive.
        void WatchAncestors()
        {
            var element = target as Element;
            while (element != null)
            {
                ancestors.Add(element);
                element.ParentChangedInternal += AncestorParentChanged;
                element = element.Parent;
            }
        }

        void AncestorParentChanged()
        {
            Apply();
        }

        void Unsubscribe()
        {
            foreach (var pair in subscriptions)
            {
                pair.Key.PropertyChanged -= pair.Value;
            }
            subscriptions.Clear();
            foreach (var element in ancestors)
            {
                element.ParentChangedInternal -= AncestorParentChanged;
            }
            ancestors.Clear();
        }

        public void Unapply()
        {
            Unsubscribe();
            if (targetSubscribed)
            {
                target.PropertyChanged -= TargetPropertyChanged;
                targetSubscribed = false;
            }
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            name = name.Trim();
            for (var t = type; t != null; t = t.BaseType)
            {
                var info = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null && info.GetIndexParameters().Length == 0)
                {
                    return info;
                }
            }
            foreach (var iface in type.GetInterfaces())
            {
                var info = iface.GetProperty(name);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
