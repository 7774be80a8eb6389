// Stand-in for Xamarin.Forms: Application (current app, main page, modal stack, resources, life cycle).
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.PlatformConfiguration;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        static Application current;
        Page mainPage;
        bool started;
        readonly List<Page> modalStack = new List<Page>();

        public Application()
        {
            current = this;
        }

        public static Application Current
        {
            get { return current; }
            set { current = value; }
        }

        public Page MainPage
        {
            get { return mainPage; }
            set
            {
                // A null page is accepted here, whereas Xamarin.Forms throws ArgumentNullException
                // when MainPage is set to null.
                if (mainPage == value)
                {
                    return;
                }
                var old = mainPage;
                if (started && modalStack.Count == 0)
                {
                    old?.SendDisappearing();
                }
                Release(old);
                mainPage = value;
                Adopt(mainPage);
                OnPropertyChanged();
                if (started && modalStack.Count == 0)
                {
                    mainPage?.SendAppearing();
                }
            }
        }

        public ResourceDictionary Resources
        {
            get { return ResourcesCore; }
            set { ResourcesCore = value; }
        }

        public IReadOnlyList<Page> ModalStack
        {
            get { return modalStack; }
        }

        // The page on top: the last modal page, else the main page.
        public Page TopPage
        {
            get { return modalStack.LastOrDefault() ?? mainPage; }
        }

        internal void PushModal(Page page)
        {
            var old = TopPage;
            modalStack.Add(page);
            Adopt(page);
            if (started)
            {
                old?.SendDisappearing();
                page.SendAppearing();
            }
        }

        internal void PopModal(Page page)
        {
            var wasTop = page == TopPage;
            modalStack.Remove(page);
            if (started && wasTop)
            {
                page.SendDisappearing();
                TopPage?.SendAppearing();
            }
            Release(page);
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new[] { mainPage }.Where(p => p != null).Concat(modalStack.ToList()); }
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        // The host starts the app: OnStart runs, then the page on top appears.
        public void SendStart()
        {
            OnStart();
            started = true;
            TopPage?.SendAppearing();
        }

        public void SendSleep()
        {
            OnSleep();
        }

        public void SendResume()
        {
            OnResume();
        }

        public IPlatformElementConfiguration<T, Application> On<T>() where T : IConfigPlatform
        {
            return new PlatformElementConfiguration<T, Application>(this);
        }
    }
}
