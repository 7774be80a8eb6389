/*
 * Copies an object's property values, read through TypeDescriptor, into a dictionary keyed by
 * property name, optionally filtered by value type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GartaTro.Extensions
{
    public static class ObjectToDictionaryExtension
    {
        public static IDictionary<string, object> ToDictionary(this object source)
        {
            return source.ToDictionary<object>();
        }

        /// <summary>
        /// A null source returns null rather than an empty dictionary.
        /// </summary>
        public static IDictionary<string, T> ToDictionary<T>(this object source)
        {
            if (source == null)
            {
                return null;
            }

            var dictionary = new Dictionary<string, T>();
            foreach (PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(source))
            {
                var value = propertyDescriptor.GetValue(source);
                // Null values fail the is-test even when T is object, so they are skipped; with T
                // as int, properties Name "a" and Count 3 yield only Count.
                if (IsOfType<T>(value))
                {
                    dictionary.Add(propertyDescriptor.Name, (T)value);
                }
            }

            return dictionary;
        }

        private static bool IsOfType<T>(object value)
        {
            return value is T;
        }
    }
}
