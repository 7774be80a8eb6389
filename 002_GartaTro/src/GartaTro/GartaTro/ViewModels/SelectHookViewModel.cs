/*
 * Prepares a hook selection screen by wrapping the given cards in an observable collection and
 * copying the current instruction's HookList string; currentInstruction must not be null, since it
 * is dereferenced directly.
 */
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Modules;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GartaTro.ViewModels
{
	public class SelectHookViewModel
    {
        #region Property region
        public ObservableCollection<SelectionCard> SelectionCards { get; set; }

        public string HookList { get; set; }
        #endregion

        public SelectHookViewModel(List<SelectionCard> cards, Instruction currentInstruction)
        {
			SelectionCards = cards.ToObservable();
            HookList = currentInstruction.HookList;
        }
    }
}
