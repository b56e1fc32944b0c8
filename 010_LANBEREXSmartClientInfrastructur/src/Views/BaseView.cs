/*
 * Serves as the base for smart-part views: it tracks unsaved edits, forwards form key presses, and
 * loads and saves per-type settings. Edit tracking uses reflection to find BindingSources in each
 * view's container fields and wires their ListChanged events once. HasChanges then reads or sets a
 * flag across every BaseView in the control tree. The parent form's KeyDown is forwarded to this
 * view and then up through each enclosing BaseView, at most once per event. Settings go through a
 * configuration service as DataContractSerializer XML, cached in one static dictionary that all
 * views share; Dispose saves settings, unhooks the form and leaves the WorkItem.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Filtering.Templates;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.ButtonPanel;
using System.Threading;
using DevExpress.XtraBars.Ribbon;
using System.Linq;
using System.IO;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;
using System.Xml;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    public class BaseView : XtraUserControl, ISmartPartView
    {
        #region Fields

        /// <summary>
        /// Lets Dispose run its cleanup only once, even if it is called again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Captured in OnLoad, so it stays null until the view has loaded.
        /// </summary>
        private SynchronizationContext syncContext;
        private bool hasLoaded;
        /// <summary>
        /// Set once BindingSource handlers are wired; while false, SetHasChanges stores false and
        /// GetHasChanges ignores this view's flag.
        /// </summary>
        private bool isMonitoringChanges;
        private bool hasChanges;
        /// <summary>
        /// Keyed by config type and shared by every BaseView, so a config loaded or saved by one
        /// view is returned to all others without another service call.
        /// </summary>
        private static IDictionary<Type, object> configSettings;

        private IContainer components;
        private IConfigurationService _configurationService;
        /// <summary>
        /// The form whose KeyDown holds our handler, kept so the handler is removed from that same
        /// form after ParentForm has changed.
        /// </summary>
        private Form keyDownForm;
        /// <summary>
        /// The last event handled here; one KeyEventArgs can reach a view both from its own form
        /// handler and from a nested view's upward forwarding, and this reference makes the second
        /// arrival a no-op.
        /// </summary>
        private KeyEventArgs lastKeyDown;

        #endregion

        #region Static Constructor
        static BaseView()
        {
            configSettings = new Dictionary<Type, object>();
        }
        #endregion

        #region Constructor

        public BaseView()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides


        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Set before the try block, so a throw during cleanup does not lead to a second
                // attempt.
                disposed = true;
                try
                {
                    if (disposing)
                    {
                        // Settings are saved while child controls still exist, before base.Dispose
                        // tears them down.
                        this.OnSaveSettings();
                        if (this.keyDownForm != null)
                        {
                            this.keyDownForm.KeyDown -= new KeyEventHandler(ParentForm_KeyDown);
                            this.keyDownForm = null;
                        }
                        if (this.WorkItem != null)
                        {
                            WorkItem.SmartParts.Remove(this);
                        }
                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            this.syncContext = SynchronizationContext.Current;
            base.OnLoad(e);
            // Set after base.OnLoad, so Load event handlers still see HasLoaded as false.
            hasLoaded = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Fixes bug in DevExpress controls (DXCommon.XtraMessageBox) that resets the form's Width/Height 
            // properties on DoubleClick.  Seems to only happen on Windows 7 machines.
            if (this.DesignMode)
            {
                base.OnSizeChanged(e);
                return;
            }
            // Only a loaded view with a handle and a form has its base size handling posted with
            // BeginInvoke to run later; BeginInvoke needs a created handle, so other cases run at
            // once.
            if (this.hasLoaded && this.IsHandleCreated && this.ParentForm != null)
            {
                this.BeginInvoke(new MethodInvoker(() => base.OnSizeChanged(e)));
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }

        #endregion

        #region IView Members

        protected SynchronizationContext SynchronizationContext
        {
            get { return this.syncContext; }
        }

        /// <summary>
        /// An OnClosing override can cancel; with no WorkItem or no containing workspace, the view
        /// is left open and nothing is reported.
        /// </summary>
        protected void CloseView()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnClosing(e);

            if (e.Cancel)
            {
                return;
            }

            if (this.WorkItem == null)
            {
                return;
            }

            IWorkspace workspace = WorkItem.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(this.WorkItem, this);
            if (workspace != null)
            {
                workspace.Close(this);
            }
        }

        protected virtual internal void OnClosing(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Work item that contains this view.
        /// </summary>
        [ServiceDependency]
        public virtual WorkItem WorkItem
        {
            get;
            set;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Detaching from the old form first keeps a reparented view from getting keys from two
            // forms.
            if (this.keyDownForm != null)
            {
                this.keyDownForm.KeyDown -= new KeyEventHandler(ParentForm_KeyDown);
                this.keyDownForm = null;
            }

            if (this.ParentForm != null)
            {
                // KeyPreview lets the form see key presses before the focused child does. The
                // handler is moved to the current form on every parent change.
                this.ParentForm.KeyPreview = true;
                this.keyDownForm = this.ParentForm;
                this.keyDownForm.KeyDown += new KeyEventHandler(ParentForm_KeyDown);
            }
        }

        /// <summary>
        /// Checks every editor instead of stopping at the first failure, so each empty field gets
        /// its own error mark; the result is false if any failed.
        /// </summary>
        protected bool ValidateRequired(params DevExpress.XtraEditors.BaseEdit[] editors)
        {
            bool success = true;

            // validate required first
            foreach (BaseEdit valid in editors)
            {
                if (string.IsNullOrEmpty(valid.EditValue as string))
                {
                    ErrorProvider.SetError(valid, "Field is required");
                    success = false;
                }
            }

            return success;
        }

        #endregion

        #region Monitor Changes

        protected virtual void MonitorChanges()
        {
            // Clears this view and all nested views first; the handlers are wired only on the
            // first call.
            SetHasChanges(this, false);

            if (!isMonitoringChanges)
            {
                // monitor changes in binding sources at this level and recursively down the control hierarchy
                MonitorChanges(this);

                // flag that MonitorChanges has been done so that it's not called more than once 
                // (which causes event handlers to be multiplied)
                isMonitoringChanges = true;
            }
        }

        /// <summary>
        /// Walks the whole control tree, so nested BaseViews are marked as monitoring and wired as
        /// well; each source's handler sets the flag on the view that owns the source.
        /// </summary>
        private static void MonitorChanges(Control control)
        {
            if (control is BaseView)
            {
                BaseView managedView = (BaseView)control;
                managedView.isMonitoringChanges = true;

                List<BindingSource> bindingSources = new List<BindingSource>();

                // GetFields on a derived type does not return private fields declared in its base
                // types, so each level is queried in turn; BaseView's own private components
                // container is found when the loop reaches BaseView.
                for (Type type = managedView.GetType(); type != typeof(object); type = type.BaseType)
                {
                    bindingSources.AddRange(
                        from field in type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        where typeof(IContainer).IsAssignableFrom(field.FieldType)
                        where (IContainer)field.GetValue(managedView) != null
                        from component in ((IContainer)field.GetValue(managedView)).Components.OfType<BindingSource>()
                        select component
                    );
                }

                foreach (BindingSource bindingSource in bindingSources)
                {
                    // monitor changes to underlying lists - only low-level changes as reported by BindingList<T> itself
                    bindingSource.RaiseListChangedEvents = true;

                    // Read-only sources get no handler, so list changes through them never mark
                    // the view changed.
                    if (bindingSource.AllowEdit)
                    {
                        // the change event handler is added only once from here, for this BindingSource. This
                        // means that it should not be added more than once for this same component, which means
                        // that MonitorChanges must not be called more than once for a view.
                        bindingSource.ListChanged +=
                            delegate (object sender, ListChangedEventArgs e)
                            {
                                // Reset and property-descriptor notifications are ignored; only
                                // item additions, edits, deletions and moves count as edits.
                                if (e.ListChangedType == ListChangedType.ItemAdded ||
                                    e.ListChangedType == ListChangedType.ItemChanged ||
                                    e.ListChangedType == ListChangedType.ItemDeleted ||
                                    e.ListChangedType == ListChangedType.ItemMoved
                                    )
                                {
                                    managedView.hasChanges = true;
                                }
                            };
                    }
                }
            }

            if (control.HasChildren)
            {
                foreach (object child in control.Controls)
                {
                    MonitorChanges((Control)child);
                }
            }
        }

        /// <summary>
        /// Reading is true if any BaseView in this subtree has changes; setting writes the same
        /// value to every BaseView below.
        /// </summary>
        public virtual bool HasChanges
        {
            get { return GetHasChanges(this); }
            set { SetHasChanges(this, value); }
        }

        private static bool GetHasChanges(Control control)
        {
            bool hasChanges = false;

            if (control is BaseView)
            {
                BaseView managedView = (BaseView)control;
                hasChanges = managedView.isMonitoringChanges && managedView.hasChanges;
            }

            // Children are searched only when this control has no flag of its own, and the search
            // stops at the first child subtree that reports a change.
            if (!hasChanges && control.HasChildren)
            {
                foreach (object child in control.Controls)
                {
                    hasChanges = GetHasChanges((Control)child);
                    if (hasChanges)
                    {
                        return true;
                    }
                }
            }

            return hasChanges;
        }

        private static void SetHasChanges(Control control, bool value)
        {
            if (control is BaseView)
            {
                BaseView managedView = (BaseView)control;
                // A view that is not monitoring keeps false, even when true is assigned.
                managedView.hasChanges = (managedView.isMonitoringChanges & value);
            }

            if (control.HasChildren)
            {
                foreach (object child in control.Controls)
                {
                    SetHasChanges((Control)child, value);
                }
            }
        }

        #endregion

        #region KeyPress Handling

        /// <summary>
        /// Override point for subclasses; setting e.Handled here stops the event for outer views.
        /// </summary>
        protected virtual void OnParentKeyDown(KeyEventArgs e)
        {
        }

        private void ParentForm_KeyDown(object sender, KeyEventArgs e)
        {
            this.HandleKeyDown(e);
        }

        private void HandleKeyDown(KeyEventArgs e)
        {
            if (e.Handled || ReferenceEquals(e, this.lastKeyDown))
            {
                // The Key was Processed on a Lower Level Control, so it will
                // Never Hit Here otherwise
                return;
            }

            // Recorded before forwarding, so a re-entrant call with the same event returns
            // straight away.
            this.lastKeyDown = e;
            this.OnParentKeyDown(e);

            // Recursion
            for (Control parent = this.Parent; parent != null; parent = parent.Parent)
            {
                // Each ancestor view also forwards upward, so outer ancestors are reached more
                // than once; their lastKeyDown check makes the extra calls return early.
                if (parent is BaseView)
                {
                    ((BaseView)parent).HandleKeyDown(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Needs a non-null WorkItem that has an IWorkspaceLocatorService.
        /// </summary>
        protected IWorkspace ParentWorkspace
        {
            get
            {
                return this.WorkItem.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(this.WorkItem, this);
            }
        }

        /// <summary>
        /// Null means no contextual ribbon category; subclasses override to supply one, and the
        /// status bar below follows the same rule.
        /// </summary>
        public virtual RibbonPageCategory ContextualRibbonPageCategory
        {
            get { return null; }
        }

        public virtual RibbonStatusBar ContextualRibbonStatusBar
        {
            get { return null; }
        }

        protected virtual void OnApplySettings()
        {

        }
        protected virtual void OnSaveSettings()
        {
        }

        #region ISmartPartView Members

        /// <summary>
        /// Also gates the deferred size handling in OnSizeChanged, so a subclass that resets it
        /// gets immediate size processing again.
        /// </summary>
        protected virtual bool HasLoaded
        {
            get { return this.hasLoaded; }
            set { this.hasLoaded = value; }
        }
        void ISmartPartView.ApplySettings()
        {
            this.OnApplySettings();
        }

        void ISmartPartView.SaveSettings()
        {
            this.OnSaveSettings();
        }

        /// <summary>
        /// Lookup order is design-mode default (null), then the static cache, then user scope, then
        /// system scope, both under the key "Global" and the current user's ID. Any exception is
        /// swallowed and a new TConfig is returned without caching it, so the next call tries the
        /// service again.
        /// </summary>
        public TConfig GetViewConfig<TConfig>() where TConfig : BaseConfig, new()
        {
            if (this.DesignMode) { return default(TConfig); }

            try
            {
                if (configSettings.ContainsKey(typeof(TConfig)))
                {
                    return (TConfig)configSettings[typeof(TConfig)];
                }

                // With no configuration service available, this yields null and the method falls
                // through to a default instance.
                var configSetting = ConfigurationService?.GetConfig(
                    ConfigScopeType.User, typeof(TConfig).FullName, "Global", BDIdentity.GetCurrent().UserID);

                if (configSetting == null)
                {
                    configSetting = ConfigurationService?.GetConfig(
                        ConfigScopeType.System, typeof(TConfig).FullName, "Global", BDIdentity.GetCurrent().UserID);
                }

                if (configSetting != null)
                {
                    // Convert the config string to the real object
                    DataContractSerializer ser = new DataContractSerializer(typeof(TConfig));
                    StringReader stringReader = new StringReader(configSetting.ConfigData);
                    XmlTextReader reader = new XmlTextReader(stringReader);
                    // DTD processing is turned off, so stored XML containing a DTD fails to read
                    // and the default config is returned.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    TConfig viewConfig = (TConfig)ser.ReadObject(reader);
                    // A config found only at system scope is cached the same way, and later calls
                    // reuse it without asking the service again.
                    configSettings[typeof(TConfig)] = viewConfig;

                    return viewConfig;
                }
            }
            catch { }

            return new TConfig();
        }

        public void SaveViewConfig<TConfig>(TConfig config) where TConfig : BaseConfig
        {
            if (this.DesignMode) { return; }
            Guard.ArgumentNotNull(config, "config");

            // The cache stores the caller's instance itself, and it is updated before persisting;
            // a failed save still leaves the new object cached.
            configSettings[typeof(TConfig)] = config;

            StringWriter sw = new StringWriter();

            // Serialize the Config
            using (XmlTextWriter writer = new XmlTextWriter(sw))
            {
                DataContractSerializer ser = new DataContractSerializer(typeof(TConfig));
                // The writer is disposed before sw.ToString() is read, so the serialized XML is
                // complete when it is saved.
                ser.WriteObject(writer, config);
            }

            // Persist the Configuration
            ConfigurationService.SaveConfig(ConfigScopeType.User, 
                typeof(TConfig).FullName, "Global", sw.ToString(), BDIdentity.GetCurrent().UserID);
        }

        public IConfigurationService ConfigurationService
        {
            // An explicitly assigned service wins; otherwise it comes from the WorkItem, and it is
            // null when neither exists.
            get { return this._configurationService ?? this.WorkItem?.Services.Get<IConfigurationService>(); }
            set { this._configurationService = value; }
        }
        #endregion

        #region Boilerplate code
        /// <summary>
        /// Both providers are created inside components, so components.Dispose in Dispose also
        /// disposes them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ValidationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.ErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // BaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "BaseView";
            this.Size = new System.Drawing.Size(313, 333);
            this.DoubleBuffered = true;
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected DXValidationProvider ValidationProvider;
        /// <summary>
        /// Used by ValidateRequired to mark empty required editors on this view.
        /// </summary>
        protected DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider ErrorProvider;
    }
}
