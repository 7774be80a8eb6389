/*
 * Zooms its content with a pinch. The gesture updates CurrentScale, and the property's change
 * callback copies the value, floored at 1, onto the content's Scale. Because CurrentScale is
 * bindable, a binding can also set or reset the zoom.
 */
using System;
using Xamarin.Forms;

namespace GartaTro.Views
{
    /// <summary>
    /// Holds an image that a pinch zooms in and out; CurrentScale is the zoom (never below 1).
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        public static readonly BindableProperty CurrentScaleProperty =
            BindableProperty.Create(nameof(CurrentScale), typeof(double), typeof(PinchToZoomContainer), 1.0, propertyChanged: CurrentScaleChanged);

        private double startScale;

        public PinchToZoomContainer()
        {
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);
        }

        public double CurrentScale
        {
            get => (double)GetValue(CurrentScaleProperty);
            set => SetValue(CurrentScaleProperty, value);
        }

        private static void CurrentScaleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var container = (PinchToZoomContainer)bindable;
            if (container.Content != null)
            {
                container.Content.Scale = Math.Max(1, (double)newValue);
            }
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // The zoom at the start of the pinch sets how strongly each step of this gesture
                // changes it.
                startScale = Math.Max(1, CurrentScale);
            }
            else if (e.Status == GestureStatus.Running)
            {
                // Each update's e.Scale is relative to the previous update, so its step is added
                // on. At a start scale of 2, a step of 1.1 adds 0.1 × 2 = 0.2, and the result
                // never drops below 1.
                CurrentScale = Math.Max(1, Math.Max(1, CurrentScale) + (e.Scale - 1) * startScale);
            }
        }
    }
}
