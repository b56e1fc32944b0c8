/*
 * Places each SmartPart on its own page of a DevExpress XtraTabControl, while a Composite UI
 * WorkspaceComposer tracks the SmartParts and the active one. Control flows both ways. The
 * composer calls the explicit interface members, which forward to protected virtual On… methods.
 * In the other direction, a page selection, a close-button click or a SmartPart disposed elsewhere
 * is reported to the composer through Activated, Close or Removed. The pages dictionary maps each
 * SmartPart to its page, and the activating flag stops the two directions from feeding each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces
{
    /// <summary>
    /// A tab control that is a workspace: each SmartPart is a tab page titled by its info; selecting a page
    /// activates its SmartPart, the page's close button closes it.
    /// </summary>
    public class XtraTabWorkspace : XtraTabControl, IWorkspace, IComposableWorkspace<Control, XtraTabSmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, XtraTabSmartPartInfo> composer;
        private readonly Dictionary<Control, XtraTabPage> pages = new Dictionary<Control, XtraTabPage>();
        /// <summary>
        /// True only while OnActivate selects a page, so the SelectedPageChanged that this causes
        /// is not reported back to the composer.
        /// </summary>
        private bool activating;

        public XtraTabWorkspace()
        {
            composer = new WorkspaceComposer<Control, XtraTabSmartPartInfo>(this);
            composer.SmartPartActivated += (s, e) => SmartPartActivated?.Invoke(this, e);
            composer.SmartPartClosing += (s, e) => SmartPartClosing?.Invoke(this, e);
            SelectedPageChanged += OnSelectedPageChanged;
            CloseButtonClick += OnCloseButtonClick;
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public WorkItem WorkItem
        {
            get { return composer.WorkItem; }
            set { composer.WorkItem = value; }
        }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return composer.SmartParts; }
        }

        public object ActiveSmartPart
        {
            get { return composer.ActiveSmartPart; }
        }

        public void Show(object smartPart)
        {
            composer.Show(smartPart);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.Show(smartPart, smartPartInfo);
        }

        public void Activate(object smartPart)
        {
            composer.Activate(smartPart);
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            composer.ApplySmartPartInfo(smartPart, smartPartInfo);
        }

        public void Hide(object smartPart)
        {
            composer.Hide(smartPart);
        }

        public void Close(object smartPart)
        {
            composer.Close(smartPart);
        }

        protected virtual void OnShow(Control smartPart, XtraTabSmartPartInfo smartPartInfo)
        {
            XtraTabPage page = new XtraTabPage();
            // The page is mapped before it joins TabPages, so a SelectedPageChanged raised by the
            // insertion can already find its SmartPart.
            pages[smartPart] = page;
            smartPart.Dock = DockStyle.Fill;
            page.Controls.Add(smartPart);
            // Watched so that a SmartPart disposed by its owner is dropped from the composer;
            // OnClose unhooks the handler again.
            smartPart.Disposed += SmartPartDisposed;
            // TabIndex takes precedence over Position and is clamped to the page count: TabIndex 5
            // with 3 pages inserts at 3, the end. Without a TabIndex, Beginning puts the page
            // first and any other position appends it.
            if (smartPartInfo.TabIndex.HasValue)
                TabPages.Insert(Math.Min(smartPartInfo.TabIndex.Value, TabPages.Count), page);
            else if (smartPartInfo.Position == Microsoft.Practices.CompositeUI.WinForms.TabPosition.Beginning)
                TabPages.Insert(0, page);
            else
                TabPages.Add(page);
            // Runs only after the page is mapped and added, because it reads pages[smartPart]; it
            // also applies the PageVisible the info asks for.
            OnApplySmartPartInfo(smartPart, smartPartInfo);
            // A page meant to stay hidden is not activated, because OnActivate would make it
            // visible.
            if (smartPartInfo.ActivateTab && smartPartInfo.PageVisible)
                Activate(smartPart);
        }

        protected virtual void OnApplySmartPartInfo(Control smartPart, XtraTabSmartPartInfo smartPartInfo)
        {
            XtraTabPage page = pages[smartPart];
            // A null title shows as an empty tab caption.
            page.Text = smartPartInfo.Title ?? string.Empty;
            page.Tooltip = smartPartInfo.Description;
            page.Image = smartPartInfo.Image;
            page.PageVisible = smartPartInfo.PageVisible;
        }

        protected virtual void OnActivate(Control smartPart)
        {
            XtraTabPage page = pages[smartPart];
            // The page is made visible first, so a page hidden by OnHide or by its info can still
            // be selected.
            page.PageVisible = true;
            activating = true;
            try
            {
                // If the assignment throws, finally still clears the flag; otherwise every later
                // user selection would be ignored.
                SelectedTabPage = page;
            }
            finally
            {
                activating = false;
            }
        }

        protected virtual void OnHide(Control smartPart)
        {
            pages[smartPart].PageVisible = false;
        }

        protected virtual void OnClose(Control smartPart)
        {
            XtraTabPage page;
            if (!pages.TryGetValue(smartPart, out page))
            {
                return;
            }
            pages.Remove(smartPart);
            // Unhooked so that a later disposal of the closed SmartPart no longer reaches the
            // composer.
            smartPart.Disposed -= SmartPartDisposed;
            // Taken off the page before the page is disposed, because disposing a WinForms control
            // disposes its children; the SmartPart itself survives the close.
            page.Controls.Remove(smartPart);
            TabPages.Remove(page);
            page.Dispose();
        }

        private void OnSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // e.Page is null when no page is selected.
            if (activating || e.Page == null)
            {
                return;
            }
            // Finds the SmartPart by scanning pages; a page not created by OnShow maps to no
            // SmartPart and is ignored.
            Control smartPart = pages.Where(p => p.Value == e.Page).Select(p => p.Key).FirstOrDefault();
            if (smartPart != null)
            {
                // Activated reports a selection that the user has already made on the control.
                composer.Activated(smartPart);
            }
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Acts on the selected page, found by the same scan. Closing goes through Close, so
            // the composer raises SmartPartClosing before OnClose removes the page.
            Control smartPart = pages.Where(p => p.Value == SelectedTabPage).Select(p => p.Key).FirstOrDefault();
            if (smartPart != null)
            {
                Close(smartPart);
            }
        }

        private void SmartPartDisposed(object sender, EventArgs e)
        {
            Control smartPart = (Control)sender;
            if (pages.ContainsKey(smartPart))
            {
                composer.Removed(smartPart);
            }
        }

        void IComposableWorkspace<Control, XtraTabSmartPartInfo>.OnActivate(Control smartPart)
        {
            // Each explicit member forwards to the protected virtual of the same name, so an
            // override in a subclass is what the composer reaches.
            OnActivate(smartPart);
        }

        void IComposableWorkspace<Control, XtraTabSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, XtraTabSmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<Control, XtraTabSmartPartInfo>.OnShow(Control smartPart, XtraTabSmartPartInfo smartPartInfo)
        {
            OnShow(smartPart, smartPartInfo);
        }

        void IComposableWorkspace<Control, XtraTabSmartPartInfo>.OnHide(Control smartPart)
        {
            OnHide(smartPart);
        }

        void IComposableWorkspace<Control, XtraTabSmartPartInfo>.OnClose(Control smartPart)
        {
            OnClose(smartPart);
        }
    }
}
