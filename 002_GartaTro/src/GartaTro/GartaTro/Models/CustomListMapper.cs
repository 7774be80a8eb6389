/*
 * Holds the items of one custom list under its CustomListID.
 */
using System.Collections.Generic;

namespace GartaTro.Models
{
    public class CustomListMapper
    {
        public int CustomListID { get; set; }

        public List<CustomListItemModel> ItemDataList { get; set; }
    }
}
