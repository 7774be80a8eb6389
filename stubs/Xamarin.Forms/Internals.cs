// Stand-in for Xamarin.Forms: Xamarin.Forms.Internals (value conversion, name scopes, the renderer hook, alerts).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms.Internals
{
    // Converts XAML attribute text and bound values to the type of the property they go into.
    public static class ValueConverter
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static object Convert(string text, Type target)
        {
            var underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
            {
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                target = underlying;
            }
            text = text?.Trim();
            if (target == typeof(string) || target == typeof(object))
            {
                return text;
            }
            if (target.IsEnum)
            {
                return Enum.Parse(target, text.Replace('|', ','), true);
            }
            if (target == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (target == typeof(double) || target == typeof(float))
            {
                double number;
                if (!double.TryParse(text, NumberStyles.Float, Invariant, out number))
                {
                    // Any double or float target that is not a number is read here as a NamedSize,
                    // such as "Large", and is always sized as for a Label. Xamarin.Forms accepts
                    // named sizes only where a font-size converter applies, and there it uses the
                    // element's own type.
                    number = Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), text, true), typeof(Label));
                }
                return target == typeof(float) ? (object)(float)number : number;
            }
            if (target.IsPrimitive || target == typeof(decimal))
            {
                return System.Convert.ChangeType(text, target, Invariant);
            }
            if (target == typeof(Color))
            {
                // This stub reads colors only as "#" hex text or as the name of a public static
                // Color member. The Xamarin.Forms color converter also reads forms such as
                // rgb(...) and hsl(...), which throw a FormatException here.
                if (text.StartsWith("#"))
                {
                    return Color.FromHex(text);
                }
                return StaticMember(typeof(Color), text);
            }
            if (target == typeof(Thickness))
            {
                var n = Numbers(text);
                switch (n.Length)
                {
                    case 1:
                        return new Thickness(n[0]);
                    case 2:
                        return new Thickness(n[0], n[1]);
                    case 4:
                        return new Thickness(n[0], n[1], n[2], n[3]);
                }
                throw new FormatException("Cannot convert \"" + text + "\" into Thickness");
            }
            if (target == typeof(CornerRadius))
            {
                var n = Numbers(text);
                return n.Length == 4 ? new CornerRadius(n[0], n[1], n[2], n[3]) : new CornerRadius(n[0]);
            }
            if (target == typeof(GridLength))
            {
                if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase))
                {
                    return GridLength.Auto;
                }
                if (text.EndsWith("*"))
                {
                    var weight = text.Length == 1 ? 1 : double.Parse(text.Substring(0, text.Length - 1), Invariant);
                    return new GridLength(weight, GridUnitType.Star);
                }
                return new GridLength(double.Parse(text, Invariant));
            }
            if (target == typeof(LayoutOptions) || target == typeof(Keyboard))
            {
                return StaticMember(target, text);
            }
            if (target == typeof(Rectangle))
            {
                var n = text.Split(',').Select(p => p.Trim()).Select(p => p == "AutoSize" ? -1 : double.Parse(p, Invariant)).ToArray();
                return new Rectangle(n[0], n[1], n[2], n[3]);
            }
            if (target == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, Invariant);
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(text, Invariant);
            }
            if (target == typeof(ImageSource))
            {
                return (ImageSource)text;
            }
            if (target == typeof(Type))
            {
                return FindType(text);
            }
            if (target == typeof(IVisual))
            {
                var marker = typeof(VisualMarker).GetProperty(text, BindingFlags.Public | BindingFlags.Static);
                if (marker != null)
                {
                    return marker.GetValue(null);
                }
                var type = FindType(text + "Visual");
                if (type != null && typeof(IVisual).IsAssignableFrom(type))
                {
                    return Activator.CreateInstance(type);
                }
            }
            var implicitOp = FindImplicit(typeof(string), target);
            if (implicitOp != null)
            {
                return implicitOp.Invoke(null, new object[] { text });
            }
            throw new InvalidOperationException("Cannot convert \"" + text + "\" into " + target);
        }

        // Converts a value set on a property to the property's type (numbers widen, OnPlatform gives its value, ...).
        public static object ConvertValue(object value, Type target)
        {
            if (value == null)
            {
                if (target.IsValueType && Nullable.GetUnderlyingType(target) == null)
                {
                    return Activator.CreateInstance(target);
                }
                return null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is IOnPlatform onPlatform)
            {
                return ConvertValue(onPlatform.PlatformValue, target);
            }
            var underlying = Nullable.GetUnderlyingType(target) ?? target;
            if (value is string text)
            {
                return Convert(text, underlying);
            }
            if (underlying == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (underlying.IsEnum && (value is IConvertible))
            {
                return Enum.ToObject(underlying, value);
            }
            if ((underlying.IsPrimitive || underlying == typeof(decimal)) && value is IConvertible)
            {
                return System.Convert.ChangeType(value, underlying, Invariant);
            }
            var implicitOp = FindImplicit(value.GetType(), underlying);
            if (implicitOp != null)
            {
                return implicitOp.Invoke(null, new[] { value });
            }
            throw new ArgumentException("Value of type " + value.GetType() + " cannot be converted to " + target);
        }

        static MethodInfo FindImplicit(Type from, Type to)
        {
            foreach (var type in new[] { to, from })
            {
                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (method.Name == "op_Implicit" && method.ReturnType == to
                        && method.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        static object StaticMember(Type type, string name)
        {
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null)
            {
                return field.GetValue(null);
            }
            var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (property != null)
            {
                return property.GetValue(null);
            }
            throw new FormatException("Cannot convert \"" + name + "\" into " + type.Name);
        }

        static double[] Numbers(string text)
        {
            return text.Split(',').Select(p => double.Parse(p.Trim(), Invariant)).ToArray();
        }

        static readonly Dictionary<string, Type> foundTypes = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            lock (foundTypes)
            {
                Type found;
                if (!foundTypes.TryGetValue(name, out found))
                {
                    found = SearchType(name);
                    if (found != null)
                    {
                        foundTypes[name] = found;
                    }
                }
                return found;
            }
        }

        static Type SearchType(string name)
        {
            var type = Type.GetType(name);
            if (type != null)
            {
                return type;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(name) ?? assembly.GetType("Xamarin.Forms." + name);
                if (type != null)
                {
                    return type;
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                type = types.FirstOrDefault(t => t.Name == name);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }

    public interface INameScope
    {
        object FindByName(string name);

        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name)
        {
            object value;
            return names.TryGetValue(name, out value) ? value : null;
        }

        public void RegisterName(string name, object scopedElement)
        {
            if (names.ContainsKey(name))
            {
                throw new ArgumentException("An element with the name \"" + name + "\" already exists in this NameScope");
            }
            names[name] = scopedElement;
        }

        public static INameScope GetNameScope(BindableObject bindable)
        {
            return (bindable as Element)?.NameScopeCore;
        }

        public static void SetNameScope(BindableObject bindable, INameScope value)
        {
            if (bindable is Element element)
            {
                element.NameScopeCore = value;
            }
        }
    }

    // The hook the stand-in platform uses: raised for every element of a page when the page appears.
    public static class Registrar
    {
        /// <summary>
        /// In Xamarin.Forms, Registrar maps element types to platform renderers and has no such
        /// event. Here it only fires for the page and then for each VisualElement among its
        /// descendants, in the order that Descendants yields them.
        /// </summary>
        public static event Action<VisualElement> ElementShown;

        internal static void SendShown(Page page)
        {
            var handler = ElementShown;
            if (handler == null)
            {
                return;
            }
            handler(page);
            foreach (var element in page.Descendants().OfType<VisualElement>().ToList())
            {
                handler(element);
            }
        }
    }

    // An alert that is open on screen until the user answers it.
    public class AlertArguments
    {
        readonly TaskCompletionSource<bool> result = new TaskCompletionSource<bool>();

        public AlertArguments(string title, string message, string accept, string cancel)
        {
            Title = title;
            Message = message;
            Accept = accept;
            Cancel = cancel;
        }

        public string Title { get; }

        public string Message { get; }

        public string Accept { get; }

        public string Cancel { get; }

        public Task<bool> Result
        {
            get { return result.Task; }
        }

        // Answers the alert: true for the accept button, false for cancel; closes it.
        public void Answer(bool accept)
        {
            lock (Page.OpenAlerts)
            {
                Page.OpenAlerts.Remove(this);
            }
            result.TrySetResult(accept);
        }
    }
}
