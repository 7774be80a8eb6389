// Stand-in for Xamarin.Forms: pages (Page, ContentPage, NavigationPage, MasterDetailPage), navigation and alerts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(Page), null);

        bool hasAppeared;

        // The alerts open on screen, oldest first; an alert stays until answered.
        public static readonly List<AlertArguments> OpenAlerts = new List<AlertArguments>();

        public static AlertArguments CurrentAlert
        {
            get
            {
                lock (OpenAlerts)
                {
                    return OpenAlerts.LastOrDefault();
                }
            }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        internal bool HasAppeared
        {
            get { return hasAppeared; }
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        // The page this page shows inside itself (the current page of a navigation page, the detail).
        internal virtual Page VisibleChild
        {
            get { return null; }
        }

        /// <summary>
        /// Xamarin.Forms Page also raises its public Appearing event here and Disappearing in
        /// SendDisappearing; this stub has neither event.
        /// </summary>
        public void SendAppearing()
        {
            if (hasAppeared)
            {
                return;
            }
            hasAppeared = true;
            OnAppearing();
            Registrar.SendShown(this);
            VisibleChild?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!hasAppeared)
            {
                return;
            }
            VisibleChild?.SendDisappearing();
            hasAppeared = false;
            OnDisappearing();
        }

        // The back button: a modal page closes itself unless the override handles it.
        protected virtual bool OnBackButtonPressed()
        {
            var app = Parent as Application;
            if (app == null || app.MainPage == this || !app.ModalStack.Contains(this))
            {
                return false;
            }
            app.PopModal(this);
            return true;
        }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        /// <summary>
        /// Xamarin.Forms hands the alert to the platform through MessagingCenter; this stub only
        /// adds it to OpenAlerts and returns its Result.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var alert = new AlertArguments(title, message, accept, cancel);
            lock (OpenAlerts)
            {
                OpenAlerts.Add(alert);
            }
            return alert.Result;
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create("Content", typeof(View), typeof(ContentPage), null,
                propertyChanged: (b, o, n) => ((ContentPage)b).ContentChanged((View)o, (View)n));

        public View Content
        {
            get { return (View)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        void ContentChanged(View oldContent, View newContent)
        {
            Release(oldContent);
            Adopt(newContent);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new Element[] { Content }.Where(c => c != null); }
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task<Page> PopAsync();

        Task<Page> PopAsync(bool animated);

        Task PopToRootAsync();

        Task PopToRootAsync(bool animated);

        Task PushModalAsync(Page page);

        Task PushModalAsync(Page page, bool animated);

        Task<Page> PopModalAsync();

        Task<Page> PopModalAsync(bool animated);

        void RemovePage(Page page);
    }

    // An element's Navigation: the stack of the navigation page it is in, and the application's modal stack.
    internal sealed class NavigationProxy : INavigation
    {
        readonly Element owner;

        public NavigationProxy(Element owner)
        {
            this.owner = owner;
        }

        NavigationPage NavigationPage
        {
            get
            {
                for (var element = owner; element != null; element = element.Parent)
                {
                    if (element is NavigationPage navigationPage)
                    {
                        return navigationPage;
                    }
                }
                return null;
            }
        }

        NavigationPage RequireNavigationPage()
        {
            return NavigationPage ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }

        static Application App
        {
            get { return Application.Current ?? throw new InvalidOperationException("There is no application."); }
        }

        public IReadOnlyList<Page> ModalStack
        {
            get { return Application.Current?.ModalStack ?? new List<Page>(); }
        }

        public Task PushAsync(Page page)
        {
            return PushAsync(page, true);
        }

        public Task PushAsync(Page page, bool animated)
        {
            // The animated flag is ignored and the returned task is already complete, whereas
            // Xamarin.Forms completes it only after the platform push.
            RequireNavigationPage().Push(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            return PopAsync(true);
        }

        public Task<Page> PopAsync(bool animated)
        {
            return Task.FromResult(RequireNavigationPage().Pop());
        }

        public Task PopToRootAsync()
        {
            return PopToRootAsync(true);
        }

        public Task PopToRootAsync(bool animated)
        {
            RequireNavigationPage().PopToRoot();
            return Task.CompletedTask;
        }

        public Task PushModalAsync(Page page)
        {
            return PushModalAsync(page, true);
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            App.PushModal(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            return PopModalAsync(true);
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            var stack = App.ModalStack;
            if (stack.Count == 0)
            {
                throw new InvalidOperationException("PopModalAsync failed because there are no modal pages.");
            }
            var page = stack[stack.Count - 1];
            App.PopModal(page);
            return Task.FromResult(page);
        }

        public void RemovePage(Page page)
        {
            RequireNavigationPage().Remove(page);
        }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty =
            BindableProperty.Create("HasNavigationBar", typeof(bool), typeof(Page), true);

        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            Push(root);
        }

        public Page CurrentPage
        {
            get { return Stack.LastOrDefault(); }
        }

        internal override Page VisibleChild
        {
            get { return CurrentPage; }
        }

        internal void Push(Page page)
        {
            var old = CurrentPage;
            Stack.Add(page);
            Adopt(page);
            if (HasAppeared)
            {
                old?.SendDisappearing();
                page.SendAppearing();
            }
            OnPropertyChanged(nameof(CurrentPage));
        }

        internal Page Pop()
        {
            if (Stack.Count <= 1)
            {
                return null;
            }
            var page = CurrentPage;
            Stack.RemoveAt(Stack.Count - 1);
            if (HasAppeared)
            {
                page.SendDisappearing();
                CurrentPage.SendAppearing();
            }
            Release(page);
            OnPropertyChanged(nameof(CurrentPage));
            return page;
        }

        internal void PopToRoot()
        {
            if (Stack.Count <= 1)
            {
                return;
            }
            var top = CurrentPage;
            var removed = Stack.Skip(1).ToList();
            Stack.RemoveRange(1, Stack.Count - 1);
            if (HasAppeared)
            {
                top.SendDisappearing();
                CurrentPage.SendAppearing();
            }
            foreach (var page in removed)
            {
                Release(page);
            }
            OnPropertyChanged(nameof(CurrentPage));
        }

        internal void Remove(Page page)
        {
            // When the page is both the current page and the root, Pop leaves it in place and
            // nothing is thrown; Xamarin.Forms throws InvalidOperationException in that case.
            if (page == CurrentPage)
            {
                Pop();
                return;
            }
            if (!Stack.Remove(page))
            {
                throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            }
            Release(page);
        }

        // The back button: the current page may handle it, else the navigation page pops.
        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            if (Stack.Count > 1)
            {
                Pop();
                return true;
            }
            return base.OnBackButtonPressed();
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Stack.ToList(); }
        }
    }

    public class MasterDetailPage : Page
    {
        public static readonly BindableProperty IsPresentedProperty =
            BindableProperty.Create("IsPresented", typeof(bool), typeof(MasterDetailPage), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((MasterDetailPage)b).PresentedChanged((bool)n));

        public static readonly BindableProperty IsGestureEnabledProperty =
            BindableProperty.Create("IsGestureEnabled", typeof(bool), typeof(MasterDetailPage), true);

        Page master;
        Page detail;

        public Page Master
        {
            get { return master; }
            // Xamarin.Forms rejects a null Master once one is set, and a page that already has a
            // parent; this setter checks neither.
            set
            {
                Release(master);
                master = value;
                Adopt(master);
                OnPropertyChanged();
            }
        }

        public Page Detail
        {
            get { return detail; }
            // As with Master, this setter does not reject null or a page that already has a
            // parent, which Xamarin.Forms does.
            set
            {
                var old = detail;
                if (HasAppeared)
                {
                    old?.SendDisappearing();
                }
                Release(old);
                detail = value;
                Adopt(detail);
                OnPropertyChanged();
                if (HasAppeared)
                {
                    detail?.SendAppearing();
                }
            }
        }

        public bool IsPresented
        {
            get { return (bool)GetValue(IsPresentedProperty); }
            set { SetValue(IsPresentedProperty, value); }
        }

        public bool IsGestureEnabled
        {
            get { return (bool)GetValue(IsGestureEnabledProperty); }
            set { SetValue(IsGestureEnabledProperty, value); }
        }

        internal override Page VisibleChild
        {
            get { return detail; }
        }

        void PresentedChanged(bool presented)
        {
            if (HasAppeared && master != null)
            {
                if (presented)
                {
                    master.SendAppearing();
                }
                else
                {
                    master.SendDisappearing();
                }
            }
        }

        // The back button closes the flyout first, then goes to the detail.
        protected override bool OnBackButtonPressed()
        {
            if (IsPresented)
            {
                IsPresented = false;
                return true;
            }
            return detail != null && detail.SendBackButtonPressed();
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new[] { master, detail }.Where(p => p != null); }
        }
    }

    /// <summary>
    /// In Xamarin.Forms, Shell is a page class and NavBarIsVisible is an attached property with
    /// static Get and Set accessors; here Shell is a static class holding only this property, made
    /// with Create rather than CreateAttached.
    /// </summary>
    public static class Shell
    {
        public static readonly BindableProperty NavBarIsVisibleProperty =
            BindableProperty.Create("NavBarIsVisible", typeof(bool), typeof(Shell), true);
    }
}
