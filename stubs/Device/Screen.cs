// Stand-in for the phone: the screen as text. Each visible element with text or a role is a line; the
// same walk finds the element a touch is meant for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace DeviceHost
{
    public class ScreenItem
    {
        public Element Element;
        public string Text;
        public string Line;
        public int Depth;
        public object ListItem;
        public Element List;
        public string Icon;
    }

    public static class Screen
    {
        // The page on screen: the top modal page, else the flyout when shown, else the current page.
        public static Page CurrentPage()
        {
            var page = Application.Current?.TopPage;
            while (true)
            {
                if (page is NavigationPage navigation && navigation.CurrentPage != null)
                {
                    page = navigation.CurrentPage;
                }
                else if (page is MasterDetailPage masterDetail)
                {
                    page = masterDetail.IsPresented || masterDetail.Detail == null ? masterDetail.Master : masterDetail.Detail;
                }
                else
                {
                    return page;
                }
            }
        }

        static readonly Dictionary<Element, string> names = new Dictionary<Element, string>();

        // An element's x:Name: the field that holds it in the page or view its XAML belongs to.
        public static string NameOf(Element element)
        {
            return names.TryGetValue(element, out var name) ? name : null;
        }

        static void Name(Element element)
        {
            if (element.GetType().Namespace?.StartsWith("Xamarin.Forms") == true)
            {
                return;
            }
            for (var type = element.GetType(); type != null && type.Namespace?.StartsWith("Xamarin.Forms") != true; type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(element) is Element named && !names.ContainsKey(named))
                    {
                        names[named] = field.Name;
                    }
                }
            }
        }

        // A hidden picker that took the focus, among the elements named in the last walk: its choices are open.
        public static Picker OpenPicker()
        {
            return names.Keys.OfType<Picker>().FirstOrDefault(p => p.IsFocused && !p.IsVisible);
        }

        public static List<ScreenItem> Items()
        {
            names.Clear();
            var items = new List<ScreenItem>();
            var page = CurrentPage();
            if (page != null)
            {
                Walk(page, 0, items, null, null);
            }
            return items;
        }

        public static string Render(IEnumerable<string> notices)
        {
            var text = new StringBuilder();
            var page = CurrentPage();
            text.AppendLine("=== " + (page == null ? "(no page)" : page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)) + " ===");
            foreach (var item in Items())
            {
                text.AppendLine(new string(' ', item.Depth * 2) + item.Line);
            }
            foreach (var notice in notices)
            {
                text.AppendLine("* " + notice);
            }
            var picker = OpenPicker();
            if (picker != null)
            {
                text.AppendLine("!! PICKER: " + Describe(picker, TextOf(picker), null));
            }
            var alert = Page.CurrentAlert;
            if (alert != null)
            {
                text.AppendLine("!! ALERT: " + alert.Title + " - " + alert.Message
                    + (alert.Accept == null ? "" : " [" + alert.Accept + "]")
                    + (alert.Cancel == null ? "" : " [" + alert.Cancel + "]"));
            }
            return text.ToString();
        }

        static void Walk(Element element, int depth, List<ScreenItem> items, object listItem, Element list)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            Name(element);
            var text = TextOf(element);
            var icon = IconOf(element);
            var line = Describe(element, text, icon);
            var childDepth = depth;
            if (line != null)
            {
                items.Add(new ScreenItem { Element = element, Text = text, Line = line, Depth = depth, ListItem = listItem, List = list, Icon = icon });
                childDepth = depth + 1;
            }
            if (element is ListView listView)
            {
                if (listView.Header is Element header)
                {
                    Walk(header, childDepth, items, listItem, list);
                }
                Items(listView, listView.Items, listView.ItemViews, childDepth, items);
                if (listView.Footer is Element footer)
                {
                    Walk(footer, childDepth, items, listItem, list);
                }
                return;
            }
            if (element is CollectionView collectionView && collectionView.ItemViews.Count > 0)
            {
                Items(collectionView, collectionView.ItemsSource?.Cast<object>().ToList() ?? new List<object>(), collectionView.ItemViews, childDepth, items);
                return;
            }
            if (element is Label || element is Page && element != CurrentPage())
            {
                return;
            }
            foreach (var child in element.LogicalChildren.ToList())
            {
                Walk(child, childDepth, items, listItem, list);
            }
        }

        static void Items(Element list, IReadOnlyList<object> data, IReadOnlyList<Element> views, int depth, List<ScreenItem> items)
        {
            for (var i = 0; i < views.Count; i++)
            {
                var item = i < data.Count ? data[i] : null;
                var start = items.Count;
                Walk(views[i], depth + 1, items, item, list);
                var text = string.Join(" | ", items.Skip(start).Select(x => x.Text).Where(t => !string.IsNullOrEmpty(t)));
                items.Insert(start, new ScreenItem { Element = views[i], Text = text, Line = "- item " + (i + 1), Depth = depth, ListItem = item, List = list });
            }
        }

        public static string TextOf(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.Text ?? (label.FormattedText == null ? null : string.Concat(label.FormattedText.Spans.Select(s => s.Text)));
                case Button button:
                    return button.Text;
                case InputView input:
                    return input.Text;
                case DatePicker datePicker:
                    // Always yyyy-MM-dd and hh:mm here, whatever Format says; a Xamarin.Forms
                    // picker shows its Format, "d" and "t" by default.
                    return datePicker.Date.ToString("yyyy-MM-dd");
                case TimePicker timePicker:
                    return timePicker.Time.ToString(@"hh\:mm");
                case Picker picker:
                    return picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null;
            }
            // A stand-in control (chart, signature pad, ...) says what it shows through ToString.
            var toString = element.GetType().GetMethod("ToString", Type.EmptyTypes);
            return toString.DeclaringType.Namespace != null && toString.DeclaringType.Namespace.StartsWith("Xamarin.Forms") || toString.DeclaringType == typeof(object)
                ? null
                : element.ToString();
        }

        // An icon shows as its image's name.
        static string IconOf(Element element)
        {
            var icon = element.GetType().GetProperty("ResourceId")?.GetValue(element) as string;
            if (string.IsNullOrEmpty(icon))
            {
                return null;
            }
            var parts = icon.Split('.');
            return parts.Length > 1 ? parts[parts.Length - 2] : icon;
        }

        static string Describe(Element element, string text, string icon)
        {
            var name = NameOf(element) == null ? "" : " #" + NameOf(element);
            switch (element)
            {
                case Label _:
                    return string.IsNullOrWhiteSpace(text) ? null : (Tappable(element) ? "[" + text + "]" : text);
                case RadioButton radio:
                    return (radio.IsChecked ? "(x)" : "( )") + name + (string.IsNullOrEmpty(text) ? "" : " " + text);
                case Button button:
                    return "[Button" + name + ": " + text + "]" + (button.IsEnabled ? "" : " (disabled)");
                case CheckBox checkBox:
                    return (checkBox.IsChecked ? "[x]" : "[ ]") + name;
                case InputView input:
                    return "[" + element.GetType().Name + name + ": " + (string.IsNullOrEmpty(input.Text) ? "(" + input.Placeholder + ")" : input.Text) + "]";
                case Picker picker:
                    return "<Picker" + name + ": " + (text ?? "(" + picker.Title + ")") + " | " + string.Join(", ", picker.Items) + ">";
                case DatePicker _:
                case TimePicker _:
                    return "<" + element.GetType().Name + name + ": " + text + ">";
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "(busy)" : null;
                case BoxView _ when name != "":
                    return "(BoxView" + name + ")";
                case Image image when image.Source is StreamImageSource source && icon == null:
                    // A picture from bytes (a photo, a signature) shows as its size.
                    using (var stream = source.Stream(System.Threading.CancellationToken.None).Result)
                    {
                        return stream == null ? null : (Tappable(element) ? "[" : "(") + "image" + name + ": " + stream.Length + " bytes" + (Tappable(element) ? "]" : ")");
                    }
            }
            if (text != null)
            {
                return "<" + element.GetType().Name + name + ": " + text + ">";
            }
            if (icon != null)
            {
                return (Tappable(element) ? "[" : "(") + "icon" + name + ": " + icon + (Tappable(element) ? "]" : ")");
            }
            if (element is View && Tappable(element) && name != "")
            {
                return "[" + element.GetType().Name + name + "]";
            }
            return null;
        }

        public static bool Tappable(Element element)
        {
            return element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        }
    }
}
