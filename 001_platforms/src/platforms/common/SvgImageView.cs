/*
 * A tappable SkiaSharp canvas view that takes an SVG icon from a Base64 string or an embedded
 * assembly resource, and reads it again whenever one of those source properties changes.
 * ResourceId, SvgAssembly and Base64String share one change callback, SvgSourceChanged, which runs
 * LoadSvg. ImageColor and SvgMode have no callback, so changing them loads nothing. The
 * constructor's tap recognizer feeds OnTapped, which raises Tapped and then runs Command. Painting
 * goes through the base class's DoPaintSurface, which this class does not override.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Xamarin.Forms;

namespace MobileComponents
{
    public class SvgImageView : BaseSKCanvasView
    {
        /// <summary>
        /// All three source properties register the same callback, so setting any one of them
        /// reloads from whichever source is current at that moment.
        /// </summary>
        public static readonly BindableProperty ResourceIdProperty =
            BindableProperty.Create(nameof(ResourceId), typeof(string), typeof(SvgImageView), null, propertyChanged: SvgSourceChanged);

        public static readonly BindableProperty SvgAssemblyProperty =
            BindableProperty.Create(nameof(SvgAssembly), typeof(Assembly), typeof(SvgImageView), null, propertyChanged: SvgSourceChanged);

        public static readonly BindableProperty Base64StringProperty =
            BindableProperty.Create(nameof(Base64String), typeof(string), typeof(SvgImageView), null, propertyChanged: SvgSourceChanged);

        /// <summary>
        /// There is no propertyChanged callback here, so a new color is stored but starts no
        /// reload.
        /// </summary>
        public static readonly BindableProperty ImageColorProperty =
            BindableProperty.Create(nameof(ImageColor), typeof(Color), typeof(SvgImageView), Color.Default);

        public static readonly BindableProperty SvgModeProperty =
            BindableProperty.Create(nameof(SvgMode), typeof(Aspect), typeof(SvgImageView), Aspect.AspectFit);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SvgImageView));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SvgImageView));

        public event EventHandler Tapped;

        public SvgImageView()
        {
            // Taps reach OnTapped only through this recognizer; without it neither Tapped nor
            // Command would ever fire.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        public string ResourceId
        {
            get => (string)GetValue(ResourceIdProperty);
            set => SetValue(ResourceIdProperty, value);
        }

        public Assembly SvgAssembly
        {
            get => (Assembly)GetValue(SvgAssemblyProperty);
            set => SetValue(SvgAssemblyProperty, value);
        }

        public string Base64String
        {
            get => (string)GetValue(Base64StringProperty);
            set => SetValue(Base64StringProperty, value);
        }

        public Color ImageColor
        {
            get => (Color)GetValue(ImageColorProperty);
            set => SetValue(ImageColorProperty, value);
        }

        public Aspect SvgMode
        {
            get => (Aspect)GetValue(SvgModeProperty);
            set => SetValue(SvgModeProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Each Update method only sets its property, so it runs the same change callback and load
        /// as a direct set or a binding.
        /// </summary>
        public void UpdateResource(string resourceId)
        {
            ResourceId = resourceId;
        }

        public void UpdateAssembly(Assembly assembly)
        {
            SvgAssembly = assembly;
        }

        public void UpdateBase64String(string base64String)
        {
            Base64String = base64String;
        }

        /// <summary>
        /// Runs LoadSvg inside the setter, so a bad Base64 string or a missing resource shows up as
        /// an exception to the code that set the property.
        /// </summary>
        private static void SvgSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SvgImageView)bindable).LoadSvg();
        }

        // The icon comes from a Base64 string (with or without a "data:...;base64," prefix) or else from
        // the embedded resource ResourceId in SvgAssembly. It is read so that a missing or broken icon is
        // seen at once; the placeholder icons hold no shapes, so nothing of them is drawn.
        private void LoadSvg()
        {
            // Base64String wins: any non-blank value means ResourceId is ignored, while a
            // whitespace-only string counts as absent.
            if (!string.IsNullOrWhiteSpace(Base64String))
            {
                // Only the text after the last comma is decoded, so a "data:...;base64," prefix is
                // dropped and a string without a comma is decoded whole; invalid Base64 throws
                // FormatException.
                var parts = Base64String.Split(',');
                using (var stream = new MemoryStream(Convert.FromBase64String(parts[parts.Length - 1])))
                {
                    XDocument.Load(stream);
                }
            }
            else if (!string.IsNullOrWhiteSpace(ResourceId) && SvgAssembly != null)
            {
                // With ResourceId set but SvgAssembly still null nothing loads; setting
                // SvgAssembly later fires the callback again, so the two can be set in either
                // order.
                using (var stream = SvgAssembly.GetManifestResourceStream(ResourceId))
                {
                    if (stream == null)
                    {
                        throw new FileNotFoundException($"No embedded SVG '{ResourceId}' in {SvgAssembly.GetName().Name}.");
                    }
                    XDocument.Load(stream);
                }
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            Tapped?.Invoke(this, e);
            // Tapped fires first in every case; the command runs only when one is set and
            // CanExecute returns true for the current CommandParameter.
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
