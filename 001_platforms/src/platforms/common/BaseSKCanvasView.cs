/*
 * Routes SkiaSharp paint events to an overridable DoPaintSurface hook, which draws nothing unless
 * a subclass overrides it.
 */
using SkiaSharp.Views.Forms;

namespace MobileComponents
{
    public class BaseSKCanvasView : SKCanvasView
    {
        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            DoPaintSurface(e);
        }

        protected virtual void DoPaintSurface(SKPaintSurfaceEventArgs e)
        {
        }
    }
}
