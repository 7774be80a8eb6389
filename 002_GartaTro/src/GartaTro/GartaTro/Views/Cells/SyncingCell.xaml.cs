/*
 * Shows a title and an SVG status icon whose image follows a SyncState: CorrectIcon for Complete,
 * IncorrectIcon for Error, and a spinning SyncIcon for Syncing. Bindable properties carry the
 * title, the state and a command for the icon. Setting State swaps the icon on the main thread and
 * then either starts a rotation loop or stops it through a shared CancellationTokenSource. The
 * constructor routes the icon's command and parameter through the cell's own properties.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Enums;
using MobileComponents;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SyncingCell : ContentView
    {
        /// <summary>
        /// Shared by the rotation loop and AbortAnimation. A cancelled source cannot be reset, so
        /// the Syncing case replaces it before starting a new loop.
        /// </summary>
        CancellationTokenSource cancelToken = new CancellationTokenSource();

        public SyncingCell()
        {
            InitializeComponent();

            // Binding with source this forwards ImageCommand and ImageCommandParameter to the
            // image, so a command set on the cell runs when the image invokes it.
            syncImage.SetBinding(SvgImageView.CommandProperty, new Binding("ImageCommand", source: this));
            syncImage.SetBinding(SvgImageView.CommandParameterProperty, new Binding("ImageCommandParameter", source: this));
        }

        #region Title
        public string TitleText
        {
            get { return GetValue(TitleTextProperty)?.ToString(); }
            set { SetValue(TitleTextProperty, value); }
        }

        public static BindableProperty TitleTextProperty =
            BindableProperty.Create(
                "TitleText", typeof(string), typeof(SyncingCell), "",
                propertyChanged: TitlePropertyChanged);

        public static void TitlePropertyChanged(BindableObject @object, object oldValue, object newVal)
        {
            (@object as SyncingCell).titleLabel.Text = newVal?.ToString();
        }
        #endregion

        #region Syncing Stuff

        /// <summary>
        /// The default comes from the creator, which runs for each cell the first time the value is
        /// needed, rather than from the null default value.
        /// </summary>
        public static BindableProperty StateProperty =
            BindableProperty.Create(
                "State", typeof(SyncState), typeof(SyncingCell), null,
                propertyChanged: SyncingStatePropertyChanged,
                defaultValueCreator: SyncingDefaultValueCreator);

        public SyncState State
        {
            get { return (SyncState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Sets the default state, when SyncingCell is first loaded.
        /// </summary>
        static object SyncingDefaultValueCreator(BindableObject bindable)
        {
            (bindable as SyncingCell).syncImage.ResourceId = SvgConstants.CorrectIcon;
            // Complete as the starting state means a new cell shows CorrectIcon and does not spin.
            return SyncState.Complete;
        }

        private static void SyncingStatePropertyChanged(BindableObject @object, object oldVal, object newVal)
        {
            // The icon and its animations are UI objects, so all changes are posted to the main
            // thread, whichever thread set State.
            Device.BeginInvokeOnMainThread(async () =>
            {
                SyncingCell sCell = @object as SyncingCell;

                switch ((SyncState)newVal)
                {
                    case SyncState.Complete:
                        sCell.syncImage.ResourceId = SvgConstants.CorrectIcon;
                        AbortAnimation(sCell.syncImage, sCell.cancelToken);
                        break;
                    case SyncState.Error:
                        sCell.syncImage.ResourceId = SvgConstants.IncorrectIcon;
                        AbortAnimation(sCell.syncImage, sCell.cancelToken);
                        break;
                    case SyncState.Syncing:
                        sCell.syncImage.ResourceId = SvgConstants.SyncIcon;
                        // After Syncing → Complete, the source is cancelled. On the next Syncing,
                        // reusing it would end the loop at once, so a fresh source is created.
                        if (sCell.cancelToken.IsCancellationRequested)
                        {
                            sCell.cancelToken = new CancellationTokenSource();
                        }
                        // The loop runs until Complete or Error cancels this same source through
                        // AbortAnimation.
                        await AnimateViewAsync(sCell.syncImage, sCell.cancelToken).ConfigureAwait(false);
                        break;
                }
            });
        }

        #region SvgView
        public static BindableProperty ImageCommandProperty =
            BindableProperty.Create(nameof(ImageCommand),typeof(ICommand),
                typeof(SyncingCell), null);

        public ICommand ImageCommand
        {
            get => (ICommand)GetValue(ImageCommandProperty);
            set => SetValue(ImageCommandProperty, value);
        }

        public static readonly BindableProperty ImageCommandParameterProperty =
            BindableProperty.Create(nameof(ImageCommandParameter),typeof(object), 
                typeof(SyncingCell),null);

        public object ImageCommandParameter
        {
            get => GetValue(ImageCommandParameterProperty);
            set => SetValue(ImageCommandParameterProperty, value);
        }

        #endregion

        /// <summary>
        /// Rotates the element repeatedly until cancellation is requested.
        /// </summary>
        static async Task AnimateViewAsync(VisualElement element, CancellationTokenSource cancellation)
        {
            // Cancellation is checked only between turns. A turn that is already running ends when
            // CancelAnimations stops it.
            while (!cancellation.IsCancellationRequested)
            {
                await element.RotateTo(360, 800, Easing.Linear).ConfigureAwait(false);
                // Snaps back to 0 with no duration. Without this, the rotation would stay at 360,
                // and the next RotateTo(360) would not move the element.
                await element.RotateTo(0, 0).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Cancels the token before stopping the animations. The awaited RotateTo then returns, and
        /// the loop sees the cancellation and exits.
        /// </summary>
        static void AbortAnimation(VisualElement element, CancellationTokenSource cancellation)
        {
            cancellation.Cancel(false);  // Needed because the cancellation will break outside the while loop.
            element.CancelAnimations();
        }
        #endregion
    }
}
