using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GartaTro.Core
{
    /// <summary>
    /// This class is used to inject the local machine in order to use the datetime instead
    /// of default datetime.
    /// </summary>
    public class LocalDevice : IMachine
    {
        public Application CurrentApplication
        {
            get
            {
                return Application.Current;
            }
        }

        /// <summary>
        /// Gets the current UTC datetime in all the timezone.
        /// </summary>
        public DateTime CurrentDateTime
        {
            get
            {
                // UTC, so the times the app records do not depend on the device time zone.
                return DateTime.UtcNow;
            }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }

        public bool IsInternetAvailable()
        {
            // Only full internet access counts; local-only or constrained access returns false.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public string DatabasePath()
        {
            string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), GlobalConstants.PhotoDbName);
            if(!File.Exists(dbPath))
            {
                // Creates an empty file on first use and disposes the stream at once so the file
                // is not left open.
                File.Create(dbPath).Dispose();
            }

            return dbPath;
        }
    }
}
