/*
 * Shakes the attached view on demand. Whenever the view's binding context changes to a non-null
 * value, the Shake property is filled with a new Command, and because the property binds two-way,
 * that command can flow back to a view model. Running the command vibrates the device and moves
 * the view left and right with shrinking offsets on the main thread. The isAnimating flag drops
 * any request made while a shake is still running.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileComponents.platforms.common
{
    public class ShakeBehaviour : Behavior<View>
    {
        public static readonly BindableProperty ShakeProperty =
            BindableProperty.Create("Shake",
                typeof(ICommand),
                typeof(ShakeBehaviour),
                null, BindingMode.TwoWay);

        /// <summary>
        /// Six steps of 50 ms each give a shake of about 300 ms.
        /// </summary>
        private const uint TranslateDuration = 50;

        private bool isAnimating;

        public event EventHandler OnShaked;

        public ICommand Shake
        {
            get => (ICommand)GetValue(ShakeProperty);
            set => SetValue(ShakeProperty, value);
        }

        public View AssociatedObject { get; private set; }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // Kept so that ShakeIt and the binding-context handler can reach the view.
            AssociatedObject = bindable;
            bindable.BindingContextChanged += OnBindingContextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void ShakeIt()
        {
            if (isAnimating) return;
            isAnimating = true;
            try
            {
                Vibration.Vibrate();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await AssociatedObject.TranslateTo(-15, 0, TranslateDuration);
                    await AssociatedObject.TranslateTo(15, 0, TranslateDuration);
                    await AssociatedObject.TranslateTo(-10, 0, TranslateDuration);
                    await AssociatedObject.TranslateTo(10, 0, TranslateDuration);
                    await AssociatedObject.TranslateTo(-5, 0, TranslateDuration);
                    await AssociatedObject.TranslateTo(5, 0, TranslateDuration);

                    // The last step ends at +5, so this snaps the view back to 0.
                    AssociatedObject.TranslationX = 0;
                    isAnimating = false;
                });
            }
            catch (FeatureNotSupportedException)
            {
                isAnimating = false;
            }
            catch (Exception ex)
            {
                isAnimating = false;
            }
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Behaviors do not inherit the view's binding context, so it is copied here to make
            // the Shake binding resolve against the view's view model.
            BindingContext = AssociatedObject.BindingContext;

            if (BindingContext != null)
                Shake = new Command(() =>
                {
                    ShakeIt();
                });
        }
    }
}
