// Stand-in for FFImageLoading.Forms' CachedImage: an Image with the loading options the app sets
// (no renderer, so they are held, not acted on).
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public double DownsampleHeight { get; set; }

        public double DownsampleWidth { get; set; }

        public bool DownsampleToViewSize { get; set; }

        public bool BitmapOptimizations { get; set; }

        public int LoadingDelay { get; set; }

        public bool FadeAnimationEnabled { get; set; }

        public ImageSource ErrorPlaceholder { get; set; }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        public bool IsLoading { get; private set; }

        public void SetIsLoading(bool isLoading)
        {
            IsLoading = isLoading;
        }
    }
}
