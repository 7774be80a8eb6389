/*
 * A XAML markup extension that looks up Text as a key in the embedded string resources and returns
 * the localized string, or the key itself when no entry exists.
 */
using GartaTro.Services;
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Locale
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        readonly CultureInfo ci;
        const string ResourceId = "GartaTro.Locale.Strings";

        public string Text { get; set; }

        public TranslateExtension()
        {
            // On other platforms ci stays null, so GetString uses the current UI culture.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                return string.Empty;
            }

            var translation = ResMgr.Value.GetString(Text, ci);
            if (translation == null)
            {
                translation = Text;
            }
            return translation;
        }

        /// <summary>
        /// Built on first use and shared by every instance, so the resource set is loaded once.
        /// </summary>
        static readonly Lazy<System.Resources.ResourceManager> ResMgr = new Lazy<System.Resources.ResourceManager>(() => new System.Resources.ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));
    }
}
