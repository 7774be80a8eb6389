/*
 * Navigation contract: push and pop pages or modal pages, each awaitable with animation on by
 * default, plus page removal and direct INavigation access.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GartaTro.API
{
    public interface INavigatorService
    {
        INavigation Navigation { get; }

        Task PopToRootAsync(bool animate = true);
        Task PushPageAsync(Page page, bool animate = true);
        Task PopPageAsync(bool animate = true);
        Task PushModalPageAsync(Page page, bool animate = true);
        Task PopModalPageAsync(bool animate = true);
        void RemovePage(Page page);
    }
}
