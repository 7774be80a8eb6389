/*
 * A master-detail root page that stores its newest instance in a static property, so any code can
 * read or toggle its menu without holding a reference.
 */
using Xamarin.Forms;

namespace GartaTro.Views
{
    public class RootMasterDetailPage : MasterDetailPage
    {
        public RootMasterDetailPage()
        {
            Current = this;

            // With gestures off, a swipe cannot open the menu.
            IsGestureEnabled = false;
        }

        public static RootMasterDetailPage Current { get; set; }

        public static bool MenuIsPresented
        {
            get
            {
                return Current is null ? false : Current.IsPresented;
            }
            set
            {
                // Before any page is built, setting does nothing and reading gives false.
                if (Current is null) return;

                // The change is posted to the main thread, so it may apply after the setter
                // returns.
                Device.BeginInvokeOnMainThread(() => Current.IsPresented = value);
            }
        }
    }
}
