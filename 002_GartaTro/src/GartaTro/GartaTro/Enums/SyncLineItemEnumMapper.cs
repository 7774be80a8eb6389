using GartaTro.Locale;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GartaTro.Enums
{
    /// <summary>
    /// Sync Line items and its display (dictionary lookup).
    /// </summary>
    public static class SyncLineItemEnumMapper
    {
        /// <summary>
        /// Returns the customized key for cache value.
        /// </summary>
        private static readonly Dictionary<Resource, string> mapper = new Dictionary<Resource, string>()
        {
            { Resource.Modules, Strings.SyncLineItem_Modules },
            { Resource.Suppliers, Strings.SyncLineItem_Suppliers },
            { Resource.Products, Strings.SyncLineItem_Products },
            { Resource.DeliveryTypes, Strings.SyncLineItem_DeliveryType },
            { Resource.Staffs, Strings.SyncLineItem_Staff },
            { Resource.CustomList, Strings.SyncLineItem_CustomList },
            { Resource.Preferences, Strings.SyncLineItem_Preferences },
            { Resource.Traceability, Strings.Global_Traceability },
            { Resource.Notifications, Strings.FlyoutMenu_Notifications },
            { Resource.Reasons, Strings.SyncLineItem_NotificationReasons },
            { Resource.CorrectiveActions, Strings.SyncLineItem_NotificationCorrectiveActions },
            { Resource.Locations, Strings.SyncLineItem_Locations },
            { Resource.SiteDetail, Strings.SyncLineItem_Site },
            { Resource.ClientDetails, Strings.SyncLineItem_ClientDetails }
        };

        /// <summary>
        /// Get the custom enum description
        /// </summary>
        /// <param name="item">resounce enum</param>
        /// <returns>Return description from resource.</returns>
        public static string GetString(this Resource item)
        {
            // Throws KeyNotFoundException for any Resource that has no entry in the table. The
            // texts are read once, when the class is first used, so a later change of UI culture
            // does not update them.
            return mapper[item];
        }

        /// <summary>
        /// Get the enum from custom cache key string.
        /// </summary>
        /// <param name="itemValue"> string item.</param>
        /// <returns>returns the enum type Resource</returns>
        public static Resource GetEnum(this string itemValue)
        {
            // When nothing matches, including a null argument, this returns default(Resource), the
            // enum's zero value. That result looks the same as a real member with that value. The
            // comparison is ordinal and case-sensitive.
            return mapper.FirstOrDefault(x => x.Value.Equals(itemValue)).Key;
        }
    }
}
