// Stand-in for SkiaSharp.Views.Forms' SKCanvasView: with no renderer, InvalidateSurface draws at once
// on a raster surface of the view's current size (when it has one) through OnPaintSurface.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public void InvalidateSurface()
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            var info = new SKImageInfo((int)Width, (int)Height);
            using (var surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        /// <summary>
        /// This OnPaintSurface does nothing and the stub has no PaintSurface event, unlike
        /// SkiaSharp's, whose OnPaintSurface raises PaintSurface.
        /// </summary>
        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
        }
    }
}
