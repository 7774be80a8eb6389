// Stand-in for the GartaTro backend REST API: the routes HttpApiService calls (matched case-insensitively),
// answering 200 with {IsSuccess, ReturnMessage, ErrorMessage, Data} from the data file and changing it, plus the
// notification hub's device registrations (/hub/registrations/{token}).
namespace Server
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Routing;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static class BackendRoutes
    {
        private const string RefrigerationDateFormat = "ddd, dd MMM, yyyy, HH:mm:ss";

        public static void Map(WebApplication app, Store store, Tokens tokens)
        {
            // Every API call carries the access token; its extension_* claims name the caller's site and client.
            var api = app.MapGroup("").AddEndpointFilter(async (context, next) =>
            {
                var payload = tokens.Verify(SignInRoutes.Bearer(context.HttpContext.Request));
                if (payload == null)
                {
                    return Reply(null, "Unauthorized: missing or invalid access token.", 401);
                }

                context.HttpContext.Items["token"] = payload;
                return await next(context);
            });

            api.MapGet("/moduleapi/Module/GetModuleByID/{id}", (string id) =>
                Read(store, () => store.List("Modules").FirstOrDefault(x => (string)x["ModuleID"] == id), "Module not found."));

            api.MapGet("/siteapi/SiteModule/GetAllModulesBySiteID/{siteId}", (string siteId, HttpContext http) => Read(store, () =>
            {
                var site = SiteId(siteId, http);
                return new JObject
                {
                    ["SiteID"] = site,
                    ["ModuleList"] = new JArray(store.List("Modules").Where(x => x["SiteIDs"].Values<int>().Contains(site))),
                };
            }));

            api.MapGet("/clientapi/ClientDeliveryType/GetAllDeliveryTypesByClientID/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "DeliveryTypes", clientId, http)));

            api.MapGet("/siteapi/SiteProductSupplier/GetAllSuppliersBySiteID/{siteId}", (string siteId, HttpContext http) => Read(store, () =>
                new JObject { ["SiteID"] = SiteId(siteId, http), ["SupplierList"] = BySite(store, "Suppliers", siteId, http) }));

            api.MapGet("/siteapi/SiteProductSupplier/GetAllProductsBySiteID/{siteId}", (string siteId, HttpContext http) => Read(store, () =>
                new JObject
                {
                    ["SiteID"] = SiteId(siteId, http),
                    ["ClientID"] = store.List("Sites").FirstOrDefault(x => (int)x["SiteID"] == SiteId(siteId, http))?["ClientID"],
                    ["ProductList"] = BySite(store, "Products", siteId, http),
                }));

            api.MapGet("/siteapi/SiteStaff/GetAllStaffsBySiteID/{siteId}", (string siteId, HttpContext http) =>
                Read(store, () => BySite(store, "Staff", siteId, http)));

            api.MapGet("/siteapi/SitePreference/GetPreferencesBySiteID/{siteId}", (string siteId, HttpContext http) =>
                Read(store, () => BySite(store, "SitePreferences", siteId, http).FirstOrDefault(), "No preferences for this site."));

            api.MapGet("/clientapi/ClientCustomList/GetCustomListByClientIDForMobileView/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "CustomLists", clientId, http)));

            api.MapGet("/siteapi/Site/GetSiteDetailBySiteID/{id}", (string id) =>
                Read(store, () => store.List("Sites").FirstOrDefault(x => (string)x["SiteID"] == id), "Site not found."));

            api.MapGet("/clientapi/Client/GetClientDetailByClientID/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "Clients", clientId, http).FirstOrDefault(), "Client not found."));

            api.MapGet("/clientapi/ClientProductSupplier/GetAllProductSupplierMappingsByClientID/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "ProductSupplierMappings", clientId, http)));

            api.MapGet("/RefrigerationAPI/Reason/GetAllReasonsByClientID/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "Reasons", clientId, http)));

            api.MapGet("/RefrigerationAPI/CorrectiveAction/GetAllCorrectiveActionsByClientID/{clientId}", (string clientId, HttpContext http) =>
                Read(store, () => ByClient(store, "CorrectiveActions", clientId, http)));

            api.MapGet("/refrigerationapi/Location/GetAllLocationDetailsBySiteID/{siteId}", (string siteId, HttpContext http) => Read(store, () =>
                new JObject { ["Results"] = new JArray(BySite(store, "Locations", siteId, http).Select(x => Unit(x, null, null))) }));

            api.MapGet("/refrigerationapi/Location/GetLocationDetailsByUnitID/{siteId}/{unitId}", (string siteId, string unitId, HttpContext http) =>
                Read(store, () => FindUnit(store, siteId, unitId, http, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow), "Unit not found."));

            api.MapGet("/refrigerationapi/Location/GetLocationDetailsByUnitID/{siteId}/{unitId}/{from}/{to}", (string siteId, string unitId, string from, string to, HttpContext http) =>
            {
                if (!DateTime.TryParseExact(from, RefrigerationDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var start) ||
                    !DateTime.TryParseExact(to, RefrigerationDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var end))
                {
                    return Reply(null, "Dates must look like \"" + RefrigerationDateFormat + "\".");
                }

                return Read(store, () => FindUnit(store, siteId, unitId, http, start, end), "Unit not found.");
            });

            api.MapGet("/TraceabilityAPI/Traceability/GetTraceabilityBySiteID/{siteId}", (string siteId, HttpContext http) =>
                Read(store, () => BySite(store, "Traceability", siteId, http)));

            api.MapPost("/TraceabilityAPI/Traceability/SaveTraceability", async (HttpContext http) =>
            {
                var body = await Body(http);
                lock (store.Gate)
                {
                    // The app sends no site: it is the caller's. Photos travel separately (UploadPhotos), names stay.
                    body.Remove("PhotoDataList");
                    body["SiteID"] = TokenInt(http, "extension_siteid");
                    var list = store.List("Traceability");
                    var id = (int?)body["TraceabilityID"] ?? 0;
                    if (id == 0)
                    {
                        body["TraceabilityID"] = id = store.NextId("Traceability", "TraceabilityID");
                        list.Add(body);
                    }
                    else
                    {
                        var existing = list.FirstOrDefault(x => (int)x["TraceabilityID"] == id);
                        if (existing == null)
                        {
                            return Reply(null, "Traceability record " + id + " not found.");
                        }

                        existing.Replace(body);
                    }

                    store.Save();
                    return Reply(id.ToString());
                }
            });

            api.MapPost("/modulelogapi/ModuleLog/CreateModuleLog", async (HttpContext http) =>
            {
                var body = await Body(http);
                lock (store.Gate)
                {
                    body.Remove("DisplayOutputInstructions");
                    if (((int?)body["SiteID"] ?? 0) == 0)
                    {
                        body["SiteID"] = TokenInt(http, "extension_siteid");
                    }

                    if (((int?)body["ClientID"] ?? 0) == 0)
                    {
                        body["ClientID"] = TokenInt(http, "extension_clientid");
                    }

                    if (Store.ParseTime(body["CreatedOn"]) is not DateTimeOffset created || created.Year < 2000)
                    {
                        body["CreatedOn"] = Store.Time(DateTime.UtcNow);
                    }

                    // A resent log (same OfflineID) replaces the one stored before and keeps its Id.
                    var logs = store.List("ModuleLogs");
                    var offlineId = (string)body["OfflineID"];
                    var existing = string.IsNullOrEmpty(offlineId) ? null : logs.FirstOrDefault(x => (string)x["OfflineID"] == offlineId);
                    var id = existing != null ? (string)existing["Id"] : (logs.Select(x => int.TryParse((string)x["Id"], out var n) ? n : 0).DefaultIfEmpty(1000).Max() + 1).ToString();
                    body["Id"] = id;
                    if (existing != null)
                    {
                        existing.Replace(body);
                    }
                    else
                    {
                        logs.Add(body);
                    }

                    store.Save();
                    return Reply(id);
                }
            });

            api.MapPost("/modulelogapi/ModuleLog/UpdateModuleLog", async (HttpContext http) =>
            {
                var body = await Body(http);
                lock (store.Gate)
                {
                    var id = (string)body["Id"];
                    var offlineId = (string)body["OfflineID"];
                    var log = store.List("ModuleLogs").FirstOrDefault(x =>
                        (!string.IsNullOrEmpty(id) && (string)x["Id"] == id) || (!string.IsNullOrEmpty(offlineId) && (string)x["OfflineID"] == offlineId));
                    if (log == null)
                    {
                        return Reply(null, "Module log not found.");
                    }

                    log["InstructionsOutput"] = body["InstructionsOutput"];
                    log["Status"] = body["Status"];
                    log["SignedOffBy"] = body["SignedOffBy"];
                    log["SignedOffOn"] = body["SignedOffOn"];
                    log["ModifiedBy"] = (string)body["ModifiedBy"] ?? (string)TokenOf(http)["name"];
                    log["ModifiedByID"] = body["ModifiedByID"];
                    log["ModifiedOn"] = Store.Time(DateTime.UtcNow);
                    store.Save();
                    return Reply((string)log["Id"]);
                }
            });

            api.MapPost("/modulelogapi/ModuleLog/GetAllModuleLogsByStatus", async (HttpContext http) =>
            {
                var request = await Body(http);
                return Read(store, () => new JArray(Logs(store, request, http).Where(x => (int?)x["Status"] == (int?)request["StatusID"])));
            });

            api.MapPost("/modulelogapi/ModuleLog/GetAllModuleLogsByDate", async (HttpContext http) =>
            {
                var request = await Body(http);
                var from = Store.ParseTime(request["FromDateTime"]) ?? DateTimeOffset.MinValue;
                var to = Store.ParseTime(request["ToDateTime"]) ?? DateTimeOffset.MaxValue;
                return Read(store, () =>
                {
                    // Inclusive by date, in the time zone the app sent its range in.
                    var logs = Logs(store, request, http).Where(x =>
                    {
                        var created = Store.ParseTime(x["CreatedOn"])?.ToOffset(from.Offset).Date;
                        return created >= from.Date && created <= to.Date;
                    }).Cast<JObject>().ToList();
                    return logs.Count == 0 ? new JArray() : new JArray(LogFlattener.Flatten(logs));
                });
            });

            api.MapGet("/NotificationAPI/Notification/GetAllNotificationsBySiteID/{siteId}", (string siteId, HttpContext http) =>
                Read(store, () =>
                {
                    FireDueReminders(store);
                    return BySite(store, "Notifications", siteId, http);
                }));

            api.MapDelete("/NotificationAPI/Notification/DismissNotification/{id}", (string id, HttpContext http) =>
            {
                lock (store.Gate)
                {
                    var notification = store.List("Notifications").FirstOrDefault(x => (string)x["NotificationID"] == id);
                    if (notification == null)
                    {
                        return Reply(null, "Notification not found.");
                    }

                    notification["IsDismissed"] = true;
                    notification["DismmisedOn"] = Store.Time(DateTime.UtcNow);
                    notification["DismissedBy"] = TokenOf(http)["name"];
                    store.Save();
                    return Reply(id);
                }
            });

            // Dismissing an alarm (reason, action, remarks); also the scheduler's callback, which brings a new alert.
            api.MapPost("/NotificationAPI/Notification/SaveNotification", async (HttpContext http) =>
            {
                var body = await Body(http);
                lock (store.Gate)
                {
                    var list = store.List("Notifications");
                    var id = (int?)body["NotificationID"] ?? 0;
                    var notification = list.FirstOrDefault(x => (int)x["NotificationID"] == id);
                    if (notification == null)
                    {
                        body["NotificationID"] = id = id > 0 ? id : store.NextId("Notifications", "NotificationID");
                        if (((int?)body["SiteID"] ?? 0) == 0)
                        {
                            body["SiteID"] = TokenInt(http, "extension_siteid");
                        }

                        list.Add(body);
                    }
                    else
                    {
                        foreach (var field in new[] { "ReasonID", "ReasonText", "ActionID", "ActionText", "Remarks", "IsDismissed", "DismmisedOn" })
                        {
                            notification[field] = body[field];
                        }

                        notification["DismissedBy"] = (string)body["DismissedBy"] ?? (string)TokenOf(http)["name"];
                        if ((bool?)body["IsDismissed"] == true && body["DismmisedOn"]?.Type is null or JTokenType.Null)
                        {
                            notification["DismmisedOn"] = Store.Time(DateTime.UtcNow);
                        }
                    }

                    store.Save();
                    return Reply(id.ToString());
                }
            });

            api.MapPost("/Schedulerapi/Scheduler/SaveSingleReminder", async (HttpContext http) =>
            {
                var body = await Body(http);
                lock (store.Gate)
                {
                    var id = store.NextId("Reminders", "ReminderID");
                    body["ReminderID"] = id;
                    body["Fired"] = false;
                    store.List("Reminders").Add(body);
                    store.Save();
                    return Reply(id.ToString());
                }
            });

            api.MapPost("/modulelogapi/ModuleLog/UploadPhotos", async (HttpContext http) =>
            {
                var body = await Body(http);
                var name = Path.GetFileName((string)body["FileName"] ?? string.Empty);
                if (name.Length == 0)
                {
                    return Reply(null, "FileName is missing.");
                }

                byte[] bytes;
                try
                {
                    bytes = Convert.FromBase64String((string)body["PhotoBase64Data"] ?? string.Empty);
                }
                catch (FormatException)
                {
                    return Reply(null, "PhotoBase64Data is not base64.");
                }

                Directory.CreateDirectory(Path.Combine(store.Folder, "photos"));
                await File.WriteAllBytesAsync(Path.Combine(store.Folder, "photos", name), bytes);
                return Reply(name);
            });

            api.MapGet("/modulelogapi/ModuleLog/DownloadPhoto/{fileName}", async (string fileName) =>
            {
                var file = Path.Combine(store.Folder, "photos", Path.GetFileName(fileName));
                return File.Exists(file) ? Reply(Convert.ToBase64String(await File.ReadAllBytesAsync(file))) : Reply(null, "Photo " + fileName + " not found.");
            });

            // The app's log file (FileData {FileName, FileBase64Data}), kept under a time-stamped name.
            api.MapPost("/LogAPI/FileLog/UploadToAzureBlob", async (HttpContext http) =>
            {
                var body = await Body(http);
                byte[] bytes;
                try
                {
                    bytes = Convert.FromBase64String((string)body["FileBase64Data"] ?? string.Empty);
                }
                catch (FormatException)
                {
                    return Reply(null, "FileBase64Data is not base64.");
                }

                var name = DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "-" + Path.GetFileName((string)body["FileName"] ?? "log.txt");
                Directory.CreateDirectory(Path.Combine(store.Folder, "logfiles"));
                await File.WriteAllBytesAsync(Path.Combine(store.Folder, "logfiles", name), bytes);
                return Reply(name);
            });

            // The notification hub: the app's platform push service registers and drops its device token.
            app.MapMethods("/hub/registrations/{token}", new[] { "PUT", "POST" }, (string token, HttpContext http) =>
            {
                var site = (string)tokens.Verify(SignInRoutes.Bearer(http.Request))?["extension_siteid"];
                lock (store.Gate)
                {
                    var list = store.List("DeviceRegistrations");
                    list.FirstOrDefault(x => (string)x["Token"] == token)?.Remove();
                    list.Add(new JObject { ["Token"] = token, ["SiteID"] = site, ["RegisteredOn"] = Store.Time(DateTime.UtcNow) });
                    store.Save();
                }

                return Reply(token);
            });

            app.MapDelete("/hub/registrations/{token}", (string token) =>
            {
                lock (store.Gate)
                {
                    var found = store.List("DeviceRegistrations").FirstOrDefault(x => (string)x["Token"] == token);
                    found?.Remove();
                    store.Save();
                    return found == null ? Reply(null, "Device not registered.") : Reply(token);
                }
            });

            app.MapGet("/privacy", () => Results.Content("<html><body><h1>Privacy policy</h1><p>GartaTro keeps the logs your site records.</p></body></html>", "text/html"));
            app.MapGet("/terms", () => Results.Content("<html><body><h1>Terms and conditions</h1><p>Use GartaTro for your site's food-safety records.</p></body></html>", "text/html"));
        }

        public static IResult Reply(JToken data, string error = null, int status = 200)
        {
            var envelope = new JObject
            {
                ["IsSuccess"] = error == null,
                ["ReturnMessage"] = string.Empty,
                ["ErrorMessage"] = error,
                ["Data"] = data,
            };
            return Results.Text(envelope.ToString(Formatting.None), "application/json", Encoding.UTF8, status);
        }

        private static IResult Read(Store store, Func<JToken> read, string notFound = null)
        {
            lock (store.Gate)
            {
                var data = read();
                return data == null && notFound != null ? Reply(null, notFound) : Reply(data);
            }
        }

        private static async Task<JObject> Body(HttpContext http)
        {
            return Store.Parse(await new StreamReader(http.Request.Body).ReadToEndAsync());
        }

        private static JObject TokenOf(HttpContext http)
        {
            return (JObject)http.Items["token"];
        }

        private static int TokenInt(HttpContext http, string claim)
        {
            return int.TryParse((string)TokenOf(http)[claim], out var value) ? value : 0;
        }

        private static int SiteId(string path, HttpContext http)
        {
            return int.TryParse(path, out var site) ? site : 0;
        }

        private static JArray BySite(Store store, string list, string siteId, HttpContext http)
        {
            var site = SiteId(siteId, http);
            return new JArray(store.List(list).Where(x => (int?)x["SiteID"] == site));
        }

        private static JArray ByClient(Store store, string list, string clientId, HttpContext http)
        {
            var client = int.TryParse(clientId, out var value) ? value : 0;
            return new JArray(store.List(list).Where(x => (int?)x["ClientID"] == client));
        }

        private static JToken[] Logs(Store store, JObject request, HttpContext http)
        {
            var site = ((int?)request["SiteID"] ?? 0) == 0 ? TokenInt(http, "extension_siteid") : (int)request["SiteID"];
            return store.List("ModuleLogs").Where(x => (int?)x["SiteID"] == site && (string)x["ModuleID"] == (string)request["ModuleID"]).ToArray();
        }

        private static JToken FindUnit(Store store, string siteId, string unitId, HttpContext http, DateTime from, DateTime to)
        {
            var unit = BySite(store, "Locations", siteId, http).FirstOrDefault(x => (string)x["UnitId"] == unitId);
            return unit == null ? null : Unit(unit, from, to);
        }

        // A cabinet as the app reads it: each sensor's Value is its latest reading; Readings only inside [from, to]
        // (none in the site-wide list).
        private static JObject Unit(JToken stored, DateTime? from, DateTime? to)
        {
            var unit = (JObject)stored.DeepClone();
            foreach (JObject sensor in unit["Sensors"] ?? new JArray())
            {
                var readings = (JArray)sensor["Readings"] ?? new JArray();
                sensor["Value"] = readings.LastOrDefault()?["Value"];
                sensor.Remove("Readings");
                if (from != null)
                {
                    sensor["Readings"] = new JArray(readings.Where(r =>
                    {
                        var time = Store.ParseTime(r["ReadingTime"])?.UtcDateTime;
                        return time >= from && time <= to;
                    }));
                }
            }

            return unit;
        }

        // A reminder whose time has passed becomes an alert for its site (what the scheduler's callback would bring).
        private static void FireDueReminders(Store store)
        {
            var due = store.List("Reminders").Where(x => (bool?)x["Fired"] != true && Store.ParseTime(x["Reminder"]?["ExecuteAt"]) <= DateTimeOffset.UtcNow).ToList();
            foreach (var reminder in due)
            {
                var details = reminder["Reminder"];
                var notifications = store.List("Notifications");
                var id = (int?)details["TaskID"] ?? 0;
                if (id <= 0 || notifications.Any(x => (int)x["NotificationID"] == id))
                {
                    id = store.NextId("Notifications", "NotificationID");
                }

                notifications.Add(new JObject
                {
                    ["NotificationID"] = id,
                    ["NotificationText"] = details["Description"],
                    ["NotificationTypeID"] = 1,
                    ["NotificationType"] = "Alert",
                    ["SiteID"] = details["SiteID"],
                    ["RaisedBy"] = details["CreatedBy"],
                    ["RaisedOn"] = details["ExecuteAt"],
                    ["IsDismissed"] = false,
                    ["DismmisedOn"] = null,
                    ["DismissedBy"] = null,
                    ["ReasonID"] = 0,
                    ["ReasonText"] = null,
                    ["ActionID"] = 0,
                    ["ActionText"] = null,
                    ["Remarks"] = null,
                    ["CabinetID"] = null,
                    ["CabinetName"] = null,
                });
                reminder["Fired"] = true;
            }

            if (due.Count > 0)
            {
                store.Save();
            }
        }
    }
}
