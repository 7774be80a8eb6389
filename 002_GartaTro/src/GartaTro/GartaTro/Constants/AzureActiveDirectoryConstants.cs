namespace GartaTro.Constants
{
    /// <summary>
    /// Integration step for  ADB for  login/authentication
    /// </summary>
    public class AzureActiveDirectoryConstants
    {
        /// <summary>
        /// ADB domain, for example: http://azureadb2ctest.contoso.com
        /// </summary>
        public const string AdbDomain = "";

        /// <summary>
        /// ADB local host, for example: http://localhost:8081/HelloOauthWorld/?code=
        /// </summary>
        public const string HostNameIP = "";

        /// <summary>
        /// ADB local reply host, for example: XXXXXXXX://XXXXXX/?code=
        /// </summary>
        public const string FinalHostNameIP = "";

        /// <summary>
        /// ADB client Id, for example: XXXXXXXXXXXXXXXXXXXXXXX
        /// </summary>
        public const string ClientId = "";

        /// <summary>
        /// ADB client secret, for example: XXXXXXXXXXXXXXXXXXXXXXX
        /// </summary>
        public const string ClientSecret = "";

        /// <summary>
        /// key items matching JSON config file
        /// </summary>
        public class ConfigKeys
        {
            /// <summary>
            /// ADB discovery string key, for example: domain should be azureadb2ctest.contoso.com:
            /// </summary>
            public const string DiscoveryStringKey = "service_auth_discovery";

            /// <summary>
            /// ADB local reply host String Key: for example: XXXXXXXX://XXXXXX/?code
            /// </summary>
            public const string FinalHostNameIPKey = "host_reply_url";

            /// <summary>
            /// ADB client Id Key,  for example: XXXXXXXXXXXXXXXXXXXXXXX
            /// </summary>
            public const string ClientKey = "client_id";

            /// <summary>
            /// ADB client Secret Key,  for example: XXXXXXXXXXXXXXXXXXXXXXX
            /// </summary>
            public const string ClientSecretKey = "client_secret";
        }
    }
}
