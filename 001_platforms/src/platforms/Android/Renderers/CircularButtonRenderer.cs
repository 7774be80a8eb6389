/*
 * Gives Android Buttons that use the CustomVisual visual a round look. When an element attaches,
 * the native button's background is replaced by a layered drawable: a shadow, with an oval filled
 * in the button's BackgroundColor on top. On API levels above 22 a ripple drawable is also set as
 * the foreground. The color is read once, at attach time.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using MobileComponents.Droid;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(Button), typeof(CircularButtonRenderer), new[] { typeof(MobileComponents.CustomVisual) })]
namespace MobileComponents.Droid
{
    public class CircularButtonRenderer : Xamarin.Forms.Platform.Android.AppCompat.ButtonRenderer
    {
        public CircularButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var backgroundColor = e.NewElement.BackgroundColor;
                Drawable shadowDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.circularShadow);
                Drawable circleShapeDrawable = GetCircleShapeDrawable(backgroundColor.ToAndroid(), Control.Width, Control.Height);
                // Layer order matters: the shadow is drawn first, so the colored oval sits on top
                // of it.
                LayerDrawable layerList = new LayerDrawable(new Drawable[] { shadowDrawable, circleShapeDrawable });
                Control.Background = layerList;
                // View.Foreground only exists from API 23, hence the version check.
                if ((int)Android.OS.Build.VERSION.SdkInt > 22)
                {
                    Control.Foreground = ContextCompat.GetDrawable(Context, Resource.Drawable.rippleEffect);
                }
            }
        }

        /// <summary>
        /// Builds an oval GradientDrawable in the given color; width and height become its
        /// intrinsic size.
        /// </summary>
        Drawable GetCircleShapeDrawable(Android.Graphics.Color shapeColor, int width, int height)
        {
            GradientDrawable mShape = new GradientDrawable();
            mShape.SetShape(ShapeType.Oval);
            mShape.SetColor(shapeColor);
            mShape.SetSize(width, height);
            return mShape;
        }

    }
}
