// Stand-in for the phone: plays Android for the app. It starts the launcher activity on its UI thread,
// drives the life cycle, and turns typed commands into the user's touches and the world's events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using GartaTro.Droid;
using Xamarin.Forms;

namespace DeviceHost
{
    public class Phone
    {
        readonly UiThread ui = new UiThread();
        readonly Instrumentation android = new Instrumentation();
        readonly string dataDirectory;
        Activity activity;
        FirebaseMessagingService messaging;

        public Phone(string dataDirectory)
        {
            this.dataDirectory = dataDirectory;
            // Android keeps an app's files in its own folder: the app's Personal/MyDocuments folder is there too.
            Directory.CreateDirectory(Path.Combine(dataDirectory, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDirectory);
            Xamarin.Essentials.Platform.AppDataDirectory = dataDirectory;
            Xamarin.Forms.Device.MainThreadPost = ui.Post;
            Xamarin.Forms.Device.MainThread = ui.Thread;
            SynchronizationContext.SetSynchronizationContext(null);
        }

        // What the phone shows beside the app: the status bar's colour, the notification shade, and the address last
        // opened in the browser.
        List<string> Notices()
        {
            var color = activity.Window.StatusBarColor;
            var notices = new List<string> { $"status bar: #{color.R:X2}{color.G:X2}{color.B:X2}" };
            notices.AddRange(NotificationManager.Shown().Select(n => "notification: " + n));
            if (Xamarin.Essentials.Launcher.LastOpened != null)
            {
                notices.Add("opened: " + Xamarin.Essentials.Launcher.LastOpened);
            }
            return notices;
        }

        // Android starts the app's messaging service, then launches the activity marked MainLauncher; a tapped push
        // notification launches it with the push's data as the intent's extra.
        public void Start(string notification)
        {
            var types = Assembly.Load("GartaTro.Android").GetTypes();
            messaging = (FirebaseMessagingService)Activator.CreateInstance(types
                .First(t => t.GetCustomAttribute<ServiceAttribute>() != null && typeof(FirebaseMessagingService).IsAssignableFrom(t)));
            messaging.Start(dataDirectory);
            var type = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ui.Invoke(() =>
            {
                activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = new Intent("android.intent.action.MAIN");
                if (notification != null)
                {
                    activity.Intent.PutExtra(MainActivity.NotificationExtra, notification);
                }
                android.CallActivityOnCreate(activity, null);
                // Android runs OnStart between OnCreate and OnResume; this host has no OnStart and
                // goes straight on.
                android.CallActivityOnResume(activity);
            });
            Settle();
        }

        public string Show()
        {
            return ui.Invoke(() => Screen.Render(Notices()));
        }

        // Runs one command and returns the screen after it.
        public string Execute(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2);
            var verb = words[0].ToLowerInvariant();
            var rest = words.Length > 1 ? words[1].Trim() : "";
            string error = null;
            try
            {
                switch (verb)
                {
                    case "":
                    case "show":
                        break;
                    case "tap":
                        ui.Invoke(() => Tap(rest));
                        break;
                    case "type":
                        ui.Invoke(() => TypeText(rest));
                        break;
                    case "pick":
                        ui.Invoke(() => Pick(rest));
                        break;
                    case "back":
                        ui.Invoke(Back);
                        break;
                    case "wait":
                        Wait(rest);
                        break;
                    case "push":
                        messaging.OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { { MainActivity.NotificationExtra, rest } }));
                        break;
                    case "probe":
                        var probe = rest.Split(' ');
                        Hooks.Probe(probe[0], double.Parse(probe[1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "bluetooth":
                        Hooks.Bluetooth(rest == "on");
                        break;
                    case "network":
                        Hooks.Network(rest == "on");
                        break;
                    case "sleep":
                        // Turning the screen off on Android pauses and then stops the activity;
                        // only OnPause runs here.
                        ui.Invoke(() => android.CallActivityOnPause(activity));
                        break;
                    case "resume":
                        // After a stop Android calls OnRestart and OnStart before OnResume; only
                        // OnResume runs here.
                        ui.Invoke(() => android.CallActivityOnResume(activity));
                        break;
                    default:
                        error = "unknown command: " + verb;
                        break;
                }
            }
            catch (Exception e)
            {
                error = (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message;
            }
            Settle();
            var screen = Show();
            return error == null ? screen : screen + "? " + error + Environment.NewLine;
        }

        // Waits until the UI thread has had nothing to do for a short while.
        public void Settle()
        {
            var quiet = 0;
            var deadline = DateTime.UtcNow.AddSeconds(5);
            while (quiet < 3 && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(100);
                quiet = ui.IsIdle ? quiet + 1 : 0;
            }
        }

        void Wait(string rest)
        {
            var seconds = 10.0;
            var words = rest.Split(' ');
            if (words.Length > 1 && double.TryParse(words.Last(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var given))
            {
                seconds = given;
                rest = string.Join(" ", words.Take(words.Length - 1));
            }
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!Show().Contains(rest))
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("not on screen after " + seconds + " s: " + rest);
                }
                Thread.Sleep(200);
            }
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a?.Trim(), b, StringComparison.OrdinalIgnoreCase);
        }

        // What a touch names: an element's text first, then its x:Name, then its icon, then a list item holding the text,
        // then the element's printed line ("[ ]": an unnamed check box).
        ScreenItem Find(string target, Func<ScreenItem, bool> filter)
        {
            var items = Screen.Items().Where(filter).ToList();
            return items.FirstOrDefault(i => !i.Line.StartsWith("- item") && Same(i.Text, target))
                ?? items.FirstOrDefault(i => Same(Screen.NameOf(i.Element), target))
                ?? items.FirstOrDefault(i => Same(i.Icon, target))
                ?? items.FirstOrDefault(i => i.Line.StartsWith("- item") && i.Text != null && i.Text.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? items.FirstOrDefault(i => Same(i.Line, target))
                ?? throw new InvalidOperationException("nothing to touch named " + target);
        }

        void Tap(string target)
        {
            var alert = Page.CurrentAlert;
            if (alert != null)
            {
                if (string.Equals(target, alert.Accept, StringComparison.OrdinalIgnoreCase) || string.Equals(target, alert.Cancel, StringComparison.OrdinalIgnoreCase))
                {
                    alert.Answer(string.Equals(target, alert.Accept, StringComparison.OrdinalIgnoreCase) && alert.Accept != null);
                    return;
                }
                throw new InvalidOperationException("an alert is open");
            }
            var item = Find(target, i => true);
            if (item.Line.StartsWith("- item"))
            {
                if (item.List is ListView listView)
                {
                    listView.SendItemTapped(item.ListItem);
                }
                else if (item.List is CollectionView collectionView)
                {
                    collectionView.SendItemTapped(item.ListItem);
                }
                return;
            }
            for (var element = item.Element; element != null && !(element is Page); element = element.Parent)
            {
                switch (element)
                {
                    case Button button:
                        button.SendClicked();
                        return;
                    case CheckBox checkBox:
                        checkBox.IsChecked = !checkBox.IsChecked;
                        return;
                    case View view when Screen.Tappable(view) && !view.InputTransparent:
                        foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        {
                            gesture.SendTapped(view);
                        }
                        return;
                    case ViewCell cell when item.ListItem != null:
                        if (item.List is ListView list)
                        {
                            list.SendItemTapped(item.ListItem);
                        }
                        else
                        {
                            ((CollectionView)item.List).SendItemTapped(item.ListItem);
                        }
                        return;
                }
                // A stand-in control that takes a touch itself (the signature pad draws a stroke).
                var touch = element.GetType().GetMethod("Touch", Type.EmptyTypes);
                if (touch != null)
                {
                    touch.Invoke(element, null);
                    return;
                }
            }
            throw new InvalidOperationException(target + " does not take a touch");
        }

        void TypeText(string rest)
        {
            var items = Screen.Items().Where(i => i.Element is InputView).ToList();
            foreach (var item in items)
            {
                var input = (InputView)item.Element;
                foreach (var name in new[] { Screen.NameOf(input), input.Placeholder, input.Text })
                {
                    if (!string.IsNullOrEmpty(name) && rest.StartsWith(name + " ", StringComparison.OrdinalIgnoreCase))
                    {
                        var value = rest.Substring(name.Length + 1);
                        // The numeric keyboard has only digits, a sign and a decimal point.
                        if (input.Keyboard == Keyboard.Numeric && value.Any(c => !char.IsDigit(c) && c != '-' && c != '.' && c != ','))
                        {
                            throw new InvalidOperationException("the numeric keyboard has no key for: " + value);
                        }
                        // Android's keyboard enters text one key at a time, raising a text change
                        // per character; here the whole value is set at once, so the entry sees a
                        // single change.
                        input.Text = value;
                        return;
                    }
                }
            }
            throw new InvalidOperationException("no entry for: " + rest);
        }

        void Pick(string rest)
        {
            var items = Screen.Items();
            var open = Screen.OpenPicker();
            if (open != null)
            {
                items.Add(new ScreenItem { Element = open });
            }
            foreach (var item in items)
            {
                // An unnamed picker is named by what it shows (its value, else its title).
                var name = Screen.NameOf(item.Element) ?? Screen.TextOf(item.Element) ?? (item.Element as Picker)?.Title;
                if (string.IsNullOrEmpty(name) || !rest.StartsWith(name + " ", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                var value = rest.Substring(name.Length + 1);
                switch (item.Element)
                {
                    case Picker picker:
                        var index = picker.Items.ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
                        if (index < 0)
                        {
                            throw new InvalidOperationException("no item " + value);
                        }
                        picker.SelectedIndex = index;
                        picker.Unfocus();
                        return;
                    case DatePicker datePicker:
                        datePicker.Date = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                        return;
                    case TimePicker timePicker:
                        timePicker.Time = TimeSpan.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                        return;
                }
            }
            throw new InvalidOperationException("nothing to pick from: " + rest);
        }

        void Back()
        {
            var alert = Page.CurrentAlert;
            if (alert != null)
            {
                alert.Answer(false);
                return;
            }
            var open = Screen.OpenPicker();
            if (open != null)
            {
                open.Unfocus();
                return;
            }
            var top = Application.Current.TopPage;
            if (top is MasterDetailPage masterDetail && masterDetail.IsPresented)
            {
                masterDetail.IsPresented = false;
                return;
            }
            top.SendBackButtonPressed();
        }
    }
}
