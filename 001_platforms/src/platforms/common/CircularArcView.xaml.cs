/*
 * Draws a filled ellipse whose centre sits on the middle of the canvas's top edge, so only a
 * curved lower band of it shows inside the canvas. FillColor is a bindable property, and each
 * change to it triggers a repaint. A tap first raises Tapped and then runs the bound Command when
 * its CanExecute allows. A size change also forces a repaint, so the shape always follows the
 * current canvas dimensions.
 */
using System;
using System.Windows.Input;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
    [XamlFilePath("platforms/common/CircularArcView.xaml")]
    public partial class CircularArcView : BaseSKCanvasView
    {
        /// <summary>
        /// The default is set to Transparent in the constructor, and any later change calls
        /// FillColorPropertyChanged to repaint.
        /// </summary>
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(
            nameof(FillColor), typeof(Color), typeof(CircularArcView), default(Color), BindingMode.OneWay, null, FillColorPropertyChanged);

        public event EventHandler Tapped;

        public CircularArcView()
        {
            InitializeComponent();
            // DoPaintSurface treats Transparent as "use black", so a new view paints black until a
            // real colour is bound.
            FillColor = Color.Transparent;
        }

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        /// <summary>
        /// The cast relies on the property being registered only on CircularArcView, so bindable is
        /// always this type.
        /// </summary>
        private static void FillColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as CircularArcView).InvalidateSurface();
        }

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(CircularArcView));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(CircularArcView));

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Tapped always fires first. A null Command, or one whose CanExecute returns false for the
        /// current CommandParameter, is skipped.
        /// </summary>
        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            Tapped?.Invoke(this, e);
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }

        /// <summary>
        /// DrawOval takes a centre and radii. For a 200x100 canvas the centre is (100,0) and the
        /// radii are 200 and 100, so the ellipse spans x -100..300 and y -100..100. Its fill
        /// reaches the bottom (y=100) at the centre column and y≈86.6 at both side edges.
        /// </summary>
        protected override void DoPaintSurface(SKPaintSurfaceEventArgs skPaintSurfaceEventArgs)
        {
            var info = skPaintSurfaceEventArgs.Info;
            var canvas = skPaintSurfaceEventArgs.Surface.Canvas;
            // Integer division: an odd width such as 201 puts the centre at x=100.
            var point = new SKPoint(info.Width / 2, 0);
            var size = new SKSize(info.Width, info.Height);

            using var paint = new SKPaint
            {
                Color = FillColor != Color.Transparent ? FillColor.ToSKColor() : SKColors.Black,
                Style = SKPaintStyle.Fill
            };

            canvas.DrawOval(point, size, paint);
        }

        /// <summary>
        /// Repaints so the oval is recomputed from the new Info width and height.
        /// </summary>
        private void SKCanvasView_OnSizeChanged(object sender, EventArgs e)
        {
            InvalidateSurface();
        }
    }
}
