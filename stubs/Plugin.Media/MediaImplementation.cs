// Stand-in for Plugin.Media: the stand-in camera draws a real JPEG (SkiaSharp) into Pictures/ in the app's
// data folder; the gallery holds those pictures, and picking gives a resized copy of the newest one (in PickedPhotos/).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;
using Xamarin.Essentials;

namespace Plugin.Media
{
    internal class MediaImplementation : IMedia
    {
        private const int SensorWidth = 1280;
        private const int SensorHeight = 960;

        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        private static string PicturesDirectory => Path.Combine(Platform.AppDataDirectory, "Pictures");

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var directory = Path.Combine(PicturesDirectory, options.Directory ?? string.Empty);
            var path = UniquePath(directory, options.Name ?? $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}.jpg");
            using (var photo = Shoot())
            {
                Save(photo, options, path);
            }

            // This always gives a file, unlike Plugin.Media, whose TakePhotoAsync gives null when
            // the user cancels the camera.
            return Task.FromResult(new MediaFile(path));
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            options = options ?? new PickMediaOptions();
            var newest = Directory.Exists(PicturesDirectory)
                ? new DirectoryInfo(PicturesDirectory).GetFiles("*.jpg", SearchOption.AllDirectories).OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                : null;
            var path = UniquePath(Path.Combine(Platform.AppDataDirectory, "PickedPhotos"), "picked.jpg");
            using (var photo = newest == null ? Shoot() : SKBitmap.Decode(newest.FullName))
            {
                Save(photo, options, path);
            }

            // Never null here, while the real PickPhotoAsync gives null when the user cancels the
            // picker.
            return Task.FromResult(new MediaFile(path));
        }

        private static SKBitmap Shoot()
        {
            var now = DateTime.Now;
            var bitmap = new SKBitmap(SensorWidth, SensorHeight);
            using (var canvas = new SKCanvas(bitmap))
            using (var paint = new SKPaint { IsAntialias = true })
            {
                paint.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, 0),
                    new SKPoint(SensorWidth, SensorHeight),
                    new[] { SKColor.FromHsl(now.Second * 6, 60, 70), SKColor.FromHsl(now.Minute * 6, 60, 30) },
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(0, 0, SensorWidth, SensorHeight, paint);
                paint.Shader = null;
                paint.Color = SKColors.White;
                canvas.DrawCircle(SensorWidth * (now.Millisecond + 1) / 1001f, SensorHeight / 2f, SensorHeight / 4f, paint);
            }

            return bitmap;
        }

        private static void Save(SKBitmap photo, PickMediaOptions options, string path)
        {
            var scale = options.PhotoSize == PhotoSize.Small ? 0.25f : options.PhotoSize == PhotoSize.Medium ? 0.5f : options.PhotoSize == PhotoSize.Large ? 0.75f : 1f;
            var info = new SKImageInfo(Math.Max(1, (int)(photo.Width * scale)), Math.Max(1, (int)(photo.Height * scale)));
            using (var resized = photo.Resize(info, new SKSamplingOptions(SKFilterMode.Linear)))
            using (var file = File.Create(path))
            {
                resized.Encode(file, SKEncodedImageFormat.Jpeg, options.CompressionQuality);
            }
        }

        private static string UniquePath(string directory, string name)
        {
            Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, name);
            for (var i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(directory, $"{Path.GetFileNameWithoutExtension(name)}_{i}{Path.GetExtension(name)}");
            }

            return path;
        }
    }
}
