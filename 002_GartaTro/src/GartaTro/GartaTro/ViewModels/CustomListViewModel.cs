/*
 * Backs an instruction step that shows a custom list. The constructor finds the list whose
 * CustomListID equals the current instruction's ListID, takes a copy of its items, clears every
 * Value, and sorts the items by DisplayText ignoring case. Tapping an item makes it the single
 * selection and, for normal and corrective-action lists, advances at once through GoToNextPage.
 * Next stays disabled while any item has no Value. SaveData then logs the selected item, the item
 * together with the Description, or the whole list, depending on the instruction type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Modules;
using GartaTro.Models;
using Xamarin.Forms.Internals;

namespace GartaTro.ViewModels
{
    public class CustomListViewModel : BaseInstructionViewModel
    {
        readonly ContextHolder holder;
        string description;
        CustomListItemModel selectedItem;
        /// <summary>
        /// Parsed once from the current instruction. It selects the branches taken in
        /// ExecuteItemSelected and SaveData.
        /// </summary>
        readonly InstructionTypeID? instructionType;
        public Action GoToNextPage;
        /// <summary>
        /// Taken right after loading, while every Value is still null.
        /// </summary>
        List<IBaseListDisplayModel> duplicateItems;
        ObservableCollection<IBaseListDisplayModel> listItems;
        bool isNextEnabled;

        #region getters and setters
        public ICommand ItemSelectedCommand { get; set; }
        public Action<bool> UpdateNextButton { get; set; }
        public string Description
        {
            get => description;
            set
            {
                description = value;
                NotifyPropertyChanged(nameof(Description));
            }
        }

        public bool IsNextEnabled
        {
            get => isNextEnabled;
            set
            {
                isNextEnabled = value;
                NotifyPropertyChanged(nameof(IsNextEnabled));
            }
        }
        public List<IBaseListDisplayModel> DuplicateItems
        {
            get => duplicateItems;
            set
            {
                duplicateItems = value;
                NotifyPropertyChanged(nameof(DuplicateItems));
            }
        }
        public ObservableCollection<IBaseListDisplayModel> ListItems
        {
            get => listItems;
            set
            {
                listItems = value;
                NotifyPropertyChanged(nameof(ListItems));
            }
        }

        /// <summary>
        /// True when any item still has a null Value, and null when ListItems is unset. Each item
        /// is cast to CustomListItemModel before its Value is read.
        /// </summary>
        public bool? HasNullableItem => ListItems?.Any(x => !(x as CustomListItemModel).Value.HasValue);
        #endregion

        #region Constructor

        public CustomListViewModel(ContextHolder holder)
        {
            this.holder = holder;
            instructionType = holder?.CurrentInstruction?.InstructionTypeID.ToEnum<InstructionTypeID>();
            var listObject = (holder.AllCustomLists?.Find(m => m.CustomListID == holder.CurrentInstruction.ListID)?.ItemDataList)?.Copy();
            listObject?.ForEach(x =>
           {
               // Clears each Value so that every item starts unanswered.
               x.Value = null;
           });
            // Uses ordinal, case-insensitive order, so "apple", "Banana", "cherry" sort the same
            // whatever their case.
            listObject = listObject?.OrderBy(n => n.DisplayText, StringComparer.OrdinalIgnoreCase)?.ToList();
            // If the list is missing or empty, ListItems and DuplicateItems stay null.
            // HasNullableItem is then null and Next ends up enabled.
            if (!listObject.IsNullOrEmpty())
            {
                ListItems = new ObservableCollection<IBaseListDisplayModel>(listObject.ToArray());
                DuplicateItems = ListItems.ToList().Copy();
            }

            ItemSelectedCommand = new BlockingUIDelegateCommand<CustomListItemModel>(ExecuteItemSelected);
            if (instructionType == InstructionTypeID.YesNoList)
            {
                IsNextEnabled = false;
            }
            // Because every Value was just cleared, a non-empty list starts with Next disabled.
            UpdateIsNextEnabled();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Updating next buttons availability
        /// </summary>
        public void UpdateIsNextEnabled()
        {
            //Excute next button end function only when all the values have been selected for bool custom list
            IsNextEnabled = !HasNullableItem.GetValueOrDefault();
        }
        /// <summary>
        /// Marks the tapped item as selected. Only NormalList and CorrectiveActionList move on to
        /// the next page; a YesNoList stays on the page.
        /// </summary>
        async Task ExecuteItemSelected(IBaseListDisplayModel selectedItem)
        {
            this.selectedItem = selectedItem as CustomListItemModel;
            SetSelectedItem(this.selectedItem);

            switch (instructionType)
            {
                case InstructionTypeID.CorrectiveActionList:
                case InstructionTypeID.NormalList:
                    GoToNextPage();
                    break;
            }
        }
        /// <summary>
        /// Clears the flag on every item before setting it on the chosen one, so at most one item
        /// is marked selected.
        /// </summary>
        internal void SetSelectedItem(IBaseListDisplayModel selectedItem)
        {
            ListItems?.ToList()?.ForEach(x =>
            {
                x.IsCellItemSelected = false;
            });
            selectedItem.IsCellItemSelected = true;
        }

        public void ClearListSelection()
        {
            ListItems?.ToList()?.ForEach(x =>
            {
                x.IsCellItemSelected = false;
            });
        }

        /// <summary>
        /// NormalList logs the chosen item, CorrectiveActionList wraps it with the entered
        /// Description, and YesNoList logs every item with its Value. Any other type logs nothing.
        /// </summary>
        internal void SaveData()
        {

            switch (instructionType)
            {
                case InstructionTypeID.NormalList:
                    SaveLog(selectedItem);
                    break;
                case InstructionTypeID.CorrectiveActionList:
                    var item = new CorrectiveActionDataModel
                    {
                        CustomListData = selectedItem,
                        Description = Description
                    };
                    SaveLog(item);
                    break;
                case InstructionTypeID.YesNoList:
                    SaveLog(ListItems?.Select(x => x as CustomListItemModel).ToList());
                    break;
            }
        }
        #endregion
    }
}
