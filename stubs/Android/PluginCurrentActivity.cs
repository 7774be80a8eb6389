// Stand-in for Plugin.CurrentActivity: keeps the activity the head hands it.
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
        Context AppContext { get; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        class CurrentActivityImplementation : ICurrentActivity
        {
            Activity activity;

            public Activity Activity
            {
                get { return activity; }
            }

            /// <summary>
            /// Returns the activity itself, where the plugin returns Application.Context.
            /// </summary>
            public Context AppContext
            {
                get { return activity; }
            }

            public void Init(Activity activity, Bundle bundle)
            {
                this.activity = activity;
            }
        }
    }
}
