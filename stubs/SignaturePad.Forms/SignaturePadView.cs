// Stand-in for SignaturePad.Forms: SignaturePadView keeps the drawn strokes as point lists and turns them into
// a PNG (SkiaSharp). A touch on the pad (its tap gesture, or DrawStroke from the device host) draws a stroke;
// the Clear label empties the pad.
using System;
using System.Collections.Generic;
using PointF = System.Drawing.PointF;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SkiaSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        Png
    }

    public class SignaturePadView : ContentView
    {
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);

        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);

        public static readonly BindableProperty CaptionTextProperty = BindableProperty.Create(nameof(CaptionText), typeof(string), typeof(SignaturePadView), "Sign here");

        public static readonly BindableProperty PromptTextProperty = BindableProperty.Create(nameof(PromptText), typeof(string), typeof(SignaturePadView), "X");

        public static readonly BindableProperty ClearTextProperty = BindableProperty.Create(nameof(ClearText), typeof(string), typeof(SignaturePadView), "clear");

        public static readonly BindableProperty StrokeCompletedCommandProperty = BindableProperty.Create(nameof(StrokeCompletedCommand), typeof(ICommand), typeof(SignaturePadView), null);

        public static readonly BindableProperty ClearedCommandProperty = BindableProperty.Create(nameof(ClearedCommand), typeof(ICommand), typeof(SignaturePadView), null);

        private readonly List<PointF[]> strokes = new List<PointF[]>();
        private readonly Label clearLabel;

        public SignaturePadView()
        {
            var captionLabel = new Label();
            captionLabel.SetBinding(Label.TextProperty, new Binding(nameof(CaptionText), source: this));
            var promptLabel = new Label();
            promptLabel.SetBinding(Label.TextProperty, new Binding(nameof(PromptText), source: this));
            clearLabel = new Label { IsVisible = false };
            clearLabel.SetBinding(Label.TextProperty, new Binding(nameof(ClearText), source: this));
            clearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            Content = new StackLayout { Children = { promptLabel, captionLabel, clearLabel } };
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(DrawTouchStroke) });
        }

        public event EventHandler StrokeCompleted;

        public event EventHandler Cleared;

        public Color StrokeColor
        {
            get { return (Color)GetValue(StrokeColorProperty); }
            set { SetValue(StrokeColorProperty, value); }
        }

        public float StrokeWidth
        {
            get { return (float)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }

        public string CaptionText
        {
            get { return (string)GetValue(CaptionTextProperty); }
            set { SetValue(CaptionTextProperty, value); }
        }

        public string PromptText
        {
            get { return (string)GetValue(PromptTextProperty); }
            set { SetValue(PromptTextProperty, value); }
        }

        public string ClearText
        {
            get { return (string)GetValue(ClearTextProperty); }
            set { SetValue(ClearTextProperty, value); }
        }

        public ICommand StrokeCompletedCommand
        {
            get { return (ICommand)GetValue(StrokeCompletedCommandProperty); }
            set { SetValue(StrokeCompletedCommandProperty, value); }
        }

        public ICommand ClearedCommand
        {
            get { return (ICommand)GetValue(ClearedCommandProperty); }
            set { SetValue(ClearedCommandProperty, value); }
        }

        public IEnumerable<IEnumerable<PointF>> Strokes => strokes;

        public bool IsBlank => strokes.Count == 0;

        /// <summary>
        /// A finger drawn across the pad along the given points.
        /// </summary>
        public void DrawStroke(IEnumerable<PointF> points)
        {
            strokes.Add(points.ToArray());
            clearLabel.IsVisible = true;
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
            Execute(StrokeCompletedCommand);
        }

        public void Clear()
        {
            strokes.Clear();
            clearLabel.IsVisible = false;
            Cleared?.Invoke(this, EventArgs.Empty);
            Execute(ClearedCommand);
        }

        /// <summary>
        /// The format argument is ignored and the image is always PNG, whereas the real
        /// SignaturePad also encodes Jpeg.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
        {
            if (IsBlank)
            {
                return Task.FromResult<Stream>(null);
            }

            var points = strokes.SelectMany(s => s).ToList();
            var left = points.Min(p => p.X) - StrokeWidth;
            var top = points.Min(p => p.Y) - StrokeWidth;
            var width = (int)Math.Ceiling(points.Max(p => p.X) - left + StrokeWidth);
            var height = (int)Math.Ceiling(points.Max(p => p.Y) - top + StrokeWidth);
            using (var surface = SKSurface.Create(new SKImageInfo(width, height)))
            using (var paint = new SKPaint { IsAntialias = true, IsStroke = true, StrokeWidth = StrokeWidth, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round })
            {
                var color = StrokeColor;
                paint.Color = new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
                surface.Canvas.Clear(SKColors.Transparent);
                foreach (var stroke in strokes)
                {
                    using (var path = new SKPath())
                    {
                        path.MoveTo(stroke[0].X - left, stroke[0].Y - top);
                        foreach (var point in stroke)
                        {
                            path.LineTo(point.X - left, point.Y - top);
                        }

                        surface.Canvas.DrawPath(path, paint);
                    }
                }

                using (var image = surface.Snapshot())
                {
                    var stream = new MemoryStream();
                    image.Encode(SKEncodedImageFormat.Png, 100).SaveTo(stream);
                    stream.Position = 0;
                    return Task.FromResult<Stream>(stream);
                }
            }
        }

        private void DrawTouchStroke()
        {
            // A tap adds a fixed zigzag of 12 points spaced 20 apart instead of following the
            // finger as the real pad does; its row cycles through five rows spaced 40 apart, so
            // the first and sixth strokes both start at top 20.
            var top = 20 + 40 * (strokes.Count % 5);
            DrawStroke(Enumerable.Range(0, 12).Select(i => new PointF(10 + 20 * i, top + (i % 2) * 20)));
        }

        private void Execute(ICommand command)
        {
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
