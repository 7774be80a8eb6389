using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GartaTro.Extensions
{
    /// <summary>
    /// This class contains enum extensions methods.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Convert enum to dictionary.
        /// </summary>
        /// <typeparam name="T">The generic enum class.</typeparam>
        /// <returns>Returns the enum to dict.</returns>
        /// <exception cref="ArgumentException">Type must be enum.</exception>
        public static Dictionary<int, string> EnumToDictionary<T>()
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Type must be an enum");
            }

            // (int)(object)t unboxes, so it throws unless the enum is int-backed. Aliases sharing
            // a value throw on the duplicate key.
            return Enum.GetValues(typeof(T)).
                   Cast<T>().
                   ToDictionary(t => (int)(object)t, t => t.ToString());
        }

        /// <summary>
        /// Get the enum type ini list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>Return the enum data in list.</returns>
        public static List<T> GetEnumList<T>()
        {
            var type = typeof(T);
            // T has no Enum constraint, so non-enum types are rejected here at runtime.
            if (type.BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            var array = Enum.GetValues(type);
            var enumList = new List<T>(array.Length);

            // Iterating as int requires an int-backed enum. Each value round-trips through its
            // numeric string to get T.
            foreach (int val in array)
            {
                enumList.Add((T)Enum.Parse(type, val.ToString()));
            }

            return enumList;
        }

        /// <summary>
        /// Get the enum type in dictinary
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>Returns the enum dictionary.</returns>
        public static IDictionary<int, string> GetEnumDictionary<T>() where T : IConvertible
        {
            // ToInt32 works for any numeric underlying type. A non-enum T makes GetValues throw,
            // and duplicate values throw on the repeated key.
            return Enum.GetValues(typeof(T)).
                Cast<T>().
                ToDictionary(t => t.ToInt32(CultureInfo.InvariantCulture), t => t.ToString());
        }
    }
}
