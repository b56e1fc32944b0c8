/*
 * Provides the container window for ribbon-based views: a fill panel, a status bar whose
 * visibility tracks whether it holds any items, and a DockManager bound to the form. The status
 * bar handler is attached in the constructor and detached in Dispose. Its visibility update is
 * posted to the synchronization context captured when the form was constructed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using DevExpress.XtraEditors;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

using Microsoft.Practices.CompositeUI.SmartParts;

using System.Drawing.Design;
using System.CodeDom.Compiler;
using DevExpress.XtraBars.ToolbarForm;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    [SmartPart]
    public class RibbonWindowForm : DevExpress.XtraEditors.XtraForm
    {
        bool hasLoaded = false;
        CollectionChangeEventHandler statusBarCollectionChangedHandler;

        internal DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        /// <summary>
        /// Public so that a workspace can build a DockingWorkspace on this form.
        /// </summary>
        public DevExpress.XtraBars.Docking.DockManager DockManager;
        private System.ComponentModel.IContainer components;
        private SynchronizationContext _syncContext = SynchronizationContext.Current;

        public RibbonWindowForm()
        {
            InitializeComponent();

            statusBarCollectionChangedHandler = StatusBarItemLinks_CollectionChanged;
            this.ribbonStatusBar1.ItemLinks.CollectionChanged += statusBarCollectionChangedHandler;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Once the form has loaded, the ribbon control is taken off the form and disposed;
            // hasLoaded is set only after that.
            this.Controls.Remove(ribbonControl1);
            this.ribbonControl1.Dispose();

            hasLoaded = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Size changes before load or before the handle exists are dropped; after that the
            // base handling is queued with BeginInvoke instead of running inline.
            if (hasLoaded && this.IsHandleCreated)
                BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { base.OnSizeChanged(e); });
        }

        private void StatusBarItemLinks_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            _syncContext.Post(delegate(Object s)
                {
                    // Shown only while it has at least one item link, so removing the last link
                    // hides it again.
                    this.ribbonStatusBar1.Visible = (this.ribbonStatusBar1.ItemLinks.Count > 0);
                }, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ribbonStatusBar1.ItemLinks.CollectionChanged -= statusBarCollectionChangedHandler;
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.DockManager = new DevExpress.XtraBars.Docking.DockManager();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 96);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(292, 150);
            this.panelControl1.TabIndex = 1;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.Controller = this.barAndDockingController1;
            // 
            // ribbonControl1.ExpandCollapseItem
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(292, 96);
            this.ribbonControl1.StatusBar = this.ribbonStatusBar1;
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // ribbonStatusBar1
            // 
            this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 246);
            this.ribbonStatusBar1.Name = "ribbonStatusBar1";
            this.ribbonStatusBar1.Ribbon = this.ribbonControl1;
            this.ribbonStatusBar1.Size = new System.Drawing.Size(292, 27);
            this.ribbonStatusBar1.Visible = false;
            // 
            // DockManager
            // 
            this.DockManager.Controller = this.barAndDockingController1;
            this.DockManager.Form = this;
            this.DockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // RibbonWindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "RibbonWindowForm";
            this.Text = "XtraForm1";
            this.Move += new System.EventHandler(this.RibbonWindowForm_Move);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Exposes the ribbon whose pages and status bar the window workspace binds its extension
        /// sites to.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon
        {
            get { return ribbonControl1; }
        }

        private void RibbonWindowForm_Move(object sender, EventArgs e)
        {
        }
    }
}
