/*
 * Reverts an entry's text to its previous value whenever a change fails InputValidator's
 * temperature check, listening to TextChanged between attach and detach.
 */
using GartaTro.Core;
using Xamarin.Forms;

namespace GartaTro.Behaviors
{
    /// <summary>
    /// Keeps an entry's text a temperature being typed: a change that is not is undone.
    /// </summary>
    public class InputValidationBehavior : Behavior<Entry>
    {
        private readonly InputValidator validator = new InputValidator();

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // A null new text is checked as an empty string, so clearing the entry stands only if
            // the validator accepts empty text.
            if (!validator.IsValidTemperature(e.NewTextValue ?? string.Empty))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }
    }
}
