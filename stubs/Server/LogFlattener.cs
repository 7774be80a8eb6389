// Stand-in for the backend's log-history view: the same flattening the app's
// ModuleLogOfflineConverter.GetAllModuleLogsWithDyamicProperties does offline (one dictionary per log,
// all under one module log), keyed by InstructionTypeID as the app's InstructionTypeEnum maps them.
namespace Server
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    public static class LogFlattener
    {
        public static JObject Flatten(List<JObject> logs)
        {
            var first = logs[0];
            var root = new JObject
            {
                ["ModuleID"] = first["ModuleID"],
                ["ModuleName"] = first["ModuleName"],
                ["SiteID"] = first["SiteID"],
                ["DisplayOutputInstructions"] = new JArray(),
            };

            foreach (var log in logs)
            {
                var row = new JObject();
                foreach (JObject instruction in log["InstructionsOutput"] as JArray ?? new JArray())
                {
                    Add(row, instruction);
                    Set(row, "Staff", log["CreatedBy"]);
                    Set(row, "Date-Created On", log["CreatedOn"]);
                    Set(row, "SignedOff By", log["SignedOffBy"]);
                    Set(row, "Date-SignedOff On", log["SignedOffOn"]);
                    Set(row, "ModuleLogID", log["Id"]);
                }

                ((JArray)root["DisplayOutputInstructions"]).Add(row);
            }

            return root;
        }

        private static void Add(JObject row, JObject log)
        {
            var name = (string)log["InstructionName"];
            switch ((int?)log["InstructionTypeID"] ?? 0)
            {
                case 14: // CorrectiveActionList (VISUALEXAM)
                    Set(row, name, log["Title"]);
                    Set(row, name + " - Descriptions", log["Description"]);
                    break;
                case 7: // DateTime
                    DateTime.TryParseExact((string)log["Value"], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var value);
                    Set(row, "Date-" + name, value.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                    var dateOnly = (bool?)log["IsDateOnly"];
                    var timeOnly = (bool?)log["IsTimeOnly"];
                    Set(row, name + "-DateType", dateOnly == true && timeOnly == false ? 1 : dateOnly == false && timeOnly == true ? 2 : 3);
                    break;
                case 1: // DeliveryType (CHECKIN)
                    Set(row, name, log["DeliveryType"]);
                    break;
                case 17: // TraceabilityStatus (COUNTER)
                case 5: // EntryField (NUMBERTEXTENTRY)
                    Set(row, name, log["Value"]);
                    break;
                case 4: // CustomList (SELECTCORRECTIVEACTION)
                case 15: // NormalList (SELECT)
                    Set(row, name, log["Title"]);
                    break;
                case 3: // ProductList
                    Set(row, name, log["ProductName"]);
                    break;
                case 9: // Signature
                    Set(row, "Signature-" + name, log["Image"]);
                    break;
                case 2: // SupplierList
                    Set(row, name, log["SupplierName"]);
                    break;
                case 8: // Temperature: 0 is Celsius, anything else (also none) Fahrenheit, as in the app
                    Set(row, name, (string)log["Value"] + ((int?)log["TemperatureType"] == 0 ? "°C" : "°F"));
                    break;
                case 12: // Timer
                    Set(row, "Date-" + name + " Start", Store.ParseTime(log["StartTime"]) is DateTimeOffset start ? Store.Time(start.UtcDateTime) : log["StartTime"]);
                    Set(row, name + " Start-DateType", 3);
                    Set(row, "Date-" + name + " End", log["DateTime"]);
                    Set(row, name + " End-DateType", 3);
                    break;
                case 13: // YesNoList (DBQUESTION): {Title: "Yes"/"No"}, left out when empty
                    var answers = new JObject();
                    foreach (var item in log["List"] as JArray ?? new JArray())
                    {
                        answers[(string)item["Title"]] = (bool?)item["Value"] == false ? "No" : "Yes";
                    }

                    if (answers.Count > 0)
                    {
                        row[name] = answers;
                    }

                    break;
                case 19: // Photo
                    Set(row, "Photo-" + name, log["PhotoNames"]);
                    break;
                case 18: // NewExistingProduct (NewBatch)
                    Set(row, "Name", log["ProductName"]);
                    Set(row, "Date-NUBD", log["NUBD"]);
                    Set(row, "NUBD-DateType", 1);
                    if ((bool?)log["IsExisting"] == true)
                    {
                        if (!string.IsNullOrEmpty((string)log["BatchNumber"]))
                        {
                            Set(row, "Batch", log["BatchNumber"]);
                        }

                        if (log["DateTime"]?.Type is JTokenType.String or JTokenType.Date)
                        {
                            Set(row, "Date-OUBD", log["OUBD"]);
                            Set(row, "OUBD-DateType", 1);
                        }

                        if (log["PhotoNames"] is JArray photos && photos.Count > 0)
                        {
                            Set(row, "Photo-Photo", photos);
                        }
                    }

                    break;
                default: // Loop and the rest: the looped rows, nested as the app nests them
                    if (log["LoopedInstructions"] is JArray rounds)
                    {
                        var nested = new JArray();
                        foreach (var round in rounds)
                        {
                            var roundRow = new JObject();
                            foreach (JObject child in round as JArray ?? new JArray())
                            {
                                Add(roundRow, child);
                            }

                            nested.Add(roundRow);
                        }

                        var key = name ?? "LoopedInstruction";
                        if (!(row[key] is JArray all))
                        {
                            row[key] = all = new JArray();
                        }

                        all.Add(nested);
                    }

                    break;
            }
        }

        // A value is added (or replaces the earlier one) only when it is not null.
        private static void Set(JObject row, string key, JToken value)
        {
            if (value != null && value.Type != JTokenType.Null)
            {
                row[key] = value.DeepClone();
            }
        }
    }
}
