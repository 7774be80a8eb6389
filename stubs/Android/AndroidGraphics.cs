// Stand-in for Android.Graphics, Android.Graphics.Drawables, Android.Views and AndroidX.Core.Content (Mono.Android,
// AndroidX): the native view and drawables a renderer sets, and a window's status bar colour. Nothing draws here;
// the objects keep what was set.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
    }

    public class Drawable : Java.Lang.Object
    {
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;

        public LayerDrawable(Drawable[] layers)
        {
            this.layers = layers;
        }
    }

    public class GradientDrawable : Drawable
    {
        ShapeType shape;
        Color color;
        int width;
        int height;

        public void SetShape(ShapeType shape)
        {
            this.shape = shape;
        }

        public void SetColor(Color color)
        {
            this.color = color;
        }

        public void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        // No layout pass runs here, so a view keeps its size before layout: 0 x 0 pixels.
        public int Width
        {
            get { return 0; }
        }

        public int Height
        {
            get { return 0; }
        }

        public Drawable Background { get; set; }
        public Drawable Foreground { get; set; }
    }

    // An activity's window: the status bar is drawn in the colour it is given (black until then).
    public class Window : Java.Lang.Object
    {
        internal Graphics.Color StatusBarColor { get; private set; } = new Graphics.Color(0, 0, 0, byte.MaxValue);

        public void SetStatusBarColor(Graphics.Color color)
        {
            StatusBarColor = color;
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        // The app's drawable resources are not shipped here; a drawable stands for the resource with that id.
        public static Drawable GetDrawable(Context context, int id)
        {
            return new Drawable();
        }
    }
}
