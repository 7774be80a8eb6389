/*
 * Builds the app's resources in code: per-platform font names, converters, colours and styles,
 * with later styles derived through BasedOn from earlier ones.
 */
using System.Collections.Generic;
using MobileComponents;
using GartaTro.Views;
using GartaTro.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace GartaTro
{
    public partial class App : Xamarin.Forms.Application
    {
        private void InitializeComponent()
        {
            ResourceDictionary resource = new ResourceDictionary { { "BoldFont", new OnPlatform<string> { Platforms = { new On { Platform = new List<string> { "Android" }, Value ="JALBERIOGeometric-Bold.otf#JALBERIO Geometric" },
                                                                                                    new On { Platform = new List<string> { "iOS" }, Value = "JALBERIOGeometric-Bold" }} } },
		                        { "SemiBoldFont", new OnPlatform<string> { Platforms = { new On { Platform = new List<string> { "Android" }, Value ="JALBERIOGeometric-SemiBold.otf#JALBERIO Geometric" },
                                                                                                    new On { Platform = new List<string> { "iOS" }, Value = "JALBERIOGeometric-SemiBold" }} } },
		{ "NormalFont", new OnPlatform<string> { Platforms = { new On { Platform = new List<string> { "Android" }, Value ="JALBERIOGeometric-Regular.otf#JALBERIO Geometric"},
                                                                                              new On { Platform = new List<string> { "iOS" }, Value = "JALBERIOGeometric-Regular" } } } },
		                        { "MediumFont", new OnPlatform<string> { Platforms = { new On { Platform = new List<string> { "Android" }, Value = "JALBERIOGeometric-Medium.otf#JALBERIO Geometric"},
                                                                               new On { Platform = new List<string> { "iOS" }, Value = "JALBERIOGeometric-Medium" } } } },
							    { "cellSelectionConverter", new CellBackgroundSelectionConverter() },
							    { "dataSourceConverter", new CollectionDataSourceConverter() },
							    { "boolToTextColor", new CellSelectionTextColorConverter() }
							};
           
            On<Xamarin.Forms.PlatformConfiguration.Android>().SetWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            SetValue(NavigationPage.HasNavigationBarProperty, false);

            Resources.Add(resource);
            Resources.Add("defaultPrimaryColor", Color.FromRgb(0x00, 0x53, 0x9E));
            Resources.Add("defaultPrimaryLight", Color.FromRgb(0x18, 0x63, 0xa6));
            Resources.Add("defaultSecondaryColor", Color.FromRgb(255, 255, 255));

            Resources.Add("primaryBlack", Color.FromRgb(0x33, 0x33, 0x33));
            Resources.Add("primaryWhite", Color.FromRgb(0xFF, 0xFF, 0xFF));
            Resources.Add("primaryColor", Color.FromRgb(0x00, 0x53, 0x9E));
            Resources.Add("secondaryColor", Color.FromRgb(0xFF, 0xFF, 0xFF));
            Resources.Add("tertiaryColor", Color.FromRgb(0xFF, 0xFF, 0xFF));
            Resources.Add("menuBackground", Color.FromRgb(0x19, 0x63, 0xA7));
            Resources.Add("primaryLight", Color.FromRgb(0x18, 0x63, 0xa6));
            Resources.Add("iconDisabled", Color.FromRgb(0xAD, 0xAD, 0xAD));
            Resources.Add("correctIcon", Color.FromRgb(0x5E, 0xBA, 0x00));
            Resources.Add("incorrectIcon", Color.FromRgb(0x5E, 0xBA, 0x00));

            Resources.Add("disabledText", Color.FromRgb(182, 184, 186));
            Resources.Add("disabledColor", Color.FromRgb(182, 184, 186));

            Resources.Add("flyoutIconColor", Color.FromRgb(57, 57, 57));
            Resources.Add("flyoutTextColor", Color.FromRgb(255, 255, 255));
            Resources.Add("flyoutMenuIconColor", Color.FromRgb(255, 255, 255));
            Resources.Add("pageBackground", Color.FromRgb(240, 242, 245));

            Resources.Add("deviceReadyState", Color.Green);
            Resources.Add("deviceNotInReadyState", Color.Red);

            Resources.Add("searchBackgroundColor", Color.FromRgb(217, 219, 222));
            Resources.Add("alarmImageOutLineColor", Color.FromRgb(205, 0, 0));

            Resources.Add("DashboardNotificationIconColor", Color.FromRgb(255, 255, 255));

            Resources.Add("loaderDefaultColor", Color.FromRgb(255, 255, 255));
            Resources.Add("logo", "");
            //Labels
            var flatLabelT =
                new Style(typeof(Label))
                {
                    Setters =
                    {
                        new Setter { Property = Label.FontFamilyProperty, Value = (string)(OnPlatform<string>)Resources["SemiBoldFont"] },
                        new Setter { Property = Label.FontSizeProperty, Value = 18 },
                        new Setter { Property = Label.MarginProperty, Value = new Thickness(0)},
                        new Setter { Property = Label.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand},
                        new Setter { Property = Label.TextColorProperty, Value = (Color)Resources["primaryBlack"]},
                        new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap},
                        new Setter { Property = Label.VerticalTextAlignmentProperty, Value = (new TextAlignmentConverter()).ConvertFromInvariantString("Center")}
                    }
                };
            Resources.Add("CellTitle", flatLabelT);

            var cardViewStyle =
                new Style(typeof(Frame))
                {
                    Setters =
                    {
                        new Setter { Property = Frame.HasShadowProperty, Value = false },
                        new Setter { Property = Frame.CornerRadiusProperty, Value = 14 },
                        new Setter { Property = Frame.BackgroundColorProperty, Value = Color.White },
                        new Setter { Property = Frame.PaddingProperty, Value = new Thickness(4) }
                    }
                };

            Resources.Add("ListCellCard", cardViewStyle);
            var cardViewStyleHighlight =
                new Style(typeof(Frame))
                {
                    BasedOn = (Style)Resources["ListCellCard"],
                    Setters =
                    {
                        new Setter { Property = Frame.BackgroundColorProperty, Value = new DynamicResource("primaryColor") },

                    }
                };
            Resources.Add("HighlightListCellCard", cardViewStyleHighlight);

            var listHeaderStyle =
               new Style(typeof(Frame))
               {
                   BasedOn = (Style)Resources["ListCellCard"],
                   Setters =
                   {
                        new Setter { Property = Frame.MarginProperty, Value = new Thickness(0, 10, 0, 0) },
                        new Setter { Property = Frame.CornerRadiusProperty, Value = 0},
                        new Setter { Property = Frame.BackgroundColorProperty, Value = Color.FromRgb(240, 242, 245)}
                   }
               };

            Resources.Add("ListHeaderStyle", listHeaderStyle);

            var flatButton =
                new Style(typeof(Button))
                {
                    Setters =
                    {
                        new Setter { Property = Button.TextColorProperty, Value = new DynamicResource("secondaryColor")},
                        new Setter { Property = Button.FontSizeProperty, Value = 18 },
                        new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand},
                        new Setter { Property = Button.HeightRequestProperty, Value = 60},
                        new Setter { Property = Button.CornerRadiusProperty, Value = 0},
                        new Setter { Property = Button.FontFamilyProperty, Value = (string)(OnPlatform<string>)Resources["NormalFont"]},
                        new Setter { Property = Button.BackgroundColorProperty, Value = new DynamicResource("primaryColor")}
                    }
                };
            Resources.Add("flatButton", flatButton);

            var disabledFlatButton =
                new Style(typeof(Button))
                {
                    BasedOn = (Style)Resources["flatButton"],
                    Setters =
                    {
                        new Setter { Property = Button.BackgroundColorProperty, Value = Color.Gray},
                    }
                };
            Resources.Add("disabledFlatButton", disabledFlatButton);

            var defaultLabelTitle =
                new Style(typeof(Label))
                {
                    Setters =
                    {
                        new Setter { Property = Label.FontFamilyProperty, Value = (string)(OnPlatform<string>)Resources["NormalFont"] },
                        new Setter { Property = Label.FontSizeProperty, Value = 18 },
                        new Setter { Property = Label.TextColorProperty, Value = (Color)Resources["primaryBlack"] },
                        new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = (new TextAlignmentConverter()).ConvertFromInvariantString("Center") }
                        
                    }
                };
            Resources.Add("defaultLabelTitle", defaultLabelTitle);

            var defaultSmallLabel = new Style(typeof(Label))
            {
                BasedOn = (Style)Resources["defaultLabelTitle"],
                Setters =
                {
                    new Setter{Property = Label.VerticalTextAlignmentProperty, Value = (new TextAlignmentConverter()).ConvertFromInvariantString("Center")},
                    new Setter{Property = Label.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand},
                    new Setter{Property = Label.FontSizeProperty, Value = 14}
                }
            };
            Resources.Add("defaultSmallLabel", defaultSmallLabel);

            var defaultDatePickerStyle =
               new Style(typeof(DatePicker))
               {
                   Setters =
                    {
                        new Setter { Property = DatePicker.TextColorProperty, Value = (Color)Resources["primaryBlack"]},
                        new Setter { Property = DatePicker.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand},
                        new Setter { Property = DatePicker.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand},
                        new Setter { Property = DatePicker.FontSizeProperty, Value = 14},
                    }
               };
            Resources.Add("defaultDatePickerStyle", defaultDatePickerStyle);

            var defaultPickerStyle =
               new Style(typeof(Picker))
               {
                   Setters =
                    {
                        new Setter { Property = Picker.TextColorProperty, Value = (Color)Resources["primaryBlack"]},
                        new Setter { Property = Picker.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand},
                        new Setter { Property = Picker.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand},
                        new Setter { Property = Picker.FontSizeProperty, Value = 14},
                    }
               };
            Resources.Add("defaultPickerStyle", defaultPickerStyle);

            var inputSingleLine =
                 new Style(typeof(Entry))
                 {
                     Setters = {
                             new Setter { Property = Entry.TextColorProperty, Value = (Color)Resources["primaryBlack"]},
                             new Setter { Property = Entry.FontSizeProperty, Value = 18},
                     }
                 };
            Resources.Add("inputSingleLine", inputSingleLine);

            var inputMultiLine =
               new Style(typeof(Editor))
               {
                   Setters = {
                       new Setter { Property = Editor.TextColorProperty, Value = (Color)Resources["primaryBlack"]},
                       new Setter { Property = Editor.FontSizeProperty, Value = 18},
                   }
               };
            Resources.Add("inputMultiLine", inputMultiLine);

            var cardStyle =
               new Style(typeof(CardView))
               {
                   Setters =
                   {
                        new Setter { Property = CardView.FontFamilyProperty, Value = (string)(OnPlatform<string>)Resources["SemiBoldFont"]},
                        new Setter { Property = CardView.SvgAssemblyProperty, Value = SvgConstants.SvgAssembly},
                   }
               };

            Resources.Add("cardStyle", cardStyle);

            var hideNavigationBarGlobalStyle = new Style(typeof(ContentPage))
            {
                ApplyToDerivedTypes = true,
                Setters = {
                new Setter { Property = NavigationPage.HasNavigationBarProperty, Value = false }
            }
            };

            Resources.Add(hideNavigationBarGlobalStyle);

            // buttons
            var activeButtonStyle =
                new Style(typeof(Views.Tab))
                {
                    Setters =
                    {
                        new Setter { Property = Button.TextColorProperty, Value = Color.White},
                        new Setter { Property = Button.FontSizeProperty, Value = 18 },
                        new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand},
                        new Setter { Property = Button.HeightRequestProperty, Value = 60},
                        new Setter { Property = Button.CornerRadiusProperty, Value = 0},
                        new Setter { Property = Button.FontFamilyProperty, Value = (string)(OnPlatform<string>)Resources["NormalFont"]},
                        new Setter { Property = Button.BackgroundColorProperty, Value = new DynamicResource("primaryColor")}
                    }
                };

            Resources.Add("selectedTabStyle", activeButtonStyle);

            var inActiveButtonStyle =
                new Style(typeof(Views.Tab))
                {
                    BasedOn = (Style)Resources["selectedTabStyle"],
                    Setters =
                    {
                        new Setter { Property = Button.BackgroundColorProperty, Value = (Color)Resources["searchBackgroundColor"]},
                        new Setter { Property = Button.TextColorProperty, Value = Color.Gray},
                    }
                };

            Resources.Add("unselectedTabStyle", inActiveButtonStyle);


            var activePrimaryButton =
                new Style(typeof(Button))
                {
                    Setters =
                    {
                        new Setter { Property = Button.BackgroundColorProperty, Value = new DynamicResource("primaryColor")},
                        new Setter { Property = Button.BorderColorProperty, Value = new DynamicResource("primaryColor")},
                        new Setter { Property = Button.CornerRadiusProperty, Value = 30},
                        new Setter { Property = Button.BorderWidthProperty, Value = 2},
                        new Setter { Property = Button.FontSizeProperty, Value = 10},
                        new Setter { Property = Button.TextColorProperty, Value = (Color)Resources["primaryWhite"]}
                    }
                };

            Resources.Add("selectedButtonStyle", activePrimaryButton);

            var inActivePrimaryButton =
                new Style(typeof(Button))
                {
                    BasedOn = (Style)Resources["selectedButtonStyle"],
                    Setters =
                    {
                        new Setter { Property = Button.BackgroundColorProperty, Value = Color.Transparent},
                        new Setter { Property = Button.TextColorProperty, Value = (Color)Resources["disabledText"]},
                        new Setter { Property = Button.BorderColorProperty, Value = (Color)Resources["disabledColor"]}
                    }
                };

            Resources.Add("unselectedButtonStyle", inActivePrimaryButton);

            var InfoLableStyle =
                new Style(typeof(Label))
                {
                    Setters =
                    {
                        new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Large, typeof(Label)) }
                    }
                };

            Resources.Add("InfoLableStyle", InfoLableStyle);
        }
    }
}
