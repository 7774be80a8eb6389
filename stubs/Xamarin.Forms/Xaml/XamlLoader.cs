// Stand-in for Xamarin.Forms: the run-time XAML loader that the generated InitializeComponent() calls.
// It finds the .xaml embedded in the class's assembly by its x:Class and builds it into the object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public static class XamlLoader
    {
        static readonly Dictionary<Assembly, Dictionary<string, string>> xamlByClass = new Dictionary<Assembly, Dictionary<string, string>>();

        public static void Load(object view, Type type)
        {
            string xaml;
            if (!FindXaml(type.Assembly).TryGetValue(type.FullName, out xaml))
            {
                throw new InvalidOperationException("No embedded .xaml has x:Class=\"" + type.FullName + "\"");
            }
            Load(view, xaml);
        }

        public static void Load(object view, string xaml)
        {
            new XamlBuilder(view, null, new List<object>()).Build(XDocument.Parse(xaml).Root, view);
        }

        // The object named by x:Name in the view's name scope (the generated fields are filled from here).
        public static object FindByName(object view, string name)
        {
            return NameScope.GetNameScope((BindableObject)view)?.FindByName(name);
        }

        // The assembly's embedded .xaml files, by x:Class (read once).
        static Dictionary<string, string> FindXaml(Assembly assembly)
        {
            lock (xamlByClass)
            {
                Dictionary<string, string> index;
                if (xamlByClass.TryGetValue(assembly, out index))
                {
                    return index;
                }
                index = new Dictionary<string, string>();
                foreach (var resource in assembly.GetManifestResourceNames())
                {
                    if (!resource.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                    {
                        var xaml = reader.ReadToEnd();
                        var xClass = (string)XDocument.Parse(xaml).Root.Attribute(XName.Get("Class", XamlBuilder.XNs));
                        if (xClass != null)
                        {
                            index[xClass] = xaml;
                        }
                    }
                }
                xamlByClass[assembly] = index;
                return index;
            }
        }
    }
}
