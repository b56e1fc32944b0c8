// Stand-in for the Composite UI Application Block (CAB): SmartParts (the views) and the workspaces that show them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>Marks a class as a SmartPart: a view that WorkItems hold among their SmartParts.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }

    /// <summary>How a workspace should show a SmartPart.</summary>
    public interface ISmartPartInfo
    {
        string Title { get; set; }

        string Description { get; set; }
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public SmartPartInfo()
        {
        }

        public SmartPartInfo(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; set; }

        public string Description { get; set; }
    }

    /// <summary>Designer component that keeps the SmartPartInfos of a view.</summary>
    public class SmartPartInfoProvider : Component
    {
        private readonly List<ISmartPartInfo> items = new List<ISmartPartInfo>();

        public List<ISmartPartInfo> Items
        {
            get { return items; }
        }
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        public object SmartPart { get; private set; }
    }

    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        public object SmartPart { get; private set; }
    }

    /// <summary>A place that shows SmartParts.</summary>
    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        ReadOnlyCollection<object> SmartParts { get; }

        object ActiveSmartPart { get; }

        void Show(object smartPart);

        void Show(object smartPart, ISmartPartInfo smartPartInfo);

        void Activate(object smartPart);

        void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);

        void Hide(object smartPart);

        void Close(object smartPart);
    }

    /// <summary>
    /// Base of the workspaces: keeps the SmartParts shown, the active one and the events, and leaves the
    /// showing itself to OnShow, OnActivate, OnHide, OnClose and OnApplySmartPartInfo.
    /// </summary>
    public abstract class Workspace<TSmartPart, TSmartPartInfo> : IWorkspace
        where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly List<TSmartPart> innerSmartParts = new List<TSmartPart>();
        private object activeSmartPart;

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public WorkItem WorkItem { get; set; }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return innerSmartParts.ConvertAll(sp => (object)sp).AsReadOnly(); }
        }

        public object ActiveSmartPart
        {
            get { return activeSmartPart; }
        }

        protected List<TSmartPart> InnerSmartParts
        {
            get { return innerSmartParts; }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        /// <summary>Shows a new SmartPart; one already shown gets the info (if any) and is activated.</summary>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            TSmartPart typed = Typed(smartPart);
            if (innerSmartParts.Contains(typed))
            {
                if (smartPartInfo != null)
                {
                    ApplySmartPartInfo(smartPart, smartPartInfo);
                }
                Activate(smartPart);
                return;
            }
            innerSmartParts.Add(typed);
            OnShow(typed, ConvertFrom(smartPartInfo));
        }

        public void Activate(object smartPart)
        {
            TSmartPart typed = Shown(smartPart);
            OnActivate(typed);
            SetActiveSmartPart(smartPart);
            RaiseSmartPartActivated(smartPart);
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo(Shown(smartPart), ConvertFrom(smartPartInfo));
        }

        public void Hide(object smartPart)
        {
            TSmartPart typed = Shown(smartPart);
            OnHide(typed);
            if (ReferenceEquals(activeSmartPart, smartPart))
            {
                activeSmartPart = null;
            }
        }

        /// <summary>Asks SmartPartClosing first; closes unless a handler cancels.</summary>
        public void Close(object smartPart)
        {
            TSmartPart typed = Shown(smartPart);
            WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
            RaiseSmartPartClosing(e);
            if (!e.Cancel)
            {
                CloseInternal(typed);
            }
        }

        protected void CloseInternal(TSmartPart smartPart)
        {
            OnClose(smartPart);
            innerSmartParts.Remove(smartPart);
            if (ReferenceEquals(activeSmartPart, smartPart))
            {
                activeSmartPart = null;
            }
        }

        protected void SetActiveSmartPart(object smartPart)
        {
            activeSmartPart = smartPart;
        }

        protected void RaiseSmartPartActivated(object smartPart)
        {
            EventHandler<WorkspaceEventArgs> handler = SmartPartActivated;
            if (handler != null)
            {
                handler(this, new WorkspaceEventArgs(smartPart));
            }
        }

        protected void RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            EventHandler<WorkspaceCancelEventArgs> handler = SmartPartClosing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>The given info when it is of this workspace's kind, else a new one with its title and description.</summary>
        protected virtual TSmartPartInfo ConvertFrom(ISmartPartInfo source)
        {
            if (source is TSmartPartInfo)
            {
                return (TSmartPartInfo)source;
            }
            TSmartPartInfo info = new TSmartPartInfo();
            if (source != null)
            {
                info.Title = source.Title;
                info.Description = source.Description;
            }
            return info;
        }

        protected abstract void OnActivate(TSmartPart smartPart);

        protected abstract void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        protected abstract void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);

        protected abstract void OnHide(TSmartPart smartPart);

        protected abstract void OnClose(TSmartPart smartPart);

        private static TSmartPart Typed(object smartPart)
        {
            if (!(smartPart is TSmartPart))
            {
                throw new ArgumentException(string.Format("This workspace shows {0} SmartParts only.", typeof(TSmartPart).Name), "smartPart");
            }
            return (TSmartPart)smartPart;
        }

        private TSmartPart Shown(object smartPart)
        {
            TSmartPart typed = Typed(smartPart);
            if (!innerSmartParts.Contains(typed))
            {
                throw new ArgumentException("The SmartPart is not shown in this workspace.", "smartPart");
            }
            return typed;
        }
    }
}
