// Stand-in for Xamarin.Forms: builds one XAML element tree into objects (the work behind XamlLoader).
// Two passes per name scope: every object is created and its x:Name registered first (so x:Reference
// may point forward), then properties, property elements and content are set. DataTemplate and
// ControlTemplate content is built later, each time the template is used, in a name scope of its own
// that sees the names outside it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Errors here are thrown as InvalidOperationException, where Xamarin.Forms throws
    /// XamlParseException carrying the XML line information. Code that catches XamlParseException
    /// will not catch them.
    /// </summary>
    internal sealed class XamlBuilder
    {
        public const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        public const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string XmlnsNs = "http://www.w3.org/2000/xmlns/";
        const string CompatibilityNs = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        const string DesignNs = "http://xamarin.com/schemas/2014/forms/design";

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> referencesLoaded = new HashSet<Assembly>();

        readonly object root;
        readonly Scope scope;
        readonly List<object> outer;
        readonly List<object> stack = new List<object>();
        readonly Dictionary<XElement, object> objects = new Dictionary<XElement, object>();
        readonly HashSet<XAttribute> constructorArguments = new HashSet<XAttribute>();

        // root: the x:Class object (events go to its methods); parent: the name scope around a template;
        // outer: the objects around a template (where its StaticResources are looked up).
        public XamlBuilder(object root, Scope parent, List<object> outer)
        {
            this.root = root;
            scope = new Scope(parent);
            this.outer = outer;
            LoadReferences(root.GetType().Assembly);
        }

        public object Build(XElement element, object existing)
        {
            Create(element, existing);
            var result = Apply(element);
            if (result is BindableObject bindable)
            {
                var names = new NameScope();
                foreach (var pair in scope.Names)
                {
                    names.RegisterName(pair.Key, pair.Value);
                }
                NameScope.SetNameScope(bindable, names);
            }
            return result;
        }

        // Pass 1: the objects and their names.
        void Create(XElement element, object existing)
        {
            if (!IsPropertyElement(element))
            {
                if (IsTemplate(element) || IsMarkupElement(element))
                {
                    return;
                }
                var obj = existing ?? Instantiate(element);
                objects[element] = obj;
                var name = (string)element.Attribute(XName.Get("Name", XNs));
                if (name != null)
                {
                    scope.Names[name] = obj;
                }
            }
            foreach (var child in element.Elements())
            {
                Create(child, null);
            }
        }

        object Instantiate(XElement element)
        {
            var type = ElementType(element);
            // Constructor arguments named by attributes: Style(targetType), DataTrigger(targetType), ...
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                var attributes = parameters.Select(p => element.Attributes().FirstOrDefault(a => a.Name.NamespaceName == ""
                    && string.Equals(a.Name.LocalName, p.Name, StringComparison.OrdinalIgnoreCase))).ToList();
                if (attributes.Any(a => a == null))
                {
                    continue;
                }
                var arguments = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    arguments[i] = Value(attributes[i].Value, parameters[i].ParameterType, element);
                    constructorArguments.Add(attributes[i]);
                }
                return constructor.Invoke(arguments);
            }
            return Activator.CreateInstance(type);
        }

        // Pass 2: attributes, property elements, then content; returns the element's value.
        object Apply(XElement element)
        {
            if (IsTemplate(element))
            {
                return MakeTemplate(element);
            }
            if (IsMarkupElement(element))
            {
                var markup = new Markup { Namespace = element.Name.NamespaceName, Name = element.Name.LocalName };
                foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                {
                    markup.Named.Add(new KeyValuePair<string, object>(attribute.Name.LocalName, attribute.Value));
                }
                return Evaluate(markup, element);
            }
            var obj = objects[element];
            stack.Add(obj);
            // A Setter's Value is converted to its Property's type, so Value comes last.
            foreach (var attribute in element.Attributes().OrderBy(a => a.Name.LocalName == "Value" ? 1 : 0))
            {
                if (IsIgnored(attribute, element) || constructorArguments.Contains(attribute) && !CanWrite(obj, attribute.Name.LocalName))
                {
                    continue;
                }
                var name = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName != "")
                {
                    name = element.GetPrefixOfNamespace(attribute.Name.Namespace) + ":" + name;
                }
                SetMember(obj, name, attribute.Value, element);
            }
            foreach (var child in element.Elements().Where(IsPropertyElement))
            {
                var name = child.Name.LocalName;
                var owner = ResolveType(child.Name.NamespaceName, name.Substring(0, name.IndexOf('.')), null);
                var property = name.Substring(name.IndexOf('.') + 1);
                if (owner != null && !owner.IsInstanceOfType(obj))
                {
                    var prefix = child.GetPrefixOfNamespace(child.Name.Namespace);
                    property = prefix == null ? name : prefix + ":" + name;
                }
                foreach (var valueElement in child.Elements())
                {
                    Assign(obj, property, Apply(valueElement), valueElement);
                }
            }
            var content = element.Elements().Where(e => !IsPropertyElement(e)).ToList();
            if (content.Count > 0)
            {
                // The content property of the type the element names (a root ContentView whose class
                // declares another content property still takes its Content).
                var declared = element.Attribute(XName.Get("TypeArguments", XNs)) == null ? ResolveType(element.Name.NamespaceName, element.Name.LocalName, null) : null;
                var property = obj is ResourceDictionary ? null : ContentProperty(declared != null && declared.IsInstanceOfType(obj) ? declared : obj.GetType());
                foreach (var valueElement in content)
                {
                    var value = Apply(valueElement);
                    if (obj is ResourceDictionary dictionary)
                    {
                        AddResource(dictionary, value, valueElement);
                    }
                    else
                    {
                        Assign(obj, property, value, valueElement);
                    }
                }
            }
            stack.RemoveAt(stack.Count - 1);
            return obj;
        }

        // A template: its content is built anew each time, with the names and resources around it visible.
        object MakeTemplate(XElement element)
        {
            var content = element.Elements().First(e => !IsPropertyElement(e));
            var around = outer.Concat(stack).ToList();
            var parent = scope;
            var owner = root;
            Func<object> load = () => new XamlBuilder(owner, parent, around).Build(content, null);
            if (element.Name.LocalName == "ControlTemplate")
            {
                return new ControlTemplate(load);
            }
            return new DataTemplate(load);
        }

        // A property element's or the content's value: into a collection or dictionary, else set.
        void Assign(object obj, string name, object value, XElement valueElement)
        {
            var info = name.Contains('.') ? null : FindProperty(obj.GetType(), name);
            var current = info != null && info.CanRead ? info.GetValue(obj) : null;
            if (current is ResourceDictionary dictionary)
            {
                if (value is ResourceDictionary other)
                {
                    if (dictionary.Count == 0 && dictionary.MergedDictionaries.Count == 0 && info.CanWrite)
                    {
                        info.SetValue(obj, other);
                        return;
                    }
                    foreach (var pair in other)
                    {
                        dictionary[pair.Key] = pair.Value;
                    }
                    foreach (var merged in other.MergedDictionaries)
                    {
                        dictionary.Add(merged);
                    }
                    return;
                }
                AddResource(dictionary, value, valueElement);
                return;
            }
            if (current != null && !(info.CanWrite && info.PropertyType.IsInstanceOfType(value)))
            {
                var add = FindAdd(current.GetType(), value);
                if (add != null)
                {
                    add.Invoke(current, new[] { value });
                    return;
                }
            }
            SetMember(obj, name, value, valueElement);
        }

        void AddResource(ResourceDictionary dictionary, object value, XElement valueElement)
        {
            var key = (string)valueElement.Attribute(XName.Get("Key", XNs));
            if (key != null)
            {
                dictionary[key] = value;
            }
            else if (value is Style style)
            {
                dictionary.Add(style);
            }
            else if (value is ResourceDictionary merged)
            {
                dictionary.Add(merged);
            }
            else
            {
                throw new InvalidOperationException("A resource without x:Key: " + valueElement.Name.LocalName);
            }
        }

        // Sets a property, attached property ("Grid.Row", "prefix:Type.Name") or event from XAML text,
        // a markup extension or an object.
        void SetMember(object obj, string name, object raw, XElement context)
        {
            var type = obj.GetType();
            var attached = false;
            var dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                var owner = ResolveTypeName(name.Substring(0, dot), context);
                name = name.Substring(dot + 1);
                if (owner != null && !owner.IsInstanceOfType(obj))
                {
                    type = owner;
                    attached = true;
                }
            }
            var bindable = obj as BindableObject;
            var property = bindable != null ? FindBindableProperty(type, name) : null;
            var info = attached ? null : FindProperty(type, name);
            if (!attached && property == null && raw is string handler)
            {
                var eventInfo = type.GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
                if (eventInfo != null)
                {
                    eventInfo.AddEventHandler(obj, Handler(eventInfo.EventHandlerType, handler));
                    return;
                }
            }
            if (property == null && info == null)
            {
                throw new InvalidOperationException("No property " + name + " on " + type.FullName);
            }
            var targetType = property != null ? property.ReturnType : info.PropertyType;
            if (obj is Setter setter && name == "Value" && setter.Property != null)
            {
                targetType = setter.Property.ReturnType;
            }
            var value = Value(raw, targetType, context);
            if (value is DynamicResource dynamic && !(obj is Setter))
            {
                if (property != null && obj is Element element)
                {
                    element.SetDynamicResource(property, dynamic.Key);
                    return;
                }
                value = FindResource(dynamic.Key);
            }
            if (property != null)
            {
                if (value is BindingBase binding && !typeof(BindingBase).IsAssignableFrom(property.ReturnType))
                {
                    bindable.SetBinding(property, binding);
                }
                else
                {
                    bindable.SetValue(property, value);
                }
                return;
            }
            info.SetValue(obj, ValueConverter.ConvertValue(value, info.PropertyType));
        }

        // The value of XAML text (converted to the target type), of a markup extension, or an object as is.
        object Value(object raw, Type targetType, XElement context)
        {
            if (raw is Markup markup)
            {
                return Evaluate(markup, context);
            }
            var text = raw as string;
            if (text == null)
            {
                return raw;
            }
            if (MarkupParser.IsMarkup(text))
            {
                return Evaluate(MarkupParser.Parse(text, context), context);
            }
            if (text.StartsWith("{}"))
            {
                text = text.Substring(2);
            }
            if (targetType == typeof(Type))
            {
                return ResolveTypeName(text, context);
            }
            if (targetType == typeof(BindableProperty))
            {
                return SetterProperty(text, context);
            }
            if (targetType == typeof(IVisual))
            {
                return Visual(text);
            }
            return ValueConverter.Convert(text, targetType);
        }

        object Evaluate(Markup markup, XElement context)
        {
            if (markup.Namespace == FormsNs)
            {
                switch (markup.Name)
                {
                    case "Binding":
                    case "TemplateBinding":
                        var binding = markup.Name == "Binding" ? (BindingBase)new Binding() : new TemplateBinding();
                        SetArguments(binding, markup, "Path", context);
                        return binding;
                    case "StaticResource":
                        return FindResource((string)markup.Argument("Key"));
                    case "DynamicResource":
                        return new DynamicResource((string)markup.Argument("Key"));
                }
            }
            if (markup.Namespace == XNs)
            {
                switch (markup.Name)
                {
                    case "Static":
                        var member = (string)markup.Argument("Member");
                        var dot = member.LastIndexOf('.');
                        var type = ResolveTypeName(member.Substring(0, dot), context);
                        if (type == null)
                        {
                            throw new InvalidOperationException("x:Static: no type " + member.Substring(0, dot));
                        }
                        return StaticMember(type, member.Substring(dot + 1));
                    case "Reference":
                        var name = (string)markup.Argument("Name");
                        return scope.Find(name) ?? throw new InvalidOperationException("x:Reference: no object named " + name);
                    case "Type":
                        return ResolveTypeName((string)markup.Argument("TypeName"), context);
                    case "Null":
                        return null;
                }
            }
            // The project's own markup extensions (locale:Translate).
            var extensionType = ResolveType(markup.Namespace, markup.Name + "Extension", null) ?? ResolveType(markup.Namespace, markup.Name, null);
            if (extensionType == null)
            {
                throw new InvalidOperationException("No markup extension " + markup.Name + " in " + markup.Namespace);
            }
            var extension = (IMarkupExtension)Activator.CreateInstance(extensionType);
            SetArguments(extension, markup, ContentProperty(extensionType), context);
            // Every markup extension gets a null service provider in this stub. In Xamarin.Forms,
            // ProvideValue receives a service provider that offers IProvideValueTarget,
            // IXamlTypeResolver and similar services, so extensions that read those services
            // cannot use them here.
            return extension.ProvideValue(null);
        }

        void SetArguments(object obj, Markup markup, string positionalProperty, XElement context)
        {
            if (markup.Positional.Count > 0)
            {
                SetMember(obj, positionalProperty, markup.Positional[0], context);
            }
            foreach (var pair in markup.Named)
            {
                SetMember(obj, pair.Key, pair.Value, context);
            }
        }

        // StaticResource: the objects being built around here, the template's surroundings, then the application.
        object FindResource(string key)
        {
            object value;
            foreach (var obj in Enumerable.Reverse(outer.Concat(stack).ToList()))
            {
                if (obj is ResourceDictionary dictionary && dictionary.TryGetValue(key, out value))
                {
                    return value;
                }
                if (obj is Element element && element.HasResources && element.ResourcesCore.TryGetValue(key, out value))
                {
                    return value;
                }
            }
            var start = (outer.Concat(stack).FirstOrDefault() ?? root) as Element;
            if (start != null && start.TryGetResource(key, out value))
            {
                return value;
            }
            var app = Application.Current;
            if (app != null && app.HasResources && app.ResourcesCore.TryGetValue(key, out value))
            {
                return value;
            }
            throw new InvalidOperationException("StaticResource not found for key " + key);
        }

        // A Setter's Property="Text" names a property of the enclosing Style's or trigger's TargetType.
        BindableProperty SetterProperty(string text, XElement context)
        {
            var dot = text.LastIndexOf('.');
            Type type = null;
            if (dot >= 0)
            {
                type = ResolveTypeName(text.Substring(0, dot), context);
                text = text.Substring(dot + 1);
            }
            for (var i = stack.Count - 2; i >= 0 && type == null; i--)
            {
                type = (stack[i] as Style)?.TargetType ?? (stack[i] as TriggerBase)?.TargetType;
            }
            return FindBindableProperty(type, text) ?? throw new InvalidOperationException("No bindable property " + text + " on " + type);
        }

        // Visual="Custom": the project's CustomVisual (MobileComponents' one when both are loaded).
        static IVisual Visual(string text)
        {
            var marker = typeof(VisualMarker).GetProperty(text, BindingFlags.Public | BindingFlags.Static);
            if (marker != null)
            {
                return (IVisual)marker.GetValue(null);
            }
            var type = ResolveType("clr-namespace:MobileComponents", text + "Visual", null)
                ?? FindBySimpleName(text + "Visual");
            return (IVisual)Activator.CreateInstance(type);
        }

        Delegate Handler(Type delegateType, string methodName)
        {
            for (var type = root.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    return Delegate.CreateDelegate(delegateType, root, method);
                }
            }
            throw new InvalidOperationException("No method " + methodName + " on " + root.GetType().FullName);
        }

        static object StaticMember(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field.GetValue(null);
                }
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property.GetValue(null);
                }
            }
            throw new InvalidOperationException("x:Static: no member " + name + " on " + type.FullName);
        }

        static BindableProperty FindBindableProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(BindableProperty))
                {
                    return (BindableProperty)field.GetValue(null);
                }
            }
            return null;
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var info = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }

        static bool CanWrite(object obj, string name)
        {
            var info = FindProperty(obj.GetType(), name);
            return info != null && info.CanWrite;
        }

        static MethodInfo FindAdd(Type type, object value)
        {
            return type.GetMethods().Concat(type.GetInterfaces().SelectMany(i => i.GetMethods()))
                .FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1
                    && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
        }

        // The property that an element's content goes into: [ContentProperty] or the usual ones.
        static string ContentProperty(Type type)
        {
            var attribute = type.GetCustomAttribute<ContentPropertyAttribute>(true);
            if (attribute != null)
            {
                return attribute.Name;
            }
            foreach (var name in new[] { "Content", "View", "Children", "Setters", "Actions", "Items" })
            {
                if (FindProperty(type, name) != null)
                {
                    return name;
                }
            }
            throw new InvalidOperationException(type.FullName + " takes no content");
        }

        bool IsIgnored(XAttribute attribute, XElement element)
        {
            var ns = attribute.Name.NamespaceName;
            if (attribute.IsNamespaceDeclaration || ns == XNs || ns == CompatibilityNs || ns == DesignNs)
            {
                return true;
            }
            // Namespaces listed in mc:Ignorable.
            var ignorable = (string)element.AncestorsAndSelf().Select(e => e.Attribute(XName.Get("Ignorable", CompatibilityNs))).FirstOrDefault(a => a != null);
            return ignorable != null && ns != "" && ignorable.Split(' ').Any(p => element.GetNamespaceOfPrefix(p)?.NamespaceName == ns);
        }

        static bool IsPropertyElement(XElement element)
        {
            return element.Name.LocalName.Contains('.');
        }

        static bool IsTemplate(XElement element)
        {
            return element.Name.NamespaceName == FormsNs && (element.Name.LocalName == "DataTemplate" || element.Name.LocalName == "ControlTemplate");
        }

        static bool IsMarkupElement(XElement element)
        {
            return element.Name.NamespaceName == FormsNs && (element.Name.LocalName == "StaticResource" || element.Name.LocalName == "DynamicResource")
                || element.Name.NamespaceName == XNs;
        }

        Type ElementType(XElement element)
        {
            var typeArguments = (string)element.Attribute(XName.Get("TypeArguments", XNs));
            var arguments = typeArguments?.Split(',').Select(t => ResolveTypeName(t.Trim(), element)).ToArray();
            var type = ResolveType(element.Name.NamespaceName, element.Name.LocalName, arguments);
            if (type == null)
            {
                throw new InvalidOperationException("No type " + element.Name.LocalName + " for xmlns " + element.Name.NamespaceName);
            }
            return type;
        }

        // "prefix:Name" or "Name" (the default xmlns) as a type.
        static Type ResolveTypeName(string name, XElement context)
        {
            var colon = name.IndexOf(':');
            var ns = colon < 0 ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(name.Substring(0, colon));
            return ResolveType(ns?.NamespaceName ?? FormsNs, name.Substring(colon + 1), null);
        }

        // A type by xmlns and name: the forms xmlns, x: (System types) or clr-namespace (the assembly part is
        // only a hint); when the clr-namespace is wrong, the type of that simple name in the app's assemblies.
        static Type ResolveType(string ns, string name, Type[] typeArguments)
        {
            var cacheKey = ns + "|" + name + "|" + (typeArguments == null ? "" : string.Join(",", typeArguments.Select(t => t.FullName)));
            lock (typeCache)
            {
                Type cached;
                if (typeCache.TryGetValue(cacheKey, out cached))
                {
                    return cached;
                }
            }
            var metadataName = typeArguments == null ? name : name + "`" + typeArguments.Length;
            Type type = null;
            if (ns == "" || ns == FormsNs)
            {
                type = typeof(Element).Assembly.GetType("Xamarin.Forms." + metadataName);
            }
            else if (ns == XNs)
            {
                type = Type.GetType("System." + name);
            }
            else if (ns.StartsWith("clr-namespace:"))
            {
                var parts = ns.Substring("clr-namespace:".Length).Split(';');
                var assemblyPart = parts.Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly="));
                if (assemblyPart != null)
                {
                    try
                    {
                        Assembly.Load(new AssemblyName(assemblyPart.Substring("assembly=".Length)));
                    }
                    catch (Exception)
                    {
                        // Only a hint: the namespace is searched in every loaded assembly.
                    }
                }
                var fullName = parts[0].Trim() + "." + metadataName;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(fullName);
                    if (type != null)
                    {
                        break;
                    }
                }
                // When the type is not in the named clr-namespace, this stub falls back to any
                // public type of that simple name. Xamarin.Forms has no such fallback and throws
                // XamlParseException for a type that is not found in the xmlns.
                type = type ?? FindBySimpleName(metadataName);
            }
            if (type != null && typeArguments != null)
            {
                type = type.MakeGenericType(typeArguments);
            }
            if (type != null)
            {
                lock (typeCache)
                {
                    typeCache[cacheKey] = type;
                }
            }
            return type;
        }

        static Type FindBySimpleName(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyName = assembly.GetName().Name;
                if (assemblyName.StartsWith("System") || assemblyName.StartsWith("Microsoft") || assemblyName == "mscorlib" || assemblyName == "netstandard")
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                var type = types.FirstOrDefault(t => t.Name == name && t.IsPublic);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        // The app's assemblies that its XAML names but its code may not have loaded yet.
        static void LoadReferences(Assembly assembly)
        {
            lock (referencesLoaded)
            {
                if (!referencesLoaded.Add(assembly))
                {
                    return;
                }
            }
            foreach (var reference in assembly.GetReferencedAssemblies())
            {
                try
                {
                    Assembly.Load(reference);
                }
                catch (Exception)
                {
                    // Not there: nothing in the XAML can need it.
                }
            }
        }

        // The names of one name scope; a template's scope sees the scope around it.
        internal sealed class Scope
        {
            readonly Scope parent;

            public Scope(Scope parent)
            {
                this.parent = parent;
            }

            public Dictionary<string, object> Names { get; } = new Dictionary<string, object>();

            public object Find(string name)
            {
                object value;
                if (Names.TryGetValue(name, out value))
                {
                    return value;
                }
                return parent?.Find(name);
            }
        }
    }
}
