/*
 * Gathers platform facts behind one interface: connectivity, main-thread dispatch, the current
 * application, the current time and the database path.
 */
using System;
using Xamarin.Forms;

namespace GartaTro.Core
{
    public interface IMachine
    {
        bool IsInternetAvailable();

        void BeginInvokeOnMainThread(Action action);

        Application CurrentApplication { get; }

        DateTime CurrentDateTime { get; }

        String DatabasePath();
    }
}
