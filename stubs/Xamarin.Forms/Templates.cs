// Stand-in for Xamarin.Forms: DataTemplate, DataTemplateSelector, ControlTemplate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class ElementTemplate
    {
        readonly Func<object> loadTemplate;

        internal ElementTemplate()
        {
        }

        /// <summary>
        /// A null type passes this constructor and fails only in CreateContent; Xamarin.Forms
        /// throws ArgumentNullException here.
        /// </summary>
        internal ElementTemplate(Type type) : this(() => Activator.CreateInstance(type))
        {
        }

        internal ElementTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        public object CreateContent()
        {
            if (loadTemplate == null)
            {
                throw new InvalidOperationException("A template with no content cannot create content.");
            }
            return loadTemplate();
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type) : base(type)
        {
        }

        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }

        // A selector picks the template per item; a plain template is itself.
        internal DataTemplate ResolveFor(object item, BindableObject container)
        {
            var template = this;
            while (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, container);
            }
            return template;
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            // Whatever OnSelectTemplate returns is passed on, another selector included, and
            // ResolveFor then follows it; Xamarin.Forms throws NotSupportedException when a
            // selector returns a selector.
            return OnSelectTemplate(item, container);
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate()
        {
        }

        public ControlTemplate(Type type) : base(type)
        {
        }

        public ControlTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }
    }

    internal static class TemplateUtilities
    {
        // Builds a control template's content for a templated view.
        public static Element Instantiate(Element owner, ControlTemplate template)
        {
            if (template == null)
            {
                return null;
            }
            var root = (Element)template.CreateContent();
            root.TemplatedParent = owner;
            return root;
        }

        // Puts the templated view's content into the template's content presenters.
        public static void UpdatePresenters(Element owner, View content)
        {
            var root = (owner as TemplatedView)?.TemplateRoot;
            if (root == null)
            {
                return;
            }
            var presenters = new List<ContentPresenter>();
            FindPresenters(root, root, presenters);
            foreach (var presenter in presenters)
            {
                presenter.Content = content;
            }
        }

        // The presenters of this template only: not inside presented content or another template.
        static void FindPresenters(Element element, Element root, List<ContentPresenter> found)
        {
            if (element is ContentPresenter presenter)
            {
                found.Add(presenter);
                return;
            }
            if (element != root && element.TemplatedParent != null)
            {
                return;
            }
            foreach (var child in element.LogicalChildren.ToList())
            {
                FindPresenters(child, root, found);
            }
        }
    }
}
