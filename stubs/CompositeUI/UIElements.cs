// Stand-in for the Composite UI Application Block (CAB): UI extension sites. A site is a named place in the
// UI (a menu, a ribbon page, a status bar) that an adapter fills; adapters for a UI element come from the
// factories registered in the IUIElementAdapterFactoryCatalog service.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    /// <summary>Puts elements into one UI element (e.g. the item links of a ribbon page group) and takes them out.</summary>
    public interface IUIElementAdapter
    {
        object Add(object uiElement);

        void Remove(object uiElement);
    }

    /// <summary>Base of the adapters that take elements of one type.</summary>
    public abstract class UIElementAdapter<TUIElement> : IUIElementAdapter
    {
        object IUIElementAdapter.Add(object uiElement)
        {
            return Add((TUIElement)uiElement);
        }

        void IUIElementAdapter.Remove(object uiElement)
        {
            Remove((TUIElement)uiElement);
        }

        protected abstract TUIElement Add(TUIElement uiElement);

        protected abstract void Remove(TUIElement uiElement);
    }

    /// <summary>Makes adapters for the UI elements it supports.</summary>
    public interface IUIElementAdapterFactory
    {
        bool Supports(object uiElement);

        IUIElementAdapter GetAdapter(object uiElement);
    }

    public interface IUIElementAdapterFactoryCatalog
    {
        void RegisterFactory(IUIElementAdapterFactory factory);

        IUIElementAdapterFactory GetFactory(object uiElement);
    }

    /// <summary>The factories registered so far; the latest one that supports an element wins.</summary>
    public class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
    {
        private readonly List<IUIElementAdapterFactory> factories = new List<IUIElementAdapterFactory>();

        public void RegisterFactory(IUIElementAdapterFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }
            factories.Add(factory);
        }

        public IUIElementAdapterFactory GetFactory(object uiElement)
        {
            for (int i = factories.Count - 1; i >= 0; i--)
            {
                if (factories[i].Supports(uiElement))
                {
                    return factories[i];
                }
            }
            throw new ArgumentException(string.Format("No UI adapter factory supports {0}.", uiElement == null ? "null" : uiElement.GetType().FullName));
        }
    }

    /// <summary>The sites of a WorkItem; a name not registered here is looked up in the parent WorkItems.</summary>
    public class UIExtensionSiteCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<string, UIExtensionSite.Registration> registered = new Dictionary<string, UIExtensionSite.Registration>();
        private readonly Dictionary<string, UIExtensionSite> views = new Dictionary<string, UIExtensionSite>();

        internal UIExtensionSiteCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public UIExtensionSite this[string siteName]
        {
            get
            {
                UIExtensionSite.Registration registration = Find(siteName);
                if (registration == null)
                {
                    throw new KeyNotFoundException(string.Format("No UI extension site \"{0}\" is registered.", siteName));
                }
                UIExtensionSite view;
                if (!views.TryGetValue(siteName, out view) || view.Site != registration)
                {
                    views[siteName] = view = new UIExtensionSite(registration);
                }
                return view;
            }
        }

        public bool Contains(string siteName)
        {
            return Find(siteName) != null;
        }

        /// <summary>Registers a site filled by the given adapter, or by the adapter the catalog's factories make for the UI element.</summary>
        public void RegisterSite(string siteName, object uiElement)
        {
            if (registered.ContainsKey(siteName))
            {
                throw new ArgumentException(string.Format("The UI extension site \"{0}\" is already registered.", siteName));
            }
            IUIElementAdapter adapter = uiElement as IUIElementAdapter;
            if (adapter == null)
            {
                adapter = owner.Services.Get<IUIElementAdapterFactoryCatalog>(true).GetFactory(uiElement).GetAdapter(uiElement);
            }
            registered[siteName] = new UIExtensionSite.Registration { Adapter = adapter };
        }

        public void UnregisterSite(string siteName)
        {
            registered.Remove(siteName);
            views.Remove(siteName);
        }

        internal void WithdrawAdded()
        {
            foreach (UIExtensionSite view in views.Values)
            {
                view.WithdrawAdded();
            }
            views.Clear();
            registered.Clear();
        }

        private UIExtensionSite.Registration Find(string siteName)
        {
            for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
            {
                UIExtensionSite.Registration registration;
                if (workItem.UIExtensionSites.registered.TryGetValue(siteName, out registration))
                {
                    return registration;
                }
            }
            return null;
        }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    using Microsoft.Practices.CompositeUI.UIElements;

    /// <summary>
    /// A registered site as seen from one WorkItem. Elements added through it are withdrawn when that WorkItem
    /// is disposed.
    /// </summary>
    public class UIExtensionSite
    {
        private readonly Registration registration;
        private readonly List<object> addedHere = new List<object>();

        internal UIExtensionSite(Registration registration)
        {
            this.registration = registration;
        }

        internal Registration Site
        {
            get { return registration; }
        }

        public TElement Add<TElement>(TElement uiElement)
        {
            object added = registration.Adapter.Add(uiElement);
            registration.Elements.Add(uiElement);
            addedHere.Add(uiElement);
            return added is TElement ? (TElement)added : uiElement;
        }

        public bool Contains(object uiElement)
        {
            return registration.Elements.Contains(uiElement);
        }

        public void Remove(object uiElement)
        {
            if (registration.Elements.Remove(uiElement))
            {
                addedHere.Remove(uiElement);
                registration.Adapter.Remove(uiElement);
            }
        }

        internal void WithdrawAdded()
        {
            foreach (object element in addedHere.ToArray())
            {
                Remove(element);
            }
        }

        internal sealed class Registration
        {
            public IUIElementAdapter Adapter;
            public readonly List<object> Elements = new List<object>();
        }
    }
}
