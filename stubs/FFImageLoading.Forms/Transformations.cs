// Stand-in for FFImageLoading's image transformations: the circle crop the app adds to photo thumbnails.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation
    {
        public double BorderSize { get; set; }

        public string BorderHexColor { get; set; }
    }
}
