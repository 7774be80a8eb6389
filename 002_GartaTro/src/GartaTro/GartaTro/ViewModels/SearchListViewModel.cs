/*
 * Drives a selectable list screen for one instruction step. The constructor picks product,
 * supplier or delivery-type items from the context according to the current instruction's type.
 * Products or suppliers are narrowed through the product–supplier pairs when an earlier
 * instruction log, named by the instruction's Filter, holds a chosen supplier or product.
 * Selecting an item marks it and either records it as the step's log and advances, or, for staff,
 * sets the current staff, refreshes incomplete module logs and opens the PIN page. UpdateStaffList
 * switches the same screen to a staff list shown as images.
 */
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GartaTro.ViewModels
{
    public class SearchListViewModel : BaseInstructionViewModel
    {
        /// <summary>
        /// ListItems is the sorted copy bound to the view, while DuplicateItems keeps the unsorted
        /// source set.
        /// </summary>
        private ObservableCollection<IBaseListDisplayModel> listItems;
        private List<IBaseListDisplayModel> duplicateItems;
        private ContextHolder contextHolder;
        private bool isImageListVisible;
        private readonly Cache.ICacheProxy cacheProxy;
        /// <summary>
        /// Chooses the staff branch in PerformOnItemSelection. It is set from outside and reset to
        /// false only after the PIN page navigation completes.
        /// </summary>
        public bool isStaff;
        /// <summary>
        /// For InProgressModuleLog we will create an instruction of type Staff and provide this GoToNextPage Method 
        /// as null, so here we will just save data to View Model
        /// </summary>
        public Action GoToNextPageCommand;
        /// <summary>
        /// The most recent selection; SaveData passes it to SaveLog and it stays null until an item
        /// is chosen.
        /// </summary>
        private object selectedItem;


        public ICommand OnListItemSelectedCommand { get; set; }

        public bool IsImageListVisible
        {
            get => isImageListVisible;
            set
            {
                isImageListVisible = value;
                NotifyPropertyChanged(nameof(IsImageListVisible));
            }
        }

        /// <summary>
        /// Shares the backing field with IsImageListVisible as its inverse. Its setter raises
        /// change only for its own name, not for IsImageListVisible.
        /// </summary>
        public bool IsTextListVisible
        {
            get => !isImageListVisible;
            set
            {
                isImageListVisible = !value;
                NotifyPropertyChanged(nameof(IsTextListVisible));
            }
        }

        public SearchListViewModel(ContextHolder context, Cache.ICacheProxy cacheProxy)
        {
            contextHolder = context;
            this.cacheProxy = cacheProxy;
            List<IBaseListDisplayModel> dataSource = null;
            InstructionTypeID? instructionTypeId = null;
            if (context?.CurrentInstruction != null)
                instructionTypeId = Enums.EnumExtension.ToEnum<InstructionTypeID>(context.CurrentInstruction.InstructionTypeID);
            if (instructionTypeId != null)
            {
                switch ((InstructionTypeID)instructionTypeId)
                {
                    case InstructionTypeID.ProductList:
                        IsTextListVisible = true;
                        if (context.Products != null)
                        {
                            dataSource = new List<IBaseListDisplayModel>(context.Products.ToArray());
                            // If Filter names a log whose SupplierID is 7, only products paired
                            // with supplier 7 in ProductSupplierList remain. Without such a log or
                            // without pairs, every product is listed.
                            var log = FindInstructionLogByName(context?.CurrentModuleLog?.InstructionsOutput, context?.CurrentInstruction?.Filter);
                            if (log != null && context != null && !(context.ProductSupplierList?.IsNullOrEmpty() ?? true))
                            {
                                var filteredList = context.ProductSupplierList.Where(x => x.SupplierID.Equals(log.SupplierID)).ToList();
                                dataSource = new List<IBaseListDisplayModel>(context.Products.Where(x => filteredList.Any(y => y.ProductID.Equals(x.ProductID))).ToList());
                            }
                        }
                        break;
                    case InstructionTypeID.SupplierList:
                        IsTextListVisible = true;
                        if (context.Suppliers != null)
                        {
                            dataSource = new List<IBaseListDisplayModel>(context.Suppliers.ToArray());
                            var log = FindInstructionLogByName(context?.CurrentModuleLog?.InstructionsOutput, context?.CurrentInstruction?.Filter);
                            if (log != null && context != null && !(context.ProductSupplierList?.IsNullOrEmpty() ?? true))
                            {
                                // Mirrors the product case: keeps only suppliers paired with the
                                // product chosen in the filter log.
                                var filteredList = context.ProductSupplierList.Where(x => x.ProductID.Equals(log.ProductId)).ToList();
                                dataSource = new List<IBaseListDisplayModel>(context.Suppliers.Where(x => filteredList.Any(y => y.SupplierID.Equals(x.SupplierID))).ToList());
                            }
                        }
                        break;
                    // Delivery types are not filtered, and the list visibility is not set in this
                    // case.
                    case InstructionTypeID.DeliveryType:
                        if (context.DeliveryTypesList != null)
                        {
                            dataSource = new List<IBaseListDisplayModel>(context.DeliveryTypesList.ToArray());
                        }
                        break;
                }
            }
            // Takes the items before sorting, so DuplicateItems keeps source order and is never
            // null.
            DuplicateItems = dataSource ?? new List<IBaseListDisplayModel>();
            // Sorts case-insensitively by display text, so "apple" and "Banana" sort as A before
            // B.
            dataSource = dataSource?.OrderBy(n => n.DisplayText, StringComparer.OrdinalIgnoreCase)?.ToList();
            ListItems = new ObservableCollection<IBaseListDisplayModel>(dataSource ?? new List<IBaseListDisplayModel>());
            OnListItemSelectedCommand = new BlockingUIDelegateCommand<IBaseListDisplayModel>(PerformOnItemSelection);
        }

        /// <summary>
        /// Depth-first search that returns the first log whose InstructionName equals the given
        /// name exactly. Each log is checked before its LoopedInstructions, and each looped entry
        /// is an inner list searched recursively. After a match the "??" skips further searches and
        /// the loop breaks. A blank name or an empty list returns null.
        /// </summary>
        private InstructionLogModel FindInstructionLogByName(List<InstructionLogModel> logs, string name)
        {
            if (string.IsNullOrWhiteSpace(name) || logs.IsNullOrEmpty())
                return null;
            InstructionLogModel foundLog = null;
            foreach (var log in logs)
            {
                if (log.InstructionName.Equals(name))
                {
                    foundLog = log;
                    break;
                }
                log.LoopedInstructions?.ForEach(y => { foundLog = foundLog ?? FindInstructionLogByName(y, name); });
                if (foundLog != null)
                    break;
            }
            return foundLog;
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

        public List<IBaseListDisplayModel> DuplicateItems
        {
            get => duplicateItems;
            set
            {
                duplicateItems = value;
                NotifyPropertyChanged(nameof(DuplicateItems));
            }
        }

        /// <summary>
        /// Both setters write the same field; setting both raises change for each property name.
        /// Staff items are not sorted, unlike the other lists, and a null StaffList leaves the
        /// current items unchanged.
        /// </summary>
        public void UpdateStaffList()
        {
            IsImageListVisible = true;
            IsTextListVisible = false;
            if (contextHolder.StaffList != null)
            {
                DuplicateItems = new List<IBaseListDisplayModel>(contextHolder?.StaffList?.ToArray());
                ListItems = DuplicateItems.ToObservable();
                ClearListSelection();
            }
        }

        public void ClearListSelection() => ListItems?.ForEach(x => x.IsCellItemSelected = false);

        /// <summary>
        /// Clears every selection flag before marking the given item, so at most one item in
        /// ListItems stays selected; the item must not be null.
        /// </summary>
        internal void SetSelectedItem(IBaseListDisplayModel item)
        {
            ListItems?.ForEach(x => x.IsCellItemSelected = false);
            item.IsCellItemSelected = true;
        }

        internal void SetCurrentStaff(Staff staff) => this.contextHolder.CurrentStaff = staff;

        public void SaveData()
        {
            SaveLog(selectedItem);
        }

        /// <summary>
        /// The selection is stored and marked before branching. In the staff branch, isStaff is
        /// reset only after both awaits finish, so an exception leaves it true. The other branch
        /// saves the log first and then advances only if GoToNextPageCommand is set.
        /// </summary>
        private async Task PerformOnItemSelection(IBaseListDisplayModel selectedItem)
        {
            this.selectedItem = selectedItem;
            SetSelectedItem(selectedItem);
            if (isStaff)
            {
                SetCurrentStaff((Staff)selectedItem);
                await LoadInProgressModules();
                await Navigator.GoToPinPage();
                isStaff = false;
            }
            else
            {
                SaveLog(this.selectedItem);
                GoToNextPageCommand?.Invoke();
            }
        }

        /// <summary>
        /// Incomplete logs are fetched only when the current module's instruction tree holds a
        /// timer. The fetch goes through the cache proxy keyed by module ID, stores the result in
        /// the context and broadcasts InProgressModulesSynced. Otherwise any existing list is
        /// emptied, and a null list is left null.
        /// </summary>
        private async Task LoadInProgressModules()
        {
            if (IsTimerInstructionExists(contextHolder.CurrentModule?.Instruction))
            {
                var request = new ModuleLogRequestModel()
                {
                    ModuleID = contextHolder.CurrentModule.ModuleID,
                    SiteID = tokenStore.SiteId,
                    ClientID = tokenStore.ClientId,
                    StatusID = (int)ModuleLogStatus.Incomplete
                };
                //API to get Incomplete Logs
                var response = await cacheProxy.FetchItemAsync<List<ModuleLogModel>>(Resource.InProgressModuleLogs, request.ModuleID, request, true);
                contextHolder.InProgressModules = response?.Data;
                MessagingCenter.Send(this, GlobalConstants.MessagingCenterMessageKeys.InProgressModulesSynced);
            }
            else
            {
                contextHolder.InProgressModules?.Clear();
            }
        }

        /// <summary>
        /// Searches the instruction tree, including both condition branches. A direct timer returns
        /// at once, while a nested match lets the loop finish before returning true. For example, a
        /// timer inside the second instruction's TrueConditionInstructions gives true.
        /// </summary>
        private bool IsTimerInstructionExists(List<Instruction> instructions)
        {
            if (instructions.IsNullOrEmpty())
                return false;
            bool isInstructionFound = false;
            foreach (var instruction in instructions)
            {
                if (instruction.InstructionTypeID == (int)InstructionTypeID.Timer)
                    return true;
                isInstructionFound = isInstructionFound || IsTimerInstructionExists(instruction.FalseConditionInstructions);
                isInstructionFound = isInstructionFound || IsTimerInstructionExists(instruction.TrueConditionInstructions);
            }
            return isInstructionFound;
        }

    }
}
