/*
 * Loads module log entries for a date range, merges server or cached results with unsynced
 * incomplete logs kept locally, and shows them as a staff-filterable list sorted newest first.
 * Changing FromDate or ToDate starts a search unless a fetch is already running.
 * LoadModuleLogAsync checks the range, fetches through the cache proxy, merges with
 * GetOfflineProcessedData, flattens each dynamic row into a summary item, and rebuilds DisplayList
 * and DisplayListMaster. Selecting a row makes GetDisplayableList find the raw row in dynamicList
 * and expand its properties through GetSignatureOrDefaultDisplayItem and its list helpers. The
 * result then goes to OnSelectionComplete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.ModuleLogsOfflineConverter;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GartaTro.ViewModels
{
    public class StaffLogHistoryViewModel : BaseViewModel
    {
        private DateTime fromDate;
        public DateTime FromDate { 
            get => fromDate;
            set { 
                fromDate = value;
                NotifyPropertyChanged("FromDate");
                // The search is started without being awaited. While isLogFetching is set, a date
                // change only updates the value and does not queue another search.
                if(!this.isLogFetching) {
                    this.PerformModuleLogSearch();
                }
            } 
        }

        private DateTime toDate;
        public DateTime ToDate {
            get => toDate;
            set { 
                toDate = value; 
                NotifyPropertyChanged("ToDate");
                // In the constructor ToDate is set first, so this search runs while FromDate is
                // still default. It stops at the date check, and the FromDate assignment then runs
                // the real search.
                if(!this.isLogFetching) {
                    this.PerformModuleLogSearch();
                }
            } 
        }

        private Staff selectedStaffFilter;

        public Staff SelectedStaffFilter
        {
            get => selectedStaffFilter;
            set
            {
                selectedStaffFilter = value;
                // Passing a null or blank name leaves DisplayList as it is, because
                // FilterByStaffName ignores such names.
                FilterByStaffName(selectedStaffFilter?.StaffName);
            }
        }

        /// <summary>
        /// The setter ignores the assigned value and only raises the change notification. The
        /// DisplayList CollectionChanged handler assigns to it so that bindings re-read Count.
        /// </summary>
        public int ListItemCount {
            get => DisplayList.Count;
            set => NotifyPropertyChanged("ListItemCount");
        }

        private readonly ICacheProxy cacheProxy;
        private readonly ModuleLogOfflineConverter logOfflineConverter;
        private bool isLogFetching;

        public ICommand StaffSelectionCommand { get; set; }

        public ObservableCollection<InstructionDisplayModel> DisplayList { get; set; }

        public ObservableCollection<InstructionDisplayModel> DisplayListMaster { get; set; }

        public List<Staff> StaffList { get; set; }

        public ModuleModel SelectedModule { get; set; }

        /// <summary>
        /// Holds the raw dynamic rows from the last load. GetDisplayableList searches these rows,
        /// so a load must have finished before a row can be expanded.
        /// </summary>
        public List<System.Dynamic.ExpandoObject> dynamicList;
        /// <summary>
        /// Set by the view. It receives the expanded property list for a selected row.
        /// </summary>
        public Func<List<InstructionDisplayModel>, Task> OnSelectionComplete;

        public StaffLogHistoryViewModel(ModuleModel module, ICacheProxy cacheProxy, ContextHolder context, ModuleLogOfflineConverter logOfflineConverter)
        {
            SelectedModule = module;
            DisplayList = new ObservableCollection<InstructionDisplayModel>();
            DisplayList.CollectionChanged += (o, e) =>
            {
                ListItemCount = DisplayList?.Count ?? 0;
            };
            this.cacheProxy = cacheProxy;
            this.logOfflineConverter = logOfflineConverter;

            StaffSelectionCommand = new BlockingUIDelegateCommand<InstructionDisplayModel>((item) => OnStaffSelected(item));

            // The list is copied from the context and the localized "all" entry is added at the
            // end. Choosing that entry makes FilterByStaffName show every loaded item.
            StaffList = new List<Staff>(context.StaffList) { new Staff() { StaffName = Strings.Global_All } };

            ToDate = DateTime.Now;
            FromDate = DateTime.Now.AddHours(-168);
        }

        /// <summary>
        /// Looks up the full property set of the tapped summary row by its ModuleLogId and passes
        /// the result to the callback the view supplied.
        /// </summary>
        private async Task OnStaffSelected(InstructionDisplayModel item)
        {
            var displayableList = GetDisplayableList(item);
            await OnSelectionComplete?.Invoke(displayableList);
        }

        /// <summary>
        /// Rebuilds DisplayList from DisplayListMaster. The "all" entry copies every item, and any
        /// other name keeps only items whose StaffName matches exactly, case-sensitively. A null or
        /// blank name changes nothing.
        /// </summary>
        private void FilterByStaffName(string staffName)
        {
            if(!string.IsNullOrWhiteSpace(staffName)) {
                DisplayList?.Clear();
                if (staffName.Equals(Strings.Global_All))
                {
                    DisplayListMaster?.ToList().ForEach(x =>
                    {
                        DisplayList.Add(x);
                    });
                }
                else
                {
                    DisplayListMaster?.Where(x => x.StaffName.Equals(staffName)).ToList().ForEach(x =>
                    {
                        DisplayList.Add(x);
                    });
                }
            }
        }

        /// <summary>
        /// Shows the app-wide loader for the whole load. Because the loader is hidden only after
        /// the await, an exception in the load would leave it showing.
        /// </summary>
        private async Task PerformModuleLogSearch() {
            App.Instance.IsLoaderVisible = true;
            await this.LoadModuleLogAsync();
            App.Instance.IsLoaderVisible = false;
        }

        public Action<string> DisplayMessage;
        public async Task LoadModuleLogAsync()
        {

            // An unset date, or a start after the end, shows the message and leaves the current
            // lists unchanged.
            if (ToDate == default || FromDate == default || FromDate > ToDate)
            {
                DisplayMessage?.Invoke(Strings.StaffLogHistory_InValidDateMessage);
                return;
            }

            // The request asks only for page 0 and carries the full timestamps. The in-progress
            // merge and the cached-data filter later compare calendar dates only.
            var reqModel = new ModuleLogRequestModel()
            {
                SiteID = tokenStore.SiteId,
                ModuleID = SelectedModule.ModuleID,
                PageNo = 0,
                FromDateTime = FromDate,
                ToDateTime = ToDate,
                ClientID = tokenStore.ClientId
            };

            this.isLogFetching = true;

            var responseModel = await cacheProxy.FetchItemAsync<List<ModuleLogModel>>(Resource.DateWiseModuleLogs, SelectedModule.ModuleID, reqModel, true);
            // The flag is cleared right after the fetch, before the offline merge and the list
            // rebuild. A date change during those later steps can start a new search.
            this.isLogFetching = false;
            // A missing response counts as cached, so the merge filters by date itself instead of
            // trusting the server range.
            var fullList = await GetOfflineProcessedData(reqModel, responseModel?.Data, responseModel?.IsCached ?? true);
            dynamicList = fullList?.FirstOrDefault()?.DisplayOutputInstructions;

            var unSortedList = new List<InstructionDisplayModel>();

            dynamicList?.ForEach((item) =>
            {

                var staffKeyValuePair = new InstructionDisplayModel();

                // Each row is an ExpandoObject enumerated as key/value pairs. Only the staff,
                // created-on and module-log-ID keys feed the summary item, compared after trimming
                // and ignoring case.
                foreach (var valueReceived in item)
                {
                    if (valueReceived.Key.Trim().Equals(GlobalConstants.LoggingConstants.StaffString, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        // FieldName is filled only when the staff value is a string. StaffName
                        // takes the value's text whatever its type.
                        staffKeyValuePair.FieldName = valueReceived.Value is string ? valueReceived.Value.ToString() : string.Empty;
                        staffKeyValuePair.StaffName = valueReceived.Value?.ToString();
                    }
                    if (valueReceived.Key.Trim().Equals(GlobalConstants.LoggingConstants.CreatedOnString, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only a DateTime value is converted. It is formatted as local time, so
                        // the later sort parses it back from that local text.
                        staffKeyValuePair.FieldValue = valueReceived.Value is DateTime ? DateTime.Parse(valueReceived.Value.ToString()).ToLocalTime().ToString() : string.Empty;
                    }

                    if (valueReceived.Key.Trim().Equals(GlobalConstants.LoggingConstants.ModuleLogIDString, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                            staffKeyValuePair.ModuleLogId = valueReceived.Value.ToString();
                    }
                }
                unSortedList.Add(staffKeyValuePair);
            });
            // Sorted newest first by parsing the formatted created-on text. For example, rows
            // created at 09:00 and 14:00 on the same day are listed 14:00 first.
            var sortedList = unSortedList.OrderByDescending(x => DateTime.Parse(x.FieldValue));

            DisplayList.Clear();
            sortedList.ToList().ForEach(x =>
            {
                DisplayList.Add(x);
            });
            // The master copy holds the same item objects in a new collection. Re-applying the
            // current staff filter then narrows DisplayList again, so a chosen filter survives a
            // reload.
            DisplayListMaster = new ObservableCollection<InstructionDisplayModel>(DisplayList);
            FilterByStaffName(SelectedStaffFilter?.StaffName);
        }

        /// <summary>
        /// Returns the server or cached log list with locally held, unsynced logs appended to the
        /// first entry's DisplayOutputInstructions. When there is no response data, the local logs
        /// are returned instead.
        /// </summary>
        private async Task<List<ModuleLogModel>> GetOfflineProcessedData(ModuleLogRequestModel reqModel, List<ModuleLogModel> responseData, bool isOffline) {
            var inProgressModuleLogs = await this.cacheProxy.FetchItemAsync<List<ModuleLogModel>>(Resource.InProgressModuleLogs, reqModel.ModuleID);
            // Keeps logs whose local created date falls within the requested dates, inclusive,
            // that are not synced and whose status is Incomplete. With a range from the 3rd 15:00
            // to the 10th 09:00, a log made on the 10th at 20:00 is still kept, because only dates
            // are compared.
            var filteredModuleLogs = inProgressModuleLogs?.Data?.Where(c => c.CreatedOn.ToLocalTime().Date >= reqModel.FromDateTime.Date && c.CreatedOn.ToLocalTime().Date <= reqModel.ToDateTime.Date && !c.IsSynced && c.Status == (int)ModuleLogStatus.Incomplete)?.Select(x => x)?.ToList();
            if (!filteredModuleLogs.IsNullOrEmpty())
            {
                foreach (var log in filteredModuleLogs)
                {
                    if (string.IsNullOrWhiteSpace(log.Id))
                    {
                        // A log that has no server Id uses its OfflineID, so later lookups by ID
                        // still find a value.
                        log.Id = log.OfflineID;
                    }
                }
                filteredModuleLogs = this.logOfflineConverter.GetAllModuleLogsWithDyamicProperties(filteredModuleLogs);
            }
            List<ExpandoObject> filterDatewiseDisplayItem = null;
            if (isOffline)
            {
                // For cached data, instructions are filtered by their created-on entry to the same
                // inclusive date range. Entries without a created-on key are dropped.
                filterDatewiseDisplayItem = responseData?.FirstOrDefault()?.DisplayOutputInstructions?.Where(i =>
                    {
                        var dictioanaryValue = i as IDictionary<string, object>;
                        if (dictioanaryValue.ContainsKey(GlobalConstants.LoggingConstants.CreatedOnString))
                        {
                            DateTime createdOn = DateTime.Parse(dictioanaryValue[GlobalConstants.LoggingConstants.CreatedOnString].ToString())
                            .ToLocalTime().Date;
                            if (createdOn >= reqModel.FromDateTime.Date && createdOn <= reqModel.ToDateTime.Date)
                                return true;
                        }

                        return false;
                    })?.Select(i => i)?.ToList();
            }
            else
            {
                filterDatewiseDisplayItem = responseData?.FirstOrDefault()?.DisplayOutputInstructions;

                if (filteredModuleLogs != null)
                {
                    // For a live response, the in-progress instructions are cleared, so only the
                    // server's rows are merged. If the response is empty, the returned local log
                    // carries no instructions either.
                    filteredModuleLogs.FirstOrDefault()?.DisplayOutputInstructions?.Clear();
                }
            }
            if (responseData.IsNullOrEmpty())
                responseData = filteredModuleLogs;
            else
            {
                // Local rows are appended after the response rows. Ordering is applied later by
                // LoadModuleLogAsync.
                filteredModuleLogs?.FirstOrDefault()?.DisplayOutputInstructions?.ForEach(x => filterDatewiseDisplayItem?.Add(x));
                var previousModuleLog = responseData.FirstOrDefault();
                previousModuleLog.DisplayOutputInstructions = filterDatewiseDisplayItem;
            }
            return responseData;
        }

        /// <summary>
        /// Finds the first row whose module-log-ID key, matched exactly, has a value equal to the
        /// item's ModuleLogId, then converts that row's properties into display items. It returns
        /// an empty list when no row matches.
        /// </summary>
        public List<InstructionDisplayModel> GetDisplayableList(InstructionDisplayModel displayModel) {
            var instructionsList = new List<InstructionDisplayModel>();
            foreach (var list in this.dynamicList)
            {
                var pValue = list.FirstOrDefault(x => x.Key.Equals(GlobalConstants.LoggingConstants.ModuleLogIDString) && x.Value.ToString().Equals(displayModel.ModuleLogId));
                if (pValue.Value != null)
                {
                    foreach (var property in list)
                    {

                        // A signed-off-on value that parses to the default DateTime is treated as
                        // not signed and is skipped entirely.
                        if (property.Key.EndsWith(GlobalConstants.LoggingConstants.SignedOffOn, StringComparison.InvariantCultureIgnoreCase) && property.Value != null && DateTime.TryParse(property.Value.ToString(), out DateTime result))
                        {
                            if (result.Equals(default)){
                                continue;
                            }
                        }
                        // The ID itself and the companion date-type keys are left out. The
                        // date-type keys are read separately when a date field is formatted.
                        if (!property.Key.Equals(GlobalConstants.LoggingConstants.ModuleLogIDString, System.StringComparison.InvariantCultureIgnoreCase) &&
                        !property.Key.EndsWith(GlobalConstants.LoggingConstants.DateTypeString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            instructionsList.Add(GetSignatureOrDefaultDisplayItem(property, list));
                        }
                    }
                    break;
                }
            }
            return instructionsList;
        }

        /// <summary>
        /// Expects the value to be a list of lists of ExpandoObjects. Every property of every inner
        /// object, except date-type keys, becomes a child item. That object is passed as the
        /// sibling set, so date fields inside it find their own type key.
        /// </summary>
        private InstructionDisplayModel GetNestedListDisplayItem(KeyValuePair<string, object> property)
        {
            var displayModel = new InstructionDisplayModel();
            displayModel.listItems = new List<InstructionDisplayModel>();
            ((List<object>)property.Value).ForEach((nesteditems) =>
            {
                ((List<object>)nesteditems).ForEach((nestedValue) => {
                    (nestedValue as IDictionary<string, object>).ForEach((item) =>
                    {
                        if (!item.Key.EndsWith(GlobalConstants.LoggingConstants.DateTypeString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            displayModel.listItems.Add(GetSignatureOrDefaultDisplayItem(item, (ExpandoObject)nestedValue));
                        }
                    });
                });
            });
            displayModel.HasNext = displayModel.listItems?.Count > 0;
            displayModel.FieldName = property.Key;
            return displayModel;
        }

        /// <summary>
        /// Expands one level only: each entry of the ExpandoObject becomes a child whose value is
        /// its ToString text, so deeper objects show as type names.
        /// </summary>
        private InstructionDisplayModel GetNormalListDisplayItem(KeyValuePair<string, object> property)
        {
            var displayModel = new InstructionDisplayModel()
            {
                FieldName = property.Key,
                listItems = (property.Value as IDictionary<string, object>).Select(x => new InstructionDisplayModel { FieldName = x.Key, FieldValue = x.Value.ToString() }).ToList()
            };
            displayModel.HasNext = displayModel.listItems?.Count > 0;
            return displayModel;
        }

        /// <summary>
        /// The checks run in a fixed order: signature prefix, photo prefix, date prefix, plain
        /// list, ExpandoObject, and then plain text. A key matching an earlier prefix never reaches
        /// the later branches.
        /// </summary>
        private InstructionDisplayModel GetSignatureOrDefaultDisplayItem(KeyValuePair<string, object> property, ExpandoObject allProperties)
        {
            var displayModel = new InstructionDisplayModel();

            if (property.Key.StartsWith(GlobalConstants.LoggingConstants.SignatureString, System.StringComparison.OrdinalIgnoreCase))
            {
                var splittedValue = property.Key.Split('-');
                // The field name is the text after the last dash, so a key of the form X-Y-Z is
                // shown as Z.
                displayModel.FieldName = splittedValue.LastOrDefault();
                displayModel.SignatureData = property.Value?.ToString();
                displayModel.HasNext = true;
            }
            else if (property.Key.StartsWith(GlobalConstants.LoggingConstants.Photo, System.StringComparison.OrdinalIgnoreCase))
            {
                var splittedValue = property.Key.Split('-');
                displayModel.FieldName = splittedValue.LastOrDefault();
                // Photos may arrive as a list of objects, converted to strings here, or already as
                // a list of strings. Any other value leaves PhotoData unset while HasNext is still
                // true.
                var photoData = property.Value as List<object>;
                if (photoData != null)
                {
                    displayModel.PhotoData = photoData?.Select(x => x.ToString())?.ToList();
                }
                else
                {
                    var photoString = property.Value as List<string>;
                    if (photoString != null)
                    {
                        displayModel.PhotoData = photoString;
                    }
                }
                displayModel.HasNext = true;
            }
            else if (property.Key.StartsWith(GlobalConstants.LoggingConstants.DateString, System.StringComparison.OrdinalIgnoreCase))
            {
                var splittedValue = property.Key.Split('-');
                // The instruction name is the second dash-separated part. A third or later part
                // adds "-" plus the last part, so P-A-B becomes the field name A-B, while P-A
                // gives A and a key without dashes keeps its whole text.
                var instructionName = splittedValue.Length > 1 ? splittedValue[1] : splittedValue.LastOrDefault();
                var includetime = splittedValue.Length > 2 ? "-" + splittedValue.LastOrDefault() : string.Empty;
                displayModel.FieldName = instructionName + includetime;

                // The calendar type is a sibling key that starts with the instruction name and
                // ends with the date-type suffix, both compared case-sensitively.
                var calendarType = allProperties.FirstOrDefault(x => x.Key.StartsWith(instructionName) && x.Key.EndsWith(GlobalConstants.LoggingConstants.DateTypeString));

                if (calendarType.Value != null)
                {
                    if (calendarType.Value is long || calendarType.Value is int)
                    {
                        // An integer type picks short date, long time, or full local text. If the
                        // value does not parse as a date, FieldValue stays unset in this branch
                        // rather than empty.
                        var calendarDateType = long.Parse(calendarType.Value.ToString());
                        if (DateTime.TryParse(property.Value?.ToString(), out DateTime result))
                        {
                            if (calendarDateType == (int)DateType.IsDateOnly)
                            {
                                displayModel.FieldValue = result.ToLocalTime().ToShortDateString();
                            }
                            else if (calendarDateType == (int)DateType.IsTimeOnly)
                            {
                                displayModel.FieldValue = result.ToLocalTime().ToLongTimeString();
                            }
                            else
                            {
                                displayModel.FieldValue = result.ToLocalTime().ToString();
                            }
                        }
                    }
                    else
                    {
                        // Without an integer type, the value is shown as full local date-time
                        // text, or as empty when it does not parse.
                        displayModel.FieldValue = DateTime.TryParse(property.Value?.ToString(), out DateTime result) ? result.ToLocalTime().ToString() : string.Empty;
                    }
                }
                else
                {
                    displayModel.FieldValue = DateTime.TryParse(property.Value?.ToString(), out DateTime result) ? result.ToLocalTime().ToString() : string.Empty;
                }
            }
            else if (property.Value?.GetType() == typeof(List<object>))
            {
                // An exact type check: only a List<object> is expanded as nested rows, so other
                // list types fall through to the plain text branch.
                displayModel = GetNestedListDisplayItem(property);
            }
            else if (property.Value is ExpandoObject)
            {
                displayModel = GetNormalListDisplayItem(property);
            }
            else
            {
                displayModel.FieldName = property.Key;
                displayModel.FieldValue = property.Value?.ToString() ?? string.Empty;
            }
            return displayModel;
        }
    }
}
