/*
 * A list cell that shows a title, an optional subtitle and an optional "next" icon. Each is driven
 * by a bindable property whose change callback copies the new value onto an element declared in
 * the cell's XAML (titleLabel, subTitleLabel, nextIcon). Xamarin.Forms runs these callbacks only
 * when a stored value actually changes. Until a binding sets a non-default value, those elements
 * keep whatever the XAML gives them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace GartaTro.Views.Cells {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class DualTextViewCell : ViewCell {

        public DualTextViewCell () {
            // Builds the XAML elements that every change callback below writes into, so no
            // property may be set before this runs.
            InitializeComponent ();
        }

        #region title text
        /// <summary>
        /// Bindings default to TwoWay, so changes made through TitleText also flow back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create (
            propertyName: "TitleText",
            returnType: typeof (string),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            declaringType: typeof (DualTextViewCell),
            propertyChanged: TitleTextChange);

        static void TitleTextChange (BindableObject bindable, object oldValue, object newValue) {
            var titleCell = bindable as DualTextViewCell;

            // A null value becomes an empty label rather than null text; for example, TitleText =
            // null shows "".
            titleCell.titleLabel.Text = newValue?.ToString () ?? string.Empty;
        }

        public string TitleText {
            // Returns null only if null was stored; the default is an empty string.
            get { return GetValue (TitleTextProperty)?.ToString (); }
            set { SetValue (TitleTextProperty, value); }
        }
        #endregion

        #region subtitle text
        public static readonly BindableProperty SubTitleTextProperty = BindableProperty.Create (
            propertyName: "SubTitleText",
            returnType: typeof (string),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            declaringType: typeof (DualTextViewCell),
            propertyChanged: SubTitleTextChange);

        static void SubTitleTextChange (BindableObject bindable, object oldValue, object newValue) {
            var subTitleCell = bindable as DualTextViewCell;

            subTitleCell.subTitleLabel.Text = newValue?.ToString () ?? string.Empty;
        }

        public string SubTitleText {
            get { return GetValue (SubTitleTextProperty)?.ToString (); }
            set { SetValue (SubTitleTextProperty, value); }
        }
        #endregion

        #region subtitle visible
        /// <summary>
        /// Registered under the name "IsSubTitleVisible", matching the CLR property rather than
        /// this field's name.
        /// </summary>
        public static readonly BindableProperty SubtitleVisibleProperty = BindableProperty.Create (
            propertyName: "IsSubTitleVisible",
            returnType: typeof (bool),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            declaringType: typeof (DualTextViewCell),
            propertyChanged: SubTitleVisibileChanged);

        public bool IsSubTitleVisible {
            get { return (bool) GetValue (SubtitleVisibleProperty); }
            set { SetValue (SubtitleVisibleProperty, value); }
        }

        static void SubTitleVisibileChanged (BindableObject bindable, object oldVal, object newVal) {
            var dualCell = bindable as DualTextViewCell;
            // A null value falls back to true, the same as the property's default, so the subtitle
            // stays shown.
            dualCell.subTitleLabel.IsVisible = newVal != null ? (bool) newVal : true;
        }
        #endregion

        #region next visible
        public static readonly BindableProperty NextIconIsVisibleProperty = BindableProperty.Create (
            propertyName: "NextIconIsVisible",
            returnType: typeof (bool),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            declaringType: typeof (DualTextViewCell),
            propertyChanged: NextIconVisibilityChanged);

        public bool NextIconIsVisible {
            get { return (bool) GetValue (NextIconIsVisibleProperty); }
            set { SetValue (NextIconIsVisibleProperty, value); }
        }

        static void NextIconVisibilityChanged (BindableObject bindable, object oldValue, object newValue) {
            var dualCell = bindable as DualTextViewCell;

            // A null value falls back to false, matching the default, which keeps the icon hidden.
            dualCell.nextIcon.IsVisible = newValue != null ? (bool) newValue : false;
        }
        #endregion
    }
}
