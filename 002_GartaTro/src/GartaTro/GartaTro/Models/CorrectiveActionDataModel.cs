/*
 * Pairs a chosen custom list item with a free-text description.
 */
namespace GartaTro.Models
{
    public class CorrectiveActionDataModel
    {
        public CustomListItemModel CustomListData { get; set; }

        public string Description { get; set; }
    }
}
