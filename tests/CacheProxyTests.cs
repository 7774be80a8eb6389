// The cache rules the jobs rest on (CacheProxy), driven through the first commit's own callers:
// cache-first and ignore-cache reads, results reaching ContextHolder, offline-to-online log id mapping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using GartaTro.Auth;
using GartaTro.BackgroundJobs;
using GartaTro.Cache;
using GartaTro.Enums;
using GartaTro.Models;
using GartaTro.ModuleLogsOfflineConverter;
using GartaTro.Modules;
using GartaTro.ViewModels;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace GartaTro.Tests
{
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }

    [Collection("App")]
    public class CacheProxyTests : IDisposable
    {
        private const int SiteId = 7;
        private const int ClientId = 3;

        private readonly FakeBackend backend = new FakeBackend();
        private readonly IJobScheduler<HttpRequestJob> scheduler;

        public CacheProxyTests()
        {
            var dataDir = Path.Combine(Path.GetTempPath(), "gartatro-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(dataDir);
            Platform.AppDataDirectory = dataDir;
            Environment.SetEnvironmentVariable("HOME", dataDir);
            Connectivity.NetworkAccess = NetworkAccess.Internet;

            new App();
            var builder = new AppContainerBuilder();
            builder.Register(c => new HttpClient(backend)).As<HttpClient>();
            builder.RegisterInstance(new SignedInStore()).As<ITokenStore>();
            App.DiContainer = builder.Build();

            // As App.OnStart does.
            App.DiContainer.Resolve<ICacheProxy>().RegisterMessageHandlers(MessagingCenter.Instance);
            scheduler = App.DiContainer.Resolve<IJobScheduler<HttpRequestJob>>();
            scheduler.Start();
        }

        public void Dispose()
        {
            scheduler.Stop();
            Connectivity.NetworkAccess = NetworkAccess.Internet;
        }

        [Fact]
        public async Task ModuleIsReadFromTheCacheOnceFetched()
        {
            var dashboard = App.DiContainer.Resolve<DashboardViewModel>();

            var first = await dashboard.GetInstructionsAsync("m1");
            var second = await dashboard.GetInstructionsAsync("m1");

            Assert.Equal(1, backend.Count("GET", "/moduleapi/Module/GetModuleByID/m1"));
            Assert.Single(first);
            Assert.Single(second);
            Assert.Equal("Cook", App.DiContainer.Resolve<ContextHolder>().CurrentModule.ModuleName);
        }

        [Fact]
        public async Task AlarmListIgnoresTheCacheAndFallsBackToItOffline()
        {
            var path = $"/NotificationAPI/Notification/GetAllNotificationsBySiteID/{SiteId}";

            var first = App.DiContainer.Resolve<NotificationAlarmsListViewModel>();
            await WaitFor(() => first.AlarmListItems?.Count == 1);
            var second = App.DiContainer.Resolve<NotificationAlarmsListViewModel>();
            await WaitFor(() => second.AlarmListItems?.Count == 1);
            Assert.Equal(2, backend.Count("GET", path));

            Connectivity.NetworkAccess = NetworkAccess.None;
            var offline = App.DiContainer.Resolve<NotificationAlarmsListViewModel>();
            await WaitFor(() => offline.AlarmListItems?.Count == 1);
            Assert.Equal(2, backend.Count("GET", path));
        }

        [Fact]
        public async Task SyncPutsTheSiteDataIntoTheContext()
        {
            var sync = App.DiContainer.Resolve<SyncingViewModel>();

            await WaitFor(() => sync.IsNextEnabled);

            var context = App.DiContainer.Resolve<ContextHolder>();
            Assert.Equal("Ann", context.StaffList.Single().StaffName);
            Assert.Equal("Cook", context.Modules.Single().ModuleName);
            Assert.Equal("F", context.CurrentPreferences.TemperatureType);
            Assert.Equal(SyncState.Complete, sync.SyncItems.Single(x => x.ItemName == "Staff").SyncState);
        }

        [Fact]
        public async Task LogStartedOfflineIsFinishedWithItsOnlineId()
        {
            var context = App.DiContainer.Resolve<ContextHolder>();
            var proxy = App.DiContainer.Resolve<ICacheProxy>();
            context.CurrentStaff = new Staff { StaffID = 5, StaffName = "Ann", SiteID = SiteId };
            context.CurrentModuleLog = new ModuleLogModel { InstructionsOutput = new List<InstructionLogModel>() };
            var logViewModel = App.DiContainer.Resolve<BaseInstructionViewModel>();
            logViewModel.CurrentModule = new ModuleModel { ModuleID = "m1", ModuleName = "Cook" };
            var inProgressRequest = new ModuleLogRequestModel { ModuleID = "m1", SiteID = SiteId, ClientID = ClientId, StatusID = 2 };

            // Partly saved while offline: kept in the in-progress list for the module.
            Connectivity.NetworkAccess = NetworkAccess.None;
            await logViewModel.CreateModuleLog(false);
            var inProgress = await proxy.FetchItemAsync<List<ModuleLogModel>>(Resource.InProgressModuleLogs, "m1", inProgressRequest, true);
            var offlineLog = inProgress.Data.Single();
            Assert.False(offlineLog.IsSynced);
            Assert.Equal(0, backend.Count("POST", "/modulelogapi/ModuleLog/CreateModuleLog"));

            // Back online: the queued log is posted and its online id is mapped to the offline one.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            var converter = App.DiContainer.Resolve<ModuleLogOfflineConverter>();
            await WaitFor(() => converter.GetModuleLogOnlineId(offlineLog.OfflineID).Result == "log-42");

            // Finished from the copy resumed offline (no Id yet): the update carries the online id.
            context.CurrentModuleLog = new ModuleLogModel { OfflineID = offlineLog.OfflineID, InstructionsOutput = new List<InstructionLogModel>() };
            await logViewModel.CreateModuleLog(true);
            await WaitFor(() => backend.Count("POST", "/modulelogapi/ModuleLog/UpdateModuleLog") == 1);
            var update = JsonConvert.DeserializeObject<ModuleLogModel>(backend.Body("POST", "/modulelogapi/ModuleLog/UpdateModuleLog"));
            Assert.Equal("log-42", update.Id);
            Assert.Equal(1, update.Status);

            Connectivity.NetworkAccess = NetworkAccess.None;
            inProgress = await proxy.FetchItemAsync<List<ModuleLogModel>>(Resource.InProgressModuleLogs, "m1", inProgressRequest, true);
            Assert.Empty(inProgress.Data);
        }

        private static async Task WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(100);
            }

            Assert.True(condition());
        }

        private class SignedInStore : ITokenStore
        {
            public string AuthenticationToken => "token";

            public string RefreshToken => "refresh";

            public int SiteId => CacheProxyTests.SiteId;

            public int ClientId => CacheProxyTests.ClientId;

            public int RoleId => GlobalConstants.AccessibleRoleId;

            public bool IsTokenValid() => true;

            public IDictionary<string, string> GetTokenData() => new Dictionary<string, string>();

            public void SaveTokens(string accessToken, string refreshToken)
            {
            }

            public void Clear()
            {
            }
        }

        // The backend's answers for the routes these tests reach; every request is kept.
        private class FakeBackend : HttpMessageHandler
        {
            private readonly List<(string Method, string Path, string Body)> requests = new List<(string, string, string)>();

            public int Count(string method, string path)
            {
                lock (requests)
                {
                    return requests.Count(r => r.Method == method && r.Path == path);
                }
            }

            public string Body(string method, string path)
            {
                lock (requests)
                {
                    return requests.Last(r => r.Method == method && r.Path == path).Body;
                }
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var path = request.RequestUri.AbsolutePath;
                var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                lock (requests)
                {
                    requests.Add((request.Method.Method, path, body));
                }

                var module = new { ModuleID = "m1", ModuleName = "Cook", Instruction = new[] { new { InstructionID = 1, InstructionName = "Temp", Order = 1 } } };
                object data = null;
                if (path.StartsWith("/moduleapi/Module/GetModuleByID/"))
                {
                    data = module;
                }
                else if (path.StartsWith("/siteapi/SiteModule/GetAllModulesBySiteID/"))
                {
                    data = new { SiteID = SiteId, ModuleList = new[] { module } };
                }
                else if (path.StartsWith("/siteapi/SiteStaff/GetAllStaffsBySiteID/"))
                {
                    data = new[] { new { StaffID = 5, StaffName = "Ann", SiteID = SiteId, Pin = "1234" } };
                }
                else if (path.StartsWith("/siteapi/SitePreference/GetPreferencesBySiteID/"))
                {
                    data = new { TemperatureType = "F", IsManualTemperature = true };
                }
                else if (path.StartsWith("/NotificationAPI/Notification/GetAllNotificationsBySiteID/"))
                {
                    data = new[] { new { NotificationID = 9, NotificationText = "Fridge too warm", NotificationTypeID = (int)NotificationsTypes.Alarm, RaisedOn = DateTime.UtcNow } };
                }
                else if (path == "/modulelogapi/ModuleLog/CreateModuleLog")
                {
                    data = "log-42";
                }
                else if (path == "/modulelogapi/ModuleLog/UpdateModuleLog")
                {
                    data = JsonConvert.DeserializeObject<ModuleLogModel>(body).Id;
                }

                var json = JsonConvert.SerializeObject(new { Data = data, IsSuccess = true });
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            }
        }
    }
}
