/*
 * Applies client branding to the app's resource dictionary. SetResources stores a given
 * ClientStylePreferenceModel as JSON in Preferences, then calls SetColors. SetColors reads
 * whatever is stored and, on the main thread, sets the primary color, a lighter shade used for
 * primaryLight and the menu background, the logo, a contrasting secondary color, the tertiary
 * color and the status bar. When nothing is stored, no resources change.
 */
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Newtonsoft.Json;
using Autofac;
using GartaTro.Services;

namespace GartaTro.Services
{
    public static class ResourceManager
    {
        /// <summary>
        /// With a null argument, the stored preference is kept and simply reapplied.
        /// </summary>
        public static void SetResources(ClientStylePreferenceModel clientStylePreferenceModel = null)
        {
            if (clientStylePreferenceModel != null)
            {
                Preferences.Set(GlobalConstants.PreferencesKey.ClientStylePreference, JsonConvert.SerializeObject(clientStylePreferenceModel));
            }

            SetColors();
        }

        public static void SetColors() 
        {
            var clientStylePrefString = Preferences.Get(GlobalConstants.PreferencesKey.ClientStylePreference, string.Empty);
            if (!string.IsNullOrEmpty(clientStylePrefString))
            {
                
                var styleObject = JsonConvert.DeserializeObject<ClientStylePreferenceModel>(clientStylePrefString);

                Device.BeginInvokeOnMainThread(()=>
                {
                    // A missing PrimaryColor keeps the existing primary color, round-tripped
                    // through hex.
                    Color currentPrimaryColor = (Color)(Application.Current.Resources["primaryColor"]);
                    
                    // Setting primary color
                    Application.Current.Resources["primaryColor"] = (styleObject.PrimaryColor != null) ? Color.FromHex(styleObject.PrimaryColor) : Color.FromHex(currentPrimaryColor.ToHex());
                    
                    // Setting lighter color of primary
                    var primaryColor = ((Color)Application.Current.Resources["primaryColor"]);
                    // Luminosity is scaled by (1 + LuminosityIntensity). For example, 0.4 with an
                    // intensity of 0.5 becomes 0.6.
                    var primaryLight = primaryColor.WithLuminosity(primaryColor.Luminosity + (primaryColor.Luminosity * GlobalConstants.LuminosityIntensity));

                    Application.Current.Resources["primaryLight"] = primaryLight;
                    Application.Current.Resources["menuBackground"] = primaryLight;

                    // Setting logo
                    Application.Current.Resources["logo"] = styleObject.Logo;

                    // Setting secondary color depending on the primary color intensity
                    var primaryColorValue = ((Color)Application.Current.Resources["primaryColor"]);
                    // A light primary gets the black resource as its secondary color and anything
                    // else gets white, so secondary content contrasts with the primary.
                    if (primaryColorValue.GetColorIntensity() == ColorIntensityEnum.Light)
                    {
                        Application.Current.Resources["secondaryColor"] = Application.Current.Resources["primaryBlack"];
                    } else
                    {
                        Application.Current.Resources["secondaryColor"] = Application.Current.Resources["primaryWhite"];
                    }

                    // Setting tertiary color
                    Application.Current.Resources["tertiaryColor"] = styleObject.TertiaryColor;

                    // Set status bar color
                    var colorService = App.DiContainer.Resolve<IStatusBarColorService>();
                    // The status bar takes the primary color. The second argument is true only
                    // when the primary color's intensity is Dark.
                    colorService.SetStatusBarColor(primaryColorValue, primaryColorValue.GetColorIntensity() == ColorIntensityEnum.Dark);
                });
            }
        }
    }
}
