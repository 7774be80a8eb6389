/*
 * Keeps a cached map from offline module log ids to online ids, and flattens module logs into
 * dynamic rows for display. A single-slot semaphore guards the map, so each read-modify-write of
 * the cached dictionary by one instance finishes before the next one starts. For display, each log
 * becomes one ExpandoObject under a single root model. GenerateLogPropertyAndValue chooses which
 * fields to write from the instruction type, and AddProperty and AddListProperty store them and
 * record each new key once in a menu list. Looped instructions go back through
 * GenerateLogPropertyAndValue once for each row, so nested loops produce nested row lists.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GartaTro.Cache;
using GartaTro.Enums;
using GartaTro.Logger;
using GartaTro.Models;
using GartaTro.Modules;

namespace GartaTro.ModuleLogsOfflineConverter
{
    /// <summary>
    /// Holds no per-call state apart from the semaphore, so one instance can serve many calls, and
    /// each call to the flattening method builds its own expandos and menu list.
    /// </summary>
    public class ModuleLogOfflineConverter
    {
        /// <summary>
        /// Both id-map methods read and write the whole dictionary through this storage under the
        /// single GlobalModuleLogsIdMapper key.
        /// </summary>
        private readonly ICacheStorage cacheStorage;
        private readonly ILoggerService logService;
        /// <summary>
        /// Serializes the id-map methods of this instance only, because each instance creates its
        /// own semaphore.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim semaphore;

        public ModuleLogOfflineConverter(ICacheStorage cacheStorage, ILoggerService logService)
        {
            this.cacheStorage = cacheStorage;
            this.logService = logService;
            // An initial and maximum count of 1 makes the semaphore work as an async mutex, so at
            // most one caller at a time can be between WaitAsync and Release.
            this.semaphore = new System.Threading.SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Adds or replaces one mapping and saves the whole map again; if either id is null, empty
        /// or whitespace, it returns without touching the cache.
        /// </summary>
        public async Task UpdateModuleLogOfflineWithOnlineId(string offlineId, string onlineId)
        {
            if (string.IsNullOrWhiteSpace(offlineId) || string.IsNullOrWhiteSpace(onlineId))
            {
                return;
            }

            // The lock covers both the read and the save, so two updates in flight cannot each
            // load the old map and overwrite the other's new entry.
            await this.semaphore.WaitAsync();
            try
            {
                IDictionary<string, string> idMap = await this.GetModuleLogOfflineOnlineIdMapper();

                // When the cache gives back no map, start an empty one so that the first mapping
                // can still be saved.
                if (idMap == null)
                {
                    idMap = new Dictionary<string, string>();
                }

                // The indexer overwrites an existing entry for the same offline id, where Add
                // would throw on a duplicate key.
                idMap[offlineId] = onlineId;

                await this.cacheStorage.SaveAsync<IDictionary<string, string>>(GlobalConstants.CacheKey.GlobalModuleLogsIdMapper, idMap);
            }
            catch (Exception ex)
            {
                // Failures are logged and then swallowed, so the caller's task completes normally
                // even when nothing was saved; with a null logger the failure passes silently.
                this.logService?.LogException(ex);
            }
            finally
            {
                // Releasing in finally keeps a thrown cache error from leaving the count at zero,
                // which would block every later call on this instance.
                this.semaphore.Release();
            }
        }

        /// <summary>
        /// Returns the mapped online id, or an empty string when the map is missing, the id is not
        /// in it, or the lookup throws.
        /// </summary>
        public async Task<string> GetModuleLogOnlineId(string offlineId)
        {
            string onlineId = string.Empty;

            await this.semaphore.WaitAsync();
            try
            {
                var idMap = await this.GetModuleLogOfflineOnlineIdMapper();

                // On a miss, TryGetValue sets onlineId to null, not to the empty string it started
                // with; the null-conditional skips the lookup entirely when no map is cached.
                idMap?.TryGetValue(offlineId, out onlineId);
            }
            catch (Exception ex)
            {
                this.logService?.LogException(ex);
            }
            finally
            {
                this.semaphore.Release();
            }

            // Turns the null from a miss into the empty string that callers get in every not-found
            // case.
            return onlineId ?? string.Empty;
        }

        /// <summary>
        /// Takes no lock itself, so callers must already hold the semaphore for their
        /// read-modify-write to stay atomic.
        /// </summary>
        private async Task<IDictionary<string, string>> GetModuleLogOfflineOnlineIdMapper()
        {
            return await this.cacheStorage.GetByKeyAsync<IDictionary<string, string>>(GlobalConstants.CacheKey.GlobalModuleLogsIdMapper);
        }
        /// <summary>
        /// Merges all the logs into one root model and returns it as a single-element list. The
        /// module and site fields come only from the first log, and each log adds one row to
        /// DisplayOutputInstructions. An empty input leaves the root null, so the list then holds
        /// one null element.
        /// </summary>
        public List<ModuleLogModel> GetAllModuleLogsWithDyamicProperties(List<ModuleLogModel> moduleLogModels)
        {
            
            ModuleLogModel rootModuleLogModel = null;
            List<string> listDynamicMenu = new List<string>();

            foreach (ModuleLogModel moduleLogModel in moduleLogModels)
            {
                // One expando per log becomes one display row, whatever number of instructions the
                // log has.
                dynamic expando = new ExpandoObject();

                if (rootModuleLogModel == null)
                {
                    rootModuleLogModel = new ModuleLogModel();
                    rootModuleLogModel.ModuleID = moduleLogModel.ModuleID;
                    rootModuleLogModel.ModuleName = moduleLogModel.ModuleName;
                    rootModuleLogModel.SiteID = moduleLogModel.SiteID;
                    rootModuleLogModel.DisplayOutputInstructions = new List<ExpandoObject>();
                }

                // All instructions of a log write into the same expando, so a later instruction
                // that produces the same property name replaces the earlier value.
                foreach (var instructionOutputLogModel in moduleLogModel.InstructionsOutput)
                {
                    GenerateLogPropertyAndValue(instructionOutputLogModel, expando, listDynamicMenu);

                    // The five log-level fields are written inside the instruction loop, so a log
                    // with no instructions gets none of them, while its empty expando is still
                    // added as a row.
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.StaffString, moduleLogModel.CreatedBy);
                    // Names for date fields are built as the DateString constant, a hyphen and the
                    // field label, which is the same pattern the instruction-level date fields
                    // use.
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + GlobalConstants.LoggingConstants.CreatedOn, moduleLogModel.CreatedOn);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.SignedOffBy, moduleLogModel.SignedOffBy);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + GlobalConstants.LoggingConstants.SignedOffOn, moduleLogModel.SignedOffOn);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.ModuleLogID, moduleLogModel.Id);
                }

                // The row is added even when it is empty, so the number of rows always matches the
                // number of input logs.
                rootModuleLogModel.DisplayOutputInstructions.Add(expando);
            }

            return new List<ModuleLogModel> { rootModuleLogModel };
        }

        /// <summary>
        /// Picks the fields to show by comparing InstructionTypeID with the enum values cast to
        /// int; each case writes one or more named properties through AddProperty or
        /// AddListProperty.
        /// </summary>
        private void GenerateLogPropertyAndValue(InstructionLogModel instructionOutputLogModel, ExpandoObject expando, List<string> listDynamicMenu)
        {
            switch (instructionOutputLogModel.InstructionTypeID)
            {
                case (int)InstructionTypeEnum.VISUALEXAM:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Title);
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName + " - " + GlobalConstants.LoggingConstants.CorrectiveActionsDescriptions, instructionOutputLogModel.Description);
                    break;
                case (int)InstructionTypeEnum.DATETIME:
                    // The value is parsed only against the exact DateTimeInstructionDateFormat in
                    // the invariant culture; on success it is reformatted with ISODateFormat, and
                    // on failure the raw string is stored unchanged.
                    var isDateTimeParsed = DateTime.TryParseExact(instructionOutputLogModel.Value, GlobalConstants.LoggingConstants.DateTimeInstructionDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime outputDateTime);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + instructionOutputLogModel.InstructionName, isDateTimeParsed ? outputDateTime.ToString(GlobalConstants.LoggingConstants.ISODateFormat) : instructionOutputLogModel.Value);

                    // The date type changes only when exactly one flag is true and the other is
                    // false. For example, IsDateOnly true with IsTimeOnly false gives IsDateOnly,
                    // while both true or both false keep IsDateTime.
                    int dateOption = (int)DateType.IsDateTime;

                    if (instructionOutputLogModel.IsDateOnly == true && instructionOutputLogModel.IsTimeOnly == true)
                    {
                        dateOption = (int)DateType.IsDateTime;
                    }

                    if (instructionOutputLogModel.IsDateOnly == true && instructionOutputLogModel.IsTimeOnly == false)
                    {
                        dateOption = (int)DateType.IsDateOnly;
                    }
                    if (instructionOutputLogModel.IsDateOnly == false && instructionOutputLogModel.IsTimeOnly == true)
                    {
                        dateOption = (int)DateType.IsTimeOnly;
                    }

                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName + "-" + GlobalConstants.LoggingConstants.DateTypeString, dateOption);
                    break;
                case (int)InstructionTypeEnum.CHECKIN:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.DeliveryType);
                    break;
                case (int)InstructionTypeEnum.COUNTER:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Value);
                    break;
                case (int)InstructionTypeEnum.SELECT:
                case (int)InstructionTypeEnum.SELECTCORRECTIVEACTION:
                case (int)InstructionTypeEnum.SELECTVERIFY:
                // These four selection-style types all show the chosen item's Title under the
                // instruction name.
                case (int)InstructionTypeEnum.ClearContaminatedSurfaceArea:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Title);
                    break;
                case (int)InstructionTypeEnum.PRODUCTSELECTION:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.ProductName);
                    break;
                case (int)InstructionTypeEnum.SIGN:
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.SignatureString + "-" + instructionOutputLogModel.InstructionName, instructionOutputLogModel.Image);
                    break;
                case (int)InstructionTypeEnum.SORTAREASELECTION:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Title);
                    break;
                case (int)InstructionTypeEnum.SUPPLIERSELECTION:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.SupplierName);
                    break;
                case (int)InstructionTypeEnum.THERMOMETERINPUT:
                    // Appends a unit suffix straight onto the value, so a reading "4" with Celsius
                    // becomes "4" followed by the Celcius constant, and any other TemperatureType
                    // gets the Fahrenheit suffix.
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Value + (instructionOutputLogModel.TemperatureType == (int)TemperatureUnit.Celsius ? GlobalConstants.LoggingConstants.Celcius : GlobalConstants.LoggingConstants.Fahrenheit));
                    break;
                case (int)InstructionTypeEnum.TIMERINPUT:
                    // Start and end are each written with a matching date-type companion key, both
                    // set to IsDateTime. The start is converted to UTC here, while the end value
                    // is passed on as it is stored.
                    int timeLogOption = (int)DateType.IsDateTime;
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + instructionOutputLogModel.InstructionName + " " + GlobalConstants.LoggingConstants.TimerStart, instructionOutputLogModel.StartTime.ToUniversalTime());
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName + " " + GlobalConstants.LoggingConstants.TimerStart + "-" + GlobalConstants.LoggingConstants.DateTypeString, timeLogOption);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + instructionOutputLogModel.InstructionName + " " + GlobalConstants.LoggingConstants.TimerEnd, instructionOutputLogModel.DateTime);
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName + " " + GlobalConstants.LoggingConstants.TimerEnd + "-" + GlobalConstants.LoggingConstants.DateTypeString, timeLogOption);

                    break;
                case (int)InstructionTypeEnum.DBQUESTION:
                    // The answer list goes to AddListProperty, which turns it into a Yes/No map
                    // keyed by item title.
                    AddListProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.List, (int)InstructionTypeEnum.DBQUESTION);
                    break;
                case (int)InstructionTypeEnum.PHOTO:
                    AddListProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.Photo + "-" + instructionOutputLogModel.InstructionName, instructionOutputLogModel.PhotoNames, (int)InstructionTypeEnum.PHOTO);
                    break;
                case (int)InstructionTypeEnum.NUMBERTEXTENTRY:
                    AddProperty(expando, listDynamicMenu, instructionOutputLogModel.InstructionName, instructionOutputLogModel.Value);
                    break;
                // These keys are fixed and not prefixed with the instruction name, so a second
                // NewBatch instruction in the same log overwrites the first one's values.
                case (int)InstructionTypeEnum.NewBatch:
                    int nubdTypeLogOption = (int)DateType.IsDateOnly;
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.Name, instructionOutputLogModel.ProductName);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + GlobalConstants.LoggingConstants.NUBD, instructionOutputLogModel.NUBD);
                    AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.NUBD + "-" + GlobalConstants.LoggingConstants.DateTypeString, nubdTypeLogOption);

                    // Batch number, OUBD and photos are written only for an existing batch, and
                    // each one only when it is present.
                    if (instructionOutputLogModel.IsExisting == true)
                    {
                        if (!string.IsNullOrEmpty(instructionOutputLogModel.BatchNumber))
                        {
                            AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.BatchNumber, instructionOutputLogModel.BatchNumber);
                        }

                        if (instructionOutputLogModel.OUBD != null)
                        {
                            int oubdTypeLogOption = (int)DateType.IsDateOnly;

                            AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.DateString + "-" + GlobalConstants.LoggingConstants.OUBD, instructionOutputLogModel.OUBD);
                            AddProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.OUBD + "-" + GlobalConstants.LoggingConstants.DateTypeString, oubdTypeLogOption);
                        }

                        if (instructionOutputLogModel.PhotoNames != null && instructionOutputLogModel.PhotoNames.Count > 0)
                        {
                            // Existing-batch photos go under a "Photo-Photo" key, so they do not
                            // depend on the instruction name.
                            AddListProperty(expando, listDynamicMenu, GlobalConstants.LoggingConstants.Photo + "-" + GlobalConstants.LoggingConstants.Photo, instructionOutputLogModel.PhotoNames, (int)InstructionTypeEnum.PHOTO);
                        }
                    }

                    break;
                default:
                    // Any other type gives output only when it carries looped rows; a null
                    // instruction name falls back to the LoopedInstruction constant as the key.
                    if (instructionOutputLogModel.LoopedInstructions != null)
                    {
                        AddLoopedInstructionProperty(instructionOutputLogModel.LoopedInstructions, expando, instructionOutputLogModel.InstructionName == null ? GlobalConstants.LoggingConstants.LoopedInstruction : instructionOutputLogModel.InstructionName, listDynamicMenu);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets or replaces one key on the row. A null value is skipped entirely, so the key is
        /// neither added to the row nor listed in the menu.
        /// </summary>
        private void AddProperty(ExpandoObject expando, List<string> listDynamicMenu, string propertyName, dynamic propertyValue)
        {
            var _expando = (IDictionary<string, object>)expando;

            if (propertyValue != null)
            {
                if (_expando.ContainsKey(propertyName))
                {
                    _expando[propertyName] = propertyValue;
                }
                else
                {
                    _expando.Add(propertyName, propertyValue);
                }

                // The Where/Select/FirstOrDefault chain returns the menu list itself when the name
                // is already there and null otherwise, so it works as a contains check and keeps
                // names in first-seen order.
                if (listDynamicMenu.Where(menu => menu.Equals(propertyName)).Select(menu => listDynamicMenu).FirstOrDefault() == null)
                {
                    listDynamicMenu.Add(propertyName);
                }
            }
        }

        /// <summary>
        /// Only the DBQUESTION and PHOTO type ids are handled; any other id leaves the row and the
        /// menu unchanged.
        /// </summary>
        private void AddListProperty(ExpandoObject expando, List<string> listDynamicMenu, string propertyName, dynamic propertyValue, int intInstructionTypeID)
        {
            var _expando = (IDictionary<string, object>)expando;

            if (intInstructionTypeID == (int)InstructionTypeEnum.DBQUESTION)
            {
                var _dataSource = propertyValue as List<CustomListItemModel>;
                var _AnswerList = new ExpandoObject() as IDictionary<string, Object>;

                foreach (CustomListItemModel item in _dataSource)
                {
                    // Each answer is keyed by its item title, and a Value of false maps to No
                    // while any other value maps to Yes; a repeated title makes Add throw.
                    _AnswerList.Add(item.Title, item.Value == false ? GlobalConstants.LoggingConstants.No : GlobalConstants.LoggingConstants.Yes);
                }

                //Don't include in the Concatenation if there is no answers
                if (_AnswerList.Count > 0)
                {
                    if (_expando.ContainsKey(propertyName))
                    {
                        _expando[propertyName] = _AnswerList;
                    }
                    else
                    {
                        _expando.Add(propertyName, _AnswerList);
                    }

                    if (listDynamicMenu.Where(menu => menu.Equals(propertyName)).Select(menu => listDynamicMenu).FirstOrDefault() == null)
                    {
                        listDynamicMenu.Add(propertyName);
                    }
                }
            }

            if (intInstructionTypeID == (int)InstructionTypeEnum.PHOTO)
            {
                // A null or non-string photo list is skipped, but an empty list is still stored
                // and listed, unlike the DBQUESTION branch.
                var _PhotoList = propertyValue as List<string>;

                if (_PhotoList != null)
                {
                    if (_expando.ContainsKey(propertyName))
                    {
                        _expando[propertyName] = _PhotoList;
                    }
                    else
                    {
                        _expando.Add(propertyName, _PhotoList);
                    }

                    if (listDynamicMenu.Where(menu => menu.Equals(propertyName)).Select(menu => listDynamicMenu).FirstOrDefault() == null)
                    {
                        listDynamicMenu.Add(propertyName);
                    }
                }
            }
        }
        /// <summary>
        /// Each inner list is one row and gets its own expando, filled by calling
        /// GenerateLogPropertyAndValue for each row instruction. A fresh menu list is made for each
        /// row instruction and then dropped, so names inside rows never reach the outer menu.
        /// </summary>
        private void AddLoopedInstructionProperty(List<List<InstructionLogModel>> List, ExpandoObject expando, string Property, List<string> listDynamicMenu)
        {
            var _loopedInstructionlist = new List<dynamic>();

            foreach (List<InstructionLogModel> rowDataList in List)
            {
                dynamic rowExpando = new ExpandoObject();

                foreach (InstructionLogModel rowData in rowDataList)
                {
                    var rowDynamicMenu = new List<string>();
                    GenerateLogPropertyAndValue(rowData, rowExpando, rowDynamicMenu);
                }

                _loopedInstructionlist.Add(rowExpando);
            }

            var _expando = (IDictionary<string, object>)expando;
            // The value under the key is a list of row-lists, and each looped instruction appends
            // one entry to it. For example, two looped instructions named "Checks" with 2 and 3
            // rows give a list holding a 2-row list and a 3-row list.
            if (_expando.ContainsKey(Property))
            {
                (_expando[Property] as IList<object>).Add(_loopedInstructionlist);
            }
            else
            {
                // A List<dynamic> is a List<object> at runtime, so the following cast to
                // IList<object> succeeds, and later appends to the same key find a list.
                var _list = new List<dynamic>();
                _expando.Add(Property, _list);
                (_expando[Property] as IList<object>).Add(_loopedInstructionlist);
            }
        }
    }
}
