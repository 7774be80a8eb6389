/*
 * Builds per-instruction log entries for a module run and turns them into a saved module log.
 * SaveLog fills the current instruction's InstructionLog from whatever the user picked, according
 * to the instruction type. SaveLogLoopedInstructions or AddToCurrentLog then file a copy of it
 * into the shared ContextHolder, either nested under the enclosing loop's per-iteration lists or
 * in CurrentModuleLog.InstructionsOutput. CreateModuleLog runs last: it converts date logs to UTC
 * and posts the whole log as a create or an update through ICacheProxy. It then builds one
 * Traceability record from the traceable logs and posts every photo found in the logs.
 */
using System.Collections.Generic;
using System.Threading;
using GartaTro.Enums;
using GartaTro.Models;
using GartaTro.Cache;
using System.Diagnostics;
using Xamarin.Forms;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Linq;
using Autofac;
using GartaTro.Modules;
using Newtonsoft.Json;
using GartaTro.Extensions;
using System.Collections.ObjectModel;
using System.Reflection;
namespace GartaTro.ViewModels
{
    public class BaseInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for CurrentInstruction; setting the property raises change notification so
        /// bound views refresh.
        /// </summary>
        private GartaTro.Modules.Instruction instruction;
        /// <summary>
        /// Shared application state resolved once from the container; loop iteration, the
        /// in-progress module log and cached lists all live here.
        /// </summary>
        private readonly ContextHolder context;
        public GartaTro.Modules.Instruction CurrentInstruction
        {
            get
            {
                return this.instruction;
            }
            set
            {
                this.instruction = value;
                NotifyPropertyChanged("CurrentInstruction");
            }
        }
        public GartaTro.Models.ModuleModel CurrentModule { get; set; }
        public BaseInstructionViewModel()
        {
            context = App.DiContainer.Resolve<ContextHolder>();

        }

        /// <summary>
        /// Callers must set CurrentInstruction, its InstructionLog and CurrentModule first, because
        /// each is dereferenced without a check. A null selection returns before anything changes.
        /// </summary>
        internal void SaveLog(object selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }
            // Resets every public property of the log through reflection, so a value from an
            // earlier choice cannot remain beside the new one. A case whose selectedItem has an
            // unexpected type leaves the log cleared apart from the common fields set after the
            // switch.
            foreach (var property in typeof(InstructionLogModel).GetProperties())
            {
                property.SetValue(CurrentInstruction.InstructionLog, null);
            }
            switch (CurrentInstruction.InstructionTypeID.ToEnum<InstructionTypeID>())
            {
                case InstructionTypeID.ProductList:
                    // Each list-type case checks the runtime type with a pattern match and copies
                    // only the identifying id and display fields.
                    if (selectedItem is Product product)
                    {
                        CurrentInstruction.InstructionLog.ProductId = product.ProductID;
                        CurrentInstruction.InstructionLog.ProductName = product.ProductName;
                    }
                    break;
                case InstructionTypeID.SupplierList:
                    if (selectedItem is SiteSupplier supplier)
                    {
                        CurrentInstruction.InstructionLog.SupplierID = supplier.SupplierID;
                        CurrentInstruction.InstructionLog.SupplierName = supplier.SupplierName;
                    }
                    break;
                case InstructionTypeID.DeliveryType:
                    if (selectedItem is DeliveryType delivery)
                    {
                        CurrentInstruction.InstructionLog.DeliveryTypeID = delivery.DeliveryTypeID;
                        CurrentInstruction.InstructionLog.DeliveryType = delivery.DeliveryTypeName;
                        CurrentInstruction.InstructionLog.MinimumTemperature = delivery.MinTemp;
                        CurrentInstruction.InstructionLog.MaximumTemperature = delivery.MaxTemp;

                    }
                    break;
                case InstructionTypeID.NormalList:
                    if (selectedItem is CustomListItemModel customList)
                    {
                        CurrentInstruction.InstructionLog.CustomListID = customList.CustomListID;
                        CurrentInstruction.InstructionLog.Title = customList.Title;
                    }
                    break;
                case InstructionTypeID.CorrectiveActionList:
                    if (selectedItem is CorrectiveActionDataModel correctiveAction)
                    {
                        // Corrective actions record the parent custom list's id and title together
                        // with the action's own description.
                        CurrentInstruction.InstructionLog.CustomListID = correctiveAction.CustomListData.CustomListID;
                        CurrentInstruction.InstructionLog.Description = correctiveAction.Description;
                        CurrentInstruction.InstructionLog.Title = correctiveAction.CustomListData.Title;
                    }
                    break;
                case InstructionTypeID.YesNoList:
                    if (selectedItem is List<CustomListItemModel> yesNoModel)
                    {
                        CurrentInstruction.InstructionLog.List = yesNoModel;
                        // Valid only when every item answers yes; a null Value counts as false.
                        // For example, items true, null and true give false. An empty list gives
                        // true.
                        CurrentInstruction.InstructionLog.ValidityFlag = yesNoModel.All(x => x.Value.GetValueOrDefault());
                    }
                    break;
                case InstructionTypeID.EntryField:
                    // Traceable entry fields also store the text as the batch number, which
                    // GetTraceability later reads from EntryField logs.
                    if (CurrentInstruction.IsTraceable)
                    {
                        CurrentInstruction.InstructionLog.FieldName = CurrentInstruction.FieldText;
                        CurrentInstruction.InstructionLog.Value = selectedItem.ToString();
                        CurrentInstruction.InstructionLog.BatchNumber = selectedItem.ToString();
                    }
                    else
                    {
                        CurrentInstruction.InstructionLog.FieldName = CurrentInstruction.FieldText;
                        CurrentInstruction.InstructionLog.Value = selectedItem.ToString();
                    }
                    break;
                case InstructionTypeID.Signature:
                    // Signature capture is stored as the string form of whatever the page passed.
                    CurrentInstruction.InstructionLog.Image = selectedItem.ToString();
                    break;
                case InstructionTypeID.Temperature:
                    if (selectedItem is TempratureModel tempratureModel)
                    {
                        // The temperature type enum is stored as its integer value.
                        CurrentInstruction.InstructionLog.TemperatureType = (int)tempratureModel.TempType;
                        CurrentInstruction.InstructionLog.Value = tempratureModel.TempValue;
                    }
                    break;
                case InstructionTypeID.TraceabilityStatus:
                    if (selectedItem is Traceability status)
                    {
                        CurrentInstruction.InstructionLog.TraceabilityStatusID = status.TraceabilityStatusID;
                        CurrentInstruction.InstructionLog.StatusName = status.TraceabilityStatusID.ToString();
                        CurrentInstruction.InstructionLog.Value = status.TraceabilityStatusID.ToString();

                    }
                    break;
                case InstructionTypeID.NewExistingProduct:
                    // Staff details come from the shared context, so CurrentStaff must be set. The
                    // new-product branch dereferences it without a null check.
                    var cachedContext = App.DiContainer.Resolve<ContextHolder>();
                    if (selectedItem is Product selectedProduct)
                    {
                        CurrentInstruction.InstructionLog.ProductId = selectedProduct.ProductID;
                        CurrentInstruction.InstructionLog.ProductName = selectedProduct.ProductName;
                        // A product picked from the list starts a new trace: IsExisting is false,
                        // the log gets a fresh ListItemId, and audit fields take the current staff
                        // and UTC time.
                        CurrentInstruction.InstructionLog.IsExisting = false;
                        CurrentInstruction.InstructionLog.CreatedBy = cachedContext.CurrentStaff.StaffName;
                        CurrentInstruction.InstructionLog.ModifiedBy = cachedContext.CurrentStaff.StaffName;
                        CurrentInstruction.InstructionLog.CreatedByID = cachedContext.CurrentStaff.StaffID;
                        CurrentInstruction.InstructionLog.ModifiedByID = cachedContext.CurrentStaff.StaffID;
                        CurrentInstruction.InstructionLog.CreatedOn = DateTime.UtcNow;
                        CurrentInstruction.InstructionLog.ModifiedOn = DateTime.UtcNow;
                        CurrentInstruction.InstructionLog.ListItemId = Guid.NewGuid().ToString();
                        // The use-by date is only set when the product's Status is non-zero. It is
                        // today plus NUBDDays, so 3 days gives now + 3 days.
                        if (selectedProduct.Status != 0)
                            CurrentInstruction.InstructionLog.NUBD = DateTime.UtcNow.AddDays(selectedProduct.NUBDDays);
                    }
                    else if (selectedItem is Traceability selectedTrace)
                    {
                        CurrentInstruction.InstructionLog.BatchNumber = selectedTrace.BatchNumber;
                        CurrentInstruction.InstructionLog.OUBD = selectedTrace.OUBD;
                        CurrentInstruction.InstructionLog.TraceabilityId = selectedTrace.TraceabilityID;

                        CurrentInstruction.InstructionLog.ProductId = selectedTrace.ProductID;
                        CurrentInstruction.InstructionLog.ProductName = selectedTrace.ProductName;
                        CurrentInstruction.InstructionLog.IsExisting = true;
                        CurrentInstruction.InstructionLog.CreatedBy = selectedTrace.CreatedBy;
                        CurrentInstruction.InstructionLog.ModifiedBy = cachedContext.CurrentStaff?.StaffName;
                        CurrentInstruction.InstructionLog.CreatedByID = selectedTrace.CreatedByID;
                        CurrentInstruction.InstructionLog.ModifiedByID = cachedContext.CurrentStaff.StaffID;
                        CurrentInstruction.InstructionLog.CreatedOn = selectedTrace.CreatedOn;
                        CurrentInstruction.InstructionLog.ModifiedOn = DateTime.UtcNow;
                        CurrentInstruction.InstructionLog.ListItemId = selectedTrace.ListItemId;

                        CurrentInstruction.InstructionLog.PhotoNames = selectedTrace.PhotoList;
                        CurrentInstruction.InstructionLog.PhotoModel = selectedTrace.PhotoDataList?.ToList();
                        // Looks up a copy of the cached product so that changing Status here does
                        // not touch the cached list.
                        var cachedProduct = cachedContext.Products?.Find(x => x.ProductID == selectedTrace.ProductID)?.Copy();
                        if (cachedProduct != null)
                        {
                            cachedProduct.Status = selectedTrace.NewTraceabilityStatusId;
                            // With the trace's new status applied, status 0 keeps the trace's
                            // stored NUBD; any other status restarts it at now plus the product's
                            // NUBDDays.
                            CurrentInstruction.InstructionLog.NUBD = cachedProduct.Status == 0 ? selectedTrace.NUBD : DateTime.UtcNow.AddDays(cachedProduct.NUBDDays);
                        }
                    }

                    break;
                case InstructionTypeID.DateTime:
                    // The cast requires a boxed DateTime; any other type throws
                    // InvalidCastException.
                    var selectedDate = (DateTime)selectedItem;
                    if (CurrentInstruction.IsTraceable)
                    {
                        // Only traceable date instructions write the OUBD field, which
                        // GetTraceability copies into the trace.
                        CurrentInstruction.InstructionLog.OUBD = selectedDate;
                        // Value uses the current culture's default format here;
                        // SetUTCForDateLogTypes later reparses it and rewrites it in UTC.
                        CurrentInstruction.InstructionLog.Value = selectedDate.ToString();
                        CurrentInstruction.InstructionLog.FieldName = CurrentInstruction.FieldText;
                        CurrentInstruction.InstructionLog.IsDateOnly = CurrentInstruction.IsOnlyDate;
                        CurrentInstruction.InstructionLog.IsTimeOnly = CurrentInstruction.IsOnlyTime;
                    }
                    else
                    {
                        CurrentInstruction.InstructionLog.Value = selectedDate.ToString();
                        CurrentInstruction.InstructionLog.FieldName = CurrentInstruction.FieldText;
                        CurrentInstruction.InstructionLog.IsDateOnly = CurrentInstruction.IsOnlyDate;
                        CurrentInstruction.InstructionLog.IsTimeOnly = CurrentInstruction.IsOnlyTime;
                    }
                    // Marks logs captured while the module is in progress, so CreateModuleLog's
                    // update path converts only these logs to UTC.
                    CurrentInstruction.InstructionLog.IsPartialLogDateTimeUtcSet = context.IsModuleInProgress;
                    break;
                case InstructionTypeID.Timer:
                    if (selectedItem is TimerInstance timerData)
                    {
                        CurrentInstruction.InstructionLog.Value = CurrentInstruction.TimeInMinutes.ToString();
                        // A finished timer's start is converted to UTC here, while a running timer
                        // keeps its StartTime unchanged. Value holds the configured minutes, not
                        // the elapsed time.
                        CurrentInstruction.InstructionLog.StartTime =
                            timerData.IsTimerFinished ? timerData.StartTime.ToUniversalTime() : timerData.StartTime;
                    }
                    break;
                case InstructionTypeID.Photo:
                    if (selectedItem is ObservableCollection<PhotoData> selectedPhotos)
                    {
                        // Keeps both the file names and the full photo objects;
                        // HandlePhotoInstructionsAsync later uploads the objects.
                        CurrentInstruction.InstructionLog.PhotoNames = selectedPhotos.Select(x => x.FileName).ToList();
                        CurrentInstruction.InstructionLog.PhotoModel = selectedPhotos.ToList();
                    }

                    break;
            }
            // Common fields are written after the switch so that the reflection reset does not
            // wipe them.
            CurrentInstruction.InstructionLog.InstructionName = CurrentInstruction.InstructionName;
            CurrentInstruction.InstructionLog.InstructionTypeID = CurrentInstruction.InstructionTypeID;
            CurrentInstruction.InstructionLog.InstructionType = CurrentInstruction.InstructionTypeID.ToEnum<InstructionTypeID>().GetEnumString();
            CurrentInstruction.InstructionLog.DateTime = DateTime.UtcNow;
            // The instruction name doubles as the log id. AddToCurrentLog and
            // SaveLogLoopedInstructions match on it to replace an entry instead of adding a second
            // one.
            CurrentInstruction.InstructionLog.InstructionLogId = CurrentInstruction.InstructionName;
            CurrentInstruction.InstructionLog.IsTraceable = CurrentInstruction.IsTraceable;
            GartaTro.Modules.Instruction instruction;
            // Finds the module's instruction with the same name (case-insensitive) and points it
            // at this same log object, so the module's list and CurrentInstruction share one
            // InstructionLog.
            if ((instruction = CurrentModule.Instruction.Find(x => x.InstructionName?.Equals(CurrentInstruction.InstructionName, StringComparison.OrdinalIgnoreCase) ?? false)) != null)
            {
                instruction.InstructionLog = CurrentInstruction.InstructionLog;
            }
        }

        /// <summary>
        /// Iteration index is kept in the shared context, so every view model using this base class
        /// sees the same loop position.
        /// </summary>
        internal int GetCurrentLoopIteration()
        {
            return context.CurrentLoopIteration;
        }

        internal void UpdateLoopIteration(int iteration)
        {
            context.CurrentLoopIteration = iteration;
        }
        /// <summary>
        /// For a node inside a loop, the log goes into the loop head's LoopedInstructions, a list
        /// with one inner list of logs per iteration. The method then climbs the tree until it
        /// reaches a node outside any loop, which is written to the module log.
        /// </summary>
        internal void SaveLogLoopedInstructions(InstructionTreeNode node)
        {
            if (node.InstructionData.IsInsideLoop)
            {
                // The list is stored on the parent of the nearest head, not on the head node
                // itself.
                var head = node.FindNearestHead(node)?.Parent;
                // The tree level is recorded on the log so that the start-instruction check below
                // can tell nested levels apart.
                node.InstructionData.InstructionLog.Level = node.Level;
                if (head != null)
                {
                    var loopedInstructions = head.InstructionData.InstructionLog;
                    if (loopedInstructions.LoopedInstructions == null)
                        loopedInstructions.LoopedInstructions = new List<List<InstructionLogModel>>();
                    var firstItem = loopedInstructions.LoopedInstructions.FirstOrDefault();
                    // On the first save, iteration 0 is created with this node's log copy. The
                    // replace-by-id or same-level step below then overwrites that copy instead of
                    // adding it twice.
                    if (firstItem == null)
                    {
                        loopedInstructions.LoopedInstructions.Add(new List<InstructionLogModel>());
                        loopedInstructions.LoopedInstructions.FirstOrDefault()
                            .Add(node.InstructionData.InstructionLog.Copy());
                    }

                    // Going back to an earlier iteration drops the later ones. For example, 4
                    // iteration lists with CurrentLoopIteration 1 keep only lists 0 and 1, and
                    // edits then land in the last kept list.
                    if (context?.CurrentLoopIteration < loopedInstructions.LoopedInstructions.Count - 1)
                        loopedInstructions.LoopedInstructions =
                            loopedInstructions.LoopedInstructions.Take(context.CurrentLoopIteration + 1).ToList();

                    // Start instructions are matched against slot 0 of the last iteration: a log
                    // on the same level replaces it, a log on another level is appended.
                    if (node.InstructionData.Order == GlobalConstants.StartInstructionOrder)
                    {
                        var lastLog = loopedInstructions.LoopedInstructions.LastOrDefault()?.FirstOrDefault();
                        if (lastLog == null)
                        {
                            loopedInstructions.LoopedInstructions.LastOrDefault()
                                .Add(node.InstructionData.InstructionLog.Copy());
                        }
                        else if (node.Level == lastLog.Level)
                        {
                            loopedInstructions.LoopedInstructions.LastOrDefault()[0] =
                                node.InstructionData.InstructionLog.Copy();
                        }
                        else
                        {
                            //On a different level than the last item
                            loopedInstructions.LoopedInstructions.LastOrDefault()
                                .Add(node.InstructionData.InstructionLog.Copy());
                        }
                    }
                    else
                    {
                        // Other instructions are replaced in place when their InstructionLogId is
                        // already in the last iteration, and appended otherwise. Re-saving one
                        // instruction therefore keeps one entry per iteration.
                        var index = loopedInstructions.LoopedInstructions.LastOrDefault().FindIndex(
                            x => x.InstructionLogId?.Equals(node.InstructionData?.InstructionLog?.InstructionLogId) ??
                                 false);
                        if (index >= 0)
                        {

                            loopedInstructions.LoopedInstructions.LastOrDefault()[index] =
                                node.InstructionData.InstructionLog.Copy();

                        }
                        else
                        {
                            loopedInstructions.LoopedInstructions.LastOrDefault()
                                .Add(node.InstructionData.InstructionLog.Copy());
                        }
                    }
                    // Moving up one level repeats the process for an enclosing loop. Once the
                    // parent is outside any loop, the parent's log, which now holds the updated
                    // nested lists, goes into the module log.
                    if (node.Parent?.InstructionData?.IsInsideLoop == true)
                        SaveLogLoopedInstructions(node.Parent);
                    else AddToCurrentLog(node.Parent.InstructionData);
                }
            }
            else
            {
                AddToCurrentLog(node.InstructionData);
            }
        }
        /// <summary>
        /// Adds or replaces by InstructionLogId, so saving an instruction again updates its entry
        /// instead of creating a duplicate. A copy is stored, so later edits to the instruction's
        /// log do not change what is already in the module log.
        /// </summary>
        internal void AddToCurrentLog(GartaTro.Modules.Instruction instructionData)
        {
            var cachedContext = App.DiContainer.Resolve<ContextHolder>();
            // An empty list is also replaced with a fresh one, which is harmless because there is
            // nothing to keep.
            if (cachedContext.CurrentModuleLog.InstructionsOutput.IsNullOrEmpty())
            {
                cachedContext.CurrentModuleLog.InstructionsOutput = new List<InstructionLogModel>();
            }

            //Add or update the log by finding index (this will work for looped instructions)
            var index = cachedContext.CurrentModuleLog.InstructionsOutput.FindIndex(
                x => x.InstructionLogId?.Equals(instructionData?.InstructionLog?.InstructionLogId) ?? false);
            if (index == -1)
            {
                //Add the item in list
                cachedContext.CurrentModuleLog.InstructionsOutput.Add(instructionData.InstructionLog.Copy());
            }
            else
            {
                //Update the item in list
                cachedContext.CurrentModuleLog.InstructionsOutput[index] = instructionData.InstructionLog.Copy();
            }
            // Traces the full output list as JSON after each change.
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.AddToCurrentLogCalled, JsonConvert.SerializeObject(cachedContext.CurrentModuleLog.InstructionsOutput)));
        }
        /// <summary>
        /// isComplete maps to Status 1 (finished) or 2 (partial). CurrentModule, CurrentStaff and
        /// CurrentModuleLog must be set before calling. Saving comes first, then selection
        /// clearing, then traceability, then photos.
        /// </summary>
        internal async Task CreateModuleLog(bool isComplete = true)
        {
            var proxy = App.DiContainer.Resolve<ICacheProxy>();
            var model = new ModuleLogModel
            {
                ModuleID = CurrentModule.ModuleID,
                ModuleType = CurrentModule.ModuleType,
                SiteID = context.CurrentStaff.SiteID,
                CreatedBy = context.CurrentStaff.StaffName,
                ModifiedBy = context.CurrentStaff.StaffName,
                CreatedByID = context.CurrentStaff.StaffID,
                ModifiedByID = context.CurrentStaff.StaffID,
                CreatedOn = DateTime.UtcNow,
                ClientID = this.tokenStore.ClientId,
                ModifiedOn = DateTime.UtcNow,
                Status = isComplete ? 1 : 2,
                ModuleName = CurrentModule.ModuleName,
                OfflineID = context.CurrentModuleLog.OfflineID,
            };

            // This is the context's own list, not a copy, so the UTC conversion below rewrites the
            // logs held in the context.
            var allLogs = context.CurrentModuleLog.InstructionsOutput;
            // A log with neither a server Id nor an OfflineID has never been saved, so it is
            // posted as a create. Partial saves also take this path. Both convert the dates in
            // every log to UTC.
            if ((string.IsNullOrWhiteSpace(context.CurrentModuleLog.Id) && string.IsNullOrWhiteSpace(context.CurrentModuleLog.OfflineID)) || !isComplete)
            {
                allLogs.ForEach(SetUTCForDateLogTypes);
                model.InstructionsOutput = allLogs;
                await proxy.SaveAndPostItemAsync(Resource.CreateModuleLog, model.ModuleID, model);
            }
            else
            {
                // Updating a previously saved log converts only the entries flagged during this
                // in-progress run. Entries from the earlier save were already converted when that
                // save ran.
                allLogs.Where(x => x.IsPartialLogDateTimeUtcSet).ToList().ForEach(SetUTCForDateLogTypes);
                model.InstructionsOutput = allLogs;
                model.Id = context.CurrentModuleLog.Id;
                // Only reachable when isComplete is true, so the update is always sent as
                // finished.
                model.Status = 1;
                model.OfflineID = context.CurrentModuleLog.OfflineID;
                await proxy.SaveAndPostItemAsync(Resource.UpdateModuleLog, model.ModuleID, model);
            }
            ClearListSelection(context);
            // Runs after the save so that it reads logs whose dates are already in UTC.
            await HandleTraceabilityInstructionsAsync(allLogs, proxy);
            await HandlePhotoInstructionsAsync(model, proxy);
        }
        /// <summary>
        /// Replaces the cached trace by removing the old object and appending the new one, which
        /// moves it to the end of the list; with no existing match the trace is just appended.
        /// </summary>
        private void CheckAndUpdateTraceData(ContextHolder contextHolder, Traceability existingData, Traceability traceabilityData)
        {
            if (existingData != null)
            {
                contextHolder.Traceabilities.Remove(existingData);
                contextHolder.Traceabilities.Add(traceabilityData);
            }
            else
            {
                contextHolder.Traceabilities.Add(traceabilityData);
            }
        }
        /// <summary>
        /// Only DateTime-type logs change: OUBD is converted to UTC, and Value is reparsed and
        /// rewritten in UTC with the invariant-culture format constant. A Value that does not parse
        /// is left unchanged. Looped children are handled recursively.
        /// </summary>
        private void SetUTCForDateLogTypes(InstructionLogModel log)
        {
            try
            {
                if (log.InstructionTypeID == (int)InstructionTypeID.DateTime)
                {
                    log.OUBD = log.OUBD?.ToUniversalTime();
                    if (DateTime.TryParse(log.Value, out DateTime dateVal))
                    {
                        log.Value = dateVal.ToUniversalTime().ToString(GlobalConstants.LoggingConstants.DateTimeInstructionDateFormat, CultureInfo.InvariantCulture);
                    }
                }
                if (log.LoopedInstructions?.Count > 0)
                {
                    log.LoopedInstructions.ForEach(item =>
                    {
                        item.ForEach(childItem => SetUTCForDateLogTypes(childItem));
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, so one bad entry does not stop the ForEach
                // over the remaining logs. A failing child is caught in its own call.
                LogService.LogException(ex);
            }
        }
        /// <summary>
        /// Merges all traceable logs, in list order, into one Traceability, and a later log
        /// overwrites fields set by an earlier one. For example, a NewExistingProduct batch number
        /// is replaced by a following EntryField's batch number.
        /// </summary>
        private Traceability GetTraceability(List<InstructionLogModel> instructions)
        {
            Traceability traceabilityData = new Traceability();
            foreach (var instruction in instructions)
            {
                switch (instruction.InstructionTypeID.ToEnum<InstructionTypeID>())
                {
                    case InstructionTypeID.TraceabilityStatus:                        
                        traceabilityData.TraceabilityStatusID = instruction.TraceabilityStatusID;
                        traceabilityData.StatusName = instruction.StatusName;
                        break;
                    case InstructionTypeID.NewExistingProduct:                        
                        // A missing use-by date falls back to the current UTC time.
                        traceabilityData.NUBD = instruction.NUBD ?? DateTime.UtcNow;
                        traceabilityData.ProductID = instruction.ProductId.GetValueOrDefault();
                        traceabilityData.ProductName = instruction.ProductName;
                        traceabilityData.BatchNumber = instruction.BatchNumber;
                        traceabilityData.OUBD = instruction.OUBD;
                        traceabilityData.PhotoDataList = instruction.PhotoModel?.ToObservable();
                        // TraceabilityID is only copied when present; a new trace keeps the
                        // default from new Traceability(), which
                        // HandleTraceabilityInstructionsAsync treats as not yet on the server.
                        if (instruction.TraceabilityId != null)
                            traceabilityData.TraceabilityID = instruction.TraceabilityId.Value;
                        traceabilityData.ListItemId = instruction.ListItemId;
                        traceabilityData.PhotoList = instruction.PhotoNames;
                        traceabilityData.CreatedBy = instruction.CreatedBy;
                        traceabilityData.ModifiedBy = instruction.ModifiedBy;
                        traceabilityData.CreatedByID = instruction.CreatedByID;
                        traceabilityData.ModifiedByID = instruction.ModifiedByID;
                        traceabilityData.CreatedOn = instruction.CreatedOn;
                        traceabilityData.ModifiedOn = instruction.ModifiedOn;
                        break;
                    case InstructionTypeID.EntryField:
                        traceabilityData.BatchNumber = instruction.BatchNumber;
                        break;
                    case InstructionTypeID.DateTime:
                        // OUBD is converted to UTC here as well, in addition to
                        // SetUTCForDateLogTypes.
                        traceabilityData.OUBD = instruction.OUBD?.ToUniversalTime();
                        break;

                    case InstructionTypeID.Photo:
                        traceabilityData.PhotoList = instruction.PhotoNames;
                        traceabilityData.PhotoDataList = instruction.PhotoModel.ToObservable();
                        break;
                    default:
                        break;
                }
            }
            return traceabilityData;
        }
        /// <summary>
        /// Clears the selected flag on all cached pick lists so that the next module run starts
        /// with nothing highlighted; lists that are null are skipped.
        /// </summary>
        internal void ClearListSelection(ContextHolder context)
        {
            context.StaffList?.ForEach(x => x.IsCellItemSelected = false);
            context.Suppliers?.ForEach(x => x.IsCellItemSelected = false);
            context.Products?.ForEach(x => x.IsCellItemSelected = false);
            context.DeliveryTypesList?.ForEach(x => x.IsCellItemSelected = false);
            context.Traceabilities?.ForEach(x => x.IsCellItemSelected = false);
            context.CustomList?.ForEach(x => x.IsCellItemSelected = false);
        }
        private async Task HandlePhotoInstructionsAsync(ModuleLogModel logModel, ICacheProxy proxy)
        {
            // Works on a copy of the outputs so that setting SiteID on each photo leaves the saved
            // module log as it was.
            var allPhotos = GetAllPhotoInstructionLogs(logModel.InstructionsOutput.Copy());
            if (!allPhotos.IsNullOrEmpty())
            {
                // Photos are posted one by one, each awaited before the next starts.
                foreach (var photo in allPhotos)
                {
                    photo.SiteID = this.tokenStore.SiteId;
                    await proxy.SaveAndPostItemAsync(Resource.Photos, string.Empty, photo);
                }
            }
        }
        /// <summary>
        /// Recursively collects photos into one shared accumulator. A log that has its own photos
        /// contributes them, and its looped children are not visited; otherwise each of its
        /// iteration lists is scanned.
        /// </summary>
        private List<PhotoData> GetAllPhotoInstructionLogs(List<InstructionLogModel> instructionLogModels, List<PhotoData> tempListItems = null)
        {
            if (tempListItems == null)
                tempListItems = new List<PhotoData>();
            foreach (var model in instructionLogModels)
            {
                // A null entry ends the scan of that list, so entries after it are not collected.
                if (model == null)
                {
                    break;
                }
                if (!model.PhotoModel.IsNullOrEmpty())
                {
                    tempListItems.AddRange(model.PhotoModel);
                }
                else if (!model.LoopedInstructions.IsNullOrEmpty())
                {
                    model.LoopedInstructions.ForEach(logItem => GetAllPhotoInstructionLogs(logItem, tempListItems));
                }
            }
            return tempListItems;
        }
        /// <summary>
        /// Only top-level logs are checked for IsTraceable; traceable logs nested inside
        /// LoopedInstructions are not merged.
        /// </summary>
        private async Task HandleTraceabilityInstructionsAsync(List<InstructionLogModel> allLogs, ICacheProxy proxy)
        {
            var instructions = allLogs.Where(x => x.IsTraceable).ToList();
            if (!instructions.IsNullOrEmpty())
            {
                var traceableData = GetTraceability(instructions);
                // With no cached traces, the new record becomes the whole cache.
                if (context.Traceabilities.IsNullOrEmpty())
                {
                    context.Traceabilities = new List<Traceability> { traceableData };
                }
                else
                {
                    //If Tracelabilty is not saved against the server, Find the item in cache based on ListItemID and Update
                    if (traceableData.TraceabilityID == 0)
                    {
                        // A trace not yet on the server has no id, so it is matched by ListItemId,
                        // which SaveLog set to a new Guid or to the existing trace's value.
                        Traceability existingItem = context.Traceabilities.Find(x => x.ListItemId == traceableData.ListItemId);
                        CheckAndUpdateTraceData(context, existingItem, traceableData);
                    }
                    else
                    {
                        //Find the item in cache and Update
                        Traceability existingItem =
                            context.Traceabilities.Find(x => x.TraceabilityID == traceableData.TraceabilityID);
                        CheckAndUpdateTraceData(context, existingItem, traceableData);
                    }
                }
                // The merged trace is posted with the site id as the key, whether or not it
                // replaced a cached entry.
                await proxy.SaveAndPostItemAsync(Resource.Traceability, this.tokenStore.SiteId.ToString(), traceableData);
            }
        }
    }
}
