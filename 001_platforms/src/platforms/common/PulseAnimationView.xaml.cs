/*
 * Plays an endlessly repeating pulse across the children of parentGrid. Each child in turn grows
 * to 1.5 times the base scale and shrinks back, while the child before it drops 0.3 below base.
 * The constructor reads Dot1's scale as that base, then builds and commits the animation.
 * ViewColor changes are written into the view's resources under BackgroundDotsStyle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PulseAnimationView : ContentView
	{
        public static readonly BindableProperty ViewColorProperty =
        BindableProperty.Create(propertyName: "ViewColor",
                                returnType: typeof(Color),
                                declaringType: typeof(PulseAnimationView),
                                defaultValue: default(Color),
                                defaultBindingMode: BindingMode.OneWay,
                                validateValue: null,
                                propertyChanged: BoxViewStylePropertyChanged);

        private readonly double scale;
        private const uint animationRate = 20;
        private const uint animationDuration = 2000;
        private const string loadingIndicatorPulseAnimation = "loadingIndicatorPulseAnimation";

        public PulseAnimationView ()
		{
			InitializeComponent ();
            // This must come after InitializeComponent, because Dot1 exists only afterwards; every
            // scale in RunAnimations is relative to this base.
            scale = Dot1.Scale;
			RunAnimations();
		}

        public Color ViewColor
        {
            get { return (Color)GetValue(ViewColorProperty); }
            set { SetValue(ViewColorProperty, value); }
        }

        private static void BoxViewStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var pViewInstance = bindable as MobileComponents.PulseAnimationView;
            // Values that are not a Color are ignored, so the previous resource stays in place.
            if (newValue is Color)
            {
                var resourceValue = (Color)newValue;
                pViewInstance.Resources["BackgroundDotsStyle"] = resourceValue;
            }
        }

        void RunAnimations()
        {
            var loadingIndicatorAnimation = new Animation();
            var animations = new List<Animation>();

            foreach (var child in parentGrid.Children)
            {
                //Growing animation
                animations.Add(new Animation((v) => child.Scale = v, scale, scale *1.5));

                //Shinking animation
                animations.Add(new Animation((v) => child.Scale = v, scale * 1.5, scale));

                // For the first child this is -1, so only later children shrink their predecessor.
                var previousIndex = parentGrid.Children.IndexOf(child) - 1;
                if (previousIndex != -1)
                {
                    animations.Add(new Animation((v) => parentGrid.Children[previousIndex].Scale = v, scale, scale - 0.3));
                }
                // The last child also shrinks itself, which ends the cycle before it starts again
                // with the first child.
                if (parentGrid.Children.IndexOf(child) == parentGrid.Children.Count - 1)
                {
                    animations.Add(new Animation((v) => child.Scale = v, scale, scale - 0.3));
                }
            }

            var startingPoint = 0.0;
            // Each animation gets an equal slice of the timeline. With three children there are
            // 2+3+4 = 9 animations, so each spans about 0.1111 of the 2000 ms run.
            var interval = (0.9999 / animations.Count);
            var endPoint = interval;

            foreach (var animation in animations)
            {
                // The slices are laid end to end in list order, so the pulse travels from child to
                // child.
                loadingIndicatorAnimation.Add((startingPoint), (endPoint), animation);
                startingPoint = endPoint;
                endPoint = startingPoint + interval;
            }

            // Returning true from the repeat callback restarts the animation after each run, so it
            // keeps looping. Each run lasts 2000 ms, with a frame every 20 ms.
            loadingIndicatorAnimation.Commit(this, loadingIndicatorPulseAnimation, animationRate, animationDuration, Easing.SinInOut, (v, c) => { }, () => true);
        }
    }
}
