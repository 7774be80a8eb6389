/*
 * A footer for stepping through a sequence of pages, with back, next/finish and loop buttons that
 * pass their work to an INavHandler. Setting NavHandler installs a callback on the handler that
 * relabels the next button, toggles the loop button and relays hasNext through OnFooterUpdated.
 * Next and loop both save the log before moving. Next decides whether to finish or advance by
 * reading its own label.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Commands;
using GartaTro.Services;
using GartaTro.Locale;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FooterNavView : ContentView
    {
        public ICommand NextCommand { get; set; }
        public ICommand LoopCommand { get; set; }

        bool isBack;
        /// <summary>
        /// The setter calls ShowOnlyBack on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsOnlyBack
        {
            get => isBack;
            set
            {
                isBack = value;
                ShowOnlyBack(value);
            }
        }

        public static readonly BindableProperty IsNextEnabledProperty = BindableProperty.Create(nameof(IsNextEnabled), typeof(bool), typeof(FooterNavView), true);
        public bool IsNextEnabled
        {
            get => (bool)GetValue(IsNextEnabledProperty);
            set => SetValue(IsNextEnabledProperty, value);
        }

        bool isNextEnabled;

        INavHandler navhandler;
        /// <summary>
        /// Assigning overwrites the handler's UpdateHasNext delegate, so only the footer assigned
        /// last gets its updates.
        /// </summary>
        public INavHandler NavHandler
        {
            get => navhandler;
            set
            {
                navhandler = value;
                UpdateFooter();
            }
        }

        public Action<bool> OnFooterUpdated;

        public FooterNavView()
        {
            InitializeComponent();

            NextCommand = new BlockingUIDelegateCommand<Button>(sender => NextHandler(sender));

            LoopCommand = new BlockingUIDelegateCommand(LoopHandler);

            // XAML bindings to NextCommand, LoopCommand and IsNextEnabled are resolved against
            // this view's own properties.
            BindingContext = this;
        }

        void UpdateFooter()
        {
            navhandler.UpdateHasNext = (hasNext, isLoop) =>
                {
                    loopBtnLayout.IsVisible = isLoop;

                    // For example, UpdateHasNext(false, true) shows the loop button and labels
                    // next as finish.
                    if (!hasNext)
                    {
                        nextBtn.Text = Strings.Global_Finish;

                    }
                    else
                    {
                        nextBtn.Text = Strings.Global_Next;
                    }

                    OnFooterUpdated?.Invoke(hasNext);
                };
        }

        void ShowOnlyBack(bool isOnlyBack)
        {
            // The layout changes are queued onto the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The width grows from .5 to 1, so back takes over the space that the hidden next
                // button leaves.
                Rectangle rect = isOnlyBack ?
                                 new Rectangle(0, .5, 1, 1) :
                                 new Rectangle(0, .5, .5, 1); //default 

                nextBtn.IsVisible = !isOnlyBack;
                AbsoluteLayout.SetLayoutBounds(backBtn, rect);
            });
        }

        void Back_Clicked(object sender, EventArgs e)
        {
            NavHandler?.GoToPreviousPage();
        }

        async Task NextHandler(Button sender)
        {

            if (NavHandler != null)
            {
                await NavHandler.SaveLogAsync();
                
                // The label equals Global_Finish only after the handler has reported hasNext as
                // false.
                if (sender.Text == Strings.Global_Finish)
                {
                    await Navigator.GoToDashboard(true);
                    await NavHandler.OnFinish(true);
                }
                else
                {
                    await NavHandler.GoToNextPage(false);
                }

            }

        }

        async Task LoopHandler()
        {
            if (NavHandler != null)
            {
                await NavHandler.SaveLogAsync();
                await NavHandler.GoToLoopStartPage();

            }

        }
    }
}
