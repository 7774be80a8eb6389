// Stand-in for Microsoft.AppCenter: AppCenter.Start remembers the app secret and the services started.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }

        public static List<Type> Services { get; } = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
            Services.AddRange(services);
        }
    }
}
