// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, FormsAppCompatActivity and the renderer base classes.
// The platform keeps a renderer for each shown element that an [assembly: ExportRenderer] names: when Xamarin.Forms
// shows an element (Registrar.ElementShown), the renderer exported for its type (or the nearest base type, and its
// Visual where the export names visuals) is created and handed the element, which calls its OnElementChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target) : this(handler, target, null)
        {
        }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals)
        {
            Handler = handler;
            Target = target;
            SupportedVisuals = supportedVisuals ?? new Type[0];
        }

        internal Type Handler { get; }
        internal Type Target { get; }
        internal Type[] SupportedVisuals { get; }
    }

    public static class Forms
    {
        static bool initialized;
        static Context context;
        static List<ExportRendererAttribute> exports;
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        /// <summary>
        /// This only subscribes renderer creation once and keeps the latest context, while
        /// Xamarin.Forms' Init also sets up the Device platform services and registers the
        /// platform's handlers.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            if (!initialized)
            {
                initialized = true;
                Registrar.ElementShown += OnElementShown;
            }
            context = activity;
        }

        static void OnElementShown(VisualElement element)
        {
            if (renderers.TryGetValue(element, out _))
            {
                return;
            }
            var rendererType = GetRendererType(element);
            if (rendererType != null)
            {
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, context);
                renderers.Add(element, renderer);
                renderer.SetElement(element);
            }
        }

        static Type GetRendererType(VisualElement element)
        {
            var visual = element.Visual?.GetType();
            for (var type = element.GetType(); type != null; type = type.BaseType)
            {
                var candidates = Exports().Where(e => e.Handler == type).ToList();
                var export = candidates.FirstOrDefault(e => e.SupportedVisuals.Contains(visual)) ?? candidates.FirstOrDefault(e => e.SupportedVisuals.Length == 0);
                if (export != null)
                {
                    return export.Target;
                }
            }
            return null;
        }

        // The app's assemblies are the ones beside it (what an Android package holds).
        static List<ExportRendererAttribute> Exports()
        {
            if (exports == null)
            {
                foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        Assembly.Load(AssemblyName.GetAssemblyName(file));
                    }
                    catch (BadImageFormatException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                }
                exports = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Forms).Assembly.GetName().Name))
                    .SelectMany(a => a.GetCustomAttributes<ExportRendererAttribute>()).ToList();
            }
            return exports;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application application;
        bool paused;

        protected void LoadApplication(Application application)
        {
            Forms.Init(this, null);
            this.application = application;
            Application.Current = application;
            application.SendStart();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            if (paused)
            {
                paused = false;
                application?.SendResume();
            }
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            paused = true;
            application?.SendSleep();
        }
    }

    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            }
            Element = (TView)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null)
            {
                Control = CreateNativeControl();
            }
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected abstract TNativeView CreateNativeControl();
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, global::Android.Views.View>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// A plain Android View stands in here, while the Xamarin.Forms renderer's control is an
        /// EditText that opens a date dialog when tapped.
        /// </summary>
        protected override global::Android.Views.View CreateNativeControl()
        {
            return new global::Android.Views.View(Context);
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class ButtonRenderer : ViewRenderer<Button, global::Android.Views.View>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// A plain Android View stands in here, while the Xamarin.Forms AppCompat renderer's
        /// control is an AppCompatButton.
        /// </summary>
        protected override global::Android.Views.View CreateNativeControl()
        {
            return new global::Android.Views.View(Context);
        }
    }
}
