// Stand-in for Plugin.Media: CrossMedia.Current, the phone's camera and gallery.
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }
}
