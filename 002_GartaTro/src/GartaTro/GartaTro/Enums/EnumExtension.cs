using System;
using System.Collections.Generic;
using System.Linq;

namespace GartaTro.Enums
{
    /// <summary>
    /// Extension class for enums
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// Get enum name from the enum type.
        /// example : MONTHLY : return MONTHLY
        /// </summary>
        /// <typeparam name="T">Enum class.</typeparam>
        /// <param name="enumType">Enum type</param>
        /// <returns>Return the name of the enum value.</returns>
        public static string GetEnumString<T>(this T enumType)
            where T : Enum
        {
            // Returns null when the value is not a named member, e.g. an int cast outside the
            // defined values.
            return Enum.GetName(typeof(T), enumType);
        }

        /// <summary>
        /// convert int to enum.
        /// </summary>
        /// <typeparam name="T">Enum class.</typeparam>
        /// <param name="typeId">int (id form data base)</param>
        /// <returns>Returns the enum value</returns>
        public static T ToEnum<T>(this int typeId)
            where T : Enum
        {
            // There is no range check. An id with no matching member still yields an unnamed value
            // of T.
            return (T)Enum.ToObject(typeof(T), typeId);
        }

        /// <summary>
        /// Gets the all enum values as a list.
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <returns> Returns the enum list in string</returns>
        public static List<string> GetAllValues<T>()
            where T : Enum
        {
            // Names come sorted by underlying value, and aliases sharing a value each appear.
            return Enum.GetNames(typeof(T)).ToList();
        }
    }
}
