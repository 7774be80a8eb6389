/*
 * List-cell model with display text and a selected flag, both settable.
 */
namespace GartaTro.Models
{
    public interface IBaseListDisplayModel
    {
        string DisplayText { get; set; }

        bool IsCellItemSelected { get; set; }
    }
}
