/*
 * Offers one selectable row for each TraceabilityStatus value except Default. Choosing a row
 * clears the other selection flags, marks that row, and moves to the next page through the
 * GoToNextPage callback. SaveData later passes the chosen row to SaveLog.
 */
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class TraceabilityStatusViewModel : BaseInstructionViewModel
    {
        #region private members
        private ObservableCollection<IBaseListDisplayModel> listItems;
        private Traceability selectedItem;
        private List<IBaseListDisplayModel> duplicateItems;
        #endregion

        #region public properties

        /// <summary>
        /// Called with no null check when a row is chosen, so it must be assigned before any
        /// selection.
        /// </summary>
        public Action GoToNextPage;
        public ObservableCollection<IBaseListDisplayModel> ListItems { get => listItems; set { listItems = value; NotifyPropertyChanged(nameof(ListItems)); } }

        public List<IBaseListDisplayModel> DuplicateItems { get => duplicateItems; set { duplicateItems = value; NotifyPropertyChanged(nameof(DuplicateItems)); } }

        public ICommand ItemSelectedCommand { get; set; }
        #endregion
        #region constructor
        public TraceabilityStatusViewModel()
        {
            ListItems = new ObservableCollection<IBaseListDisplayModel>();
            // Rows are built from the enum names in declaration order, and each name becomes both
            // the title and the parsed status.
            List<string> stepThreeOptions = Enum.GetNames(typeof(TraceabilityStatus)).ToList();
            stepThreeOptions.Remove("Default");
            stepThreeOptions.ForEach((state) =>
            {
                // The names come from the same enum, so the parse succeeds for each one.
                Enum.TryParse(state, out TraceabilityStatus selectedState);
                ListItems.Add(new Traceability()
                {
                    Title = state,
                    TraceabilityStatusID = selectedState
                });
            });
            ItemSelectedCommand = new BlockingUIDelegateCommand<Traceability>(ExecuteItemSelected);
            // A copy of the rows is taken once, after the list has been filled.
            DuplicateItems = ListItems?.ToList()?.Copy();
        }

        #endregion

        #region private Methods

        private async Task ExecuteItemSelected(Traceability arg)
        {
            selectedItem = arg;
            SetSelectedItem(selectedItem);
            GoToNextPage.Invoke();
        }

        private void SetSelectedItem(Traceability item)
        {
            ListItems.ToList().ForEach(x => x.IsCellItemSelected = false);
            item.IsCellItemSelected = true;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Logs the last chosen row; before any selection it passes null.
        /// </summary>
        internal void SaveData()
        {
            SaveLog(selectedItem);
        }

        #endregion
    }
}
