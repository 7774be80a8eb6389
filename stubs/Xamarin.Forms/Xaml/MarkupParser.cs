// Stand-in for Xamarin.Forms: the parser of markup extensions in XAML attribute values,
// "{Binding Path, Converter={StaticResource key}, ConverterParameter='text'}", nested and quoted.
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    // One markup extension: its XML namespace and name, positional and named arguments (string or Markup).
    internal sealed class Markup
    {
        public string Namespace;

        public string Name;

        public readonly List<object> Positional = new List<object>();

        public readonly List<KeyValuePair<string, object>> Named = new List<KeyValuePair<string, object>>();

        // The argument given by name, else the first positional one.
        public object Argument(string name)
        {
            foreach (var pair in Named)
            {
                if (pair.Key == name)
                {
                    return pair.Value;
                }
            }
            return Positional.Count > 0 ? Positional[0] : null;
        }
    }

    internal static class MarkupParser
    {
        public static bool IsMarkup(string text)
        {
            return text.StartsWith("{") && !text.StartsWith("{}");
        }

        // Parses "{prefix:Name args}"; the prefixes are resolved against the element the text sits on.
        public static Markup Parse(string text, XElement context)
        {
            var position = 0;
            return ParseMarkup(text, ref position, context);
        }

        static Markup ParseMarkup(string text, ref int position, XElement context)
        {
            position++;
            SkipSpaces(text, ref position);
            var start = position;
            while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '}' && text[position] != ',')
            {
                position++;
            }
            var markup = new Markup();
            var name = text.Substring(start, position - start);
            var colon = name.IndexOf(':');
            var prefix = colon < 0 ? "" : name.Substring(0, colon);
            markup.Name = name.Substring(colon + 1);
            markup.Namespace = (prefix == "" ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(prefix))?.NamespaceName;
            while (position < text.Length)
            {
                SkipSpaces(text, ref position);
                if (text[position] == '}')
                {
                    position++;
                    break;
                }
                if (text[position] == ',')
                {
                    position++;
                    continue;
                }
                if (text[position] == '{')
                {
                    markup.Positional.Add(ParseMarkup(text, ref position, context));
                    continue;
                }
                var token = ReadValue(text, ref position, true);
                if (position < text.Length && text[position] == '=')
                {
                    position++;
                    SkipSpaces(text, ref position);
                    object value = text[position] == '{' ? (object)ParseMarkup(text, ref position, context) : ReadValue(text, ref position, false);
                    markup.Named.Add(new KeyValuePair<string, object>(token, value));
                }
                else
                {
                    markup.Positional.Add(token);
                }
            }
            return markup;
        }

        // Reads up to the next ',' or '}' (or '=' for a name); 'quoted' text may hold those characters.
        static string ReadValue(string text, ref int position, bool isName)
        {
            var result = new StringBuilder();
            while (position < text.Length)
            {
                var c = text[position];
                if (c == '\'' || c == '"')
                {
                    position++;
                    while (position < text.Length && text[position] != c)
                    {
                        if (text[position] == '\\' && position + 1 < text.Length)
                        {
                            position++;
                        }
                        result.Append(text[position]);
                        position++;
                    }
                    position++;
                    continue;
                }
                if (c == ',' || c == '}' || isName && c == '=')
                {
                    break;
                }
                result.Append(c);
                position++;
            }
            return result.ToString().Trim();
        }

        static void SkipSpaces(string text, ref int position)
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
            {
                position++;
            }
        }
    }
}
