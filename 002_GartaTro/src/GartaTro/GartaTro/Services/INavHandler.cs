/*
 * Steps through pages: next, previous, back to the loop start, finish and save. UpdateHasNext is a
 * settable callback that takes two booleans.
 */
using System;
using System.Threading.Tasks;

namespace GartaTro.Services
{
    public interface INavHandler
    {
        Task GoToNextPage(bool endTrace = false);

        Task GoToLoopStartPage();

        void GoToPreviousPage();

        Action<bool, bool> UpdateHasNext { get; set; }

        Task OnFinish(bool isComplete = true);

        Task SaveLogAsync();
    }
}
