// Stand-in for Xamarin.Forms: ResourceDictionary, styles and setters, and Internals.DynamicResource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<ResourceDictionary> merged = new List<ResourceDictionary>();

        // Raised when a value is added or replaced here or in a merged dictionary.
        internal event Action ValuesChanged;

        public ICollection<ResourceDictionary> MergedDictionaries
        {
            get { return merged; }
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
            ValuesChanged?.Invoke();
        }

        // An implicit style: keyed by its target type's full name.
        public void Add(Style style)
        {
            // The indexer silently replaces an earlier implicit style for the same type;
            // Xamarin.Forms adds it by key and throws ArgumentException on the duplicate.
            values[style.TargetType.FullName] = style;
            ValuesChanged?.Invoke();
        }

        // Merges another dictionary into this one.
        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            merged.Add(mergedResourceDictionary);
            mergedResourceDictionary.ValuesChanged += () => ValuesChanged?.Invoke();
            ValuesChanged?.Invoke();
        }

        public object this[string key]
        {
            get
            {
                object value;
                if (TryGetValue(key, out value))
                {
                    return value;
                }
                throw new KeyNotFoundException("The resource '" + key + "' is not present in the dictionary.");
            }
            set
            {
                values[key] = value;
                ValuesChanged?.Invoke();
            }
        }

        public bool TryGetValue(string key, out object value)
        {
            if (values.TryGetValue(key, out value))
            {
                return true;
            }
            for (var i = merged.Count - 1; i >= 0; i--)
            {
                if (merged[i].TryGetValue(key, out value))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ContainsKey(string key)
        {
            object value;
            return TryGetValue(key, out value);
        }

        public bool Remove(string key)
        {
            var removed = values.Remove(key);
            ValuesChanged?.Invoke();
            return removed;
        }

        public void Clear()
        {
            values.Clear();
            ValuesChanged?.Invoke();
        }

        public ICollection<string> Keys
        {
            get { return values.Keys; }
        }

        public ICollection<object> Values
        {
            get { return values.Values; }
        }

        public int Count
        {
            get { return values.Count; }
        }

        bool ICollection<KeyValuePair<string, object>>.IsReadOnly
        {
            get { return false; }
        }

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item)
        {
            return ((ICollection<KeyValuePair<string, object>>)values).Contains(item);
        }

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, object>>)values).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item)
        {
            return Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class Style
    {
        /// <summary>
        /// A null target type is accepted here, unlike Xamarin.Forms, which throws
        /// ArgumentNullException; in this stub it fails only when the style is added to a
        /// dictionary.
        /// </summary>
        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }

        /// <summary>
        /// This stub's Style has no Triggers or Behaviors collections, which the Xamarin.Forms
        /// Style has.
        /// </summary>
        public IList<Setter> Setters { get; } = new List<Setter>();

        public Style BasedOn { get; set; }

        public bool ApplyToDerivedTypes { get; set; }

        // The setters of the styles this one is based on, then its own.
        internal IEnumerable<Setter> AllSetters()
        {
            var list = new List<Setter>();
            if (BasedOn != null)
            {
                list.AddRange(BasedOn.AllSetters());
            }
            list.AddRange(Setters);
            return list;
        }
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        // Applies the value as a style value (a local value on the element wins).
        internal void Apply(BindableObject target)
        {
            if (Property == null)
            {
                return;
            }
            var element = target as Element;
            if (Value is DynamicResource dynamic && element != null)
            {
                element.SetDynamicResourceFromStyle(Property, dynamic.Key);
            }
            else if (Value is BindingBase binding)
            {
                if (!target.IsSet(Property))
                {
                    target.SetBinding(Property, binding);
                }
            }
            else
            {
                target.SetValueCore(Property, Value, BindableObject.ValueSource.Style);
            }
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public class DynamicResource
    {
        public DynamicResource(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> action)
        {
            foreach (var item in enumeration)
            {
                action(item);
            }
        }
    }
}
