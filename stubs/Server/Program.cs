// Stand-in for the GartaTro backend and its sign-in service in one process:
//   dotnet run --project stubs/Server -- [--data DIR] [--account store|other] [--urls URLS] [--token-lifetime SECONDS]
// Defaults: http://127.0.0.1:5080 (API) and http://127.0.0.1:5081 (sign-in), both serving every route; data in
// <temp>/gartatro-server; account "store" (or env GARTATRO_ACCOUNT); access tokens live 90 s.
namespace Server
{
    using System;
    using System.IO;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Logging;

    public static class ServerApp
    {
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080", "http://127.0.0.1:5081");
            }

            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var folder = Path.GetFullPath(builder.Configuration["data"] ?? Path.Combine(Path.GetTempPath(), "gartatro-server"));
            var store = new Store(folder);
            var tokens = new Tokens(folder);

            var app = builder.Build();

            // Never an empty answer or a 500: a failure comes back inside the envelope (the app retries anything else).
            app.Use(async (context, next) =>
            {
                try
                {
                    await next(context);
                }
                catch (Exception e) when (!context.Response.HasStarted)
                {
                    app.Logger.LogError(e, "{Path} failed", context.Request.Path);
                    await BackendRoutes.Reply(null, e.Message).ExecuteAsync(context);
                }
            });

            BackendRoutes.Map(app, store, tokens);
            SignInRoutes.Map(app, store, tokens);
            app.Logger.LogInformation("Data folder: {Folder}", folder);
            return app;
        }

        public static void Main(string[] args)
        {
            Build(args).Run();
        }
    }
}
