/*
 * A preference form that hosts one DataDrivenControlEx and turns its accept, cancel, button, title
 * and initialisation events into form behaviour and dialog results. Instance keeps at most one
 * live form per data-driven info ID in a static table and reuses it until it is disposed. Most
 * properties only forward to the hosted control. An optional merge panel lists alternative values
 * per attribute, and a double-click copies one into that attribute's renderer. The load, shown,
 * resize and closing overrides handle preferences keyed by model name, centring, alerts, redraws
 * and the unsaved-changes prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.Preference;
using CMS.Business.Domain;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Properties;

namespace CMS.Ui.DataDriven.Forms
{
    [Serializable]
    public class DataDrivenForm : CMSPreferenceForm
	{
        /// <summary>
        /// Added below the bottom edge of every child control when OnInitialisationCompleted works
        /// out the form height.
        /// </summary>
        public static int FORM_MINIMUM_PADDING = 75;
        public static int FORM_MAXIMUM_HEIGHT = 500;
        /// <summary>
        /// Maps an info ID to its form and is shared by all forms; a disposed entry counts as
        /// absent and is replaced on the next Instance call.
        /// </summary>
        protected static System.Collections.Hashtable FORMS = new System.Collections.Hashtable();

        /// <summary>
        /// The attribute targets the compiler-made delegate field, so subscribers are left out when
        /// the form is serialized.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler AcceptClicked;
        [field: NonSerialized]
        public event EventHandler CancelClicked;

        /// <summary>
        /// Cached from DataDrivenInfo; its ModelName prefixes the preference keys used in OnLoad
        /// and OnClosing.
        /// </summary>
        private IDataDrivenModel model = null;
        /// <summary>
        /// Non-null only while the merge panel is shown; SetTitle relies on that to append "
        /// (Merge)".
        /// </summary>
        private DevExpress.XtraTreeList.TreeList alternativesTreeList = null;

        public List<string> AttributeSubset
        {
            get { return control.AttributeSubset; }
            set { control.AttributeSubset = value; }
        }

        public List<string> AttributeExcludeSubset
        {
            get { return control.AttributeExcludeSubset; }
            set { control.AttributeExcludeSubset = value; }
        }

        /// <summary>
        /// Keys are attribute names and values are candidate values; nothing happens when the
        /// control has no model yet.
        /// </summary>
        public Dictionary<string, List<object>> Alternatives
        {
            set
            {
                IDataDrivenModel model = control.DataDrivenModel;
                if (model == null)
                {
                    return;
                }

                Panel panel = new Panel();
                panel.Dock = System.Windows.Forms.DockStyle.Right;
                panel.Size = new System.Drawing.Size(250, 100);

                // add splitter
                Splitter splitter = new Splitter();
                splitter.Dock = System.Windows.Forms.DockStyle.Right;
                
                // The splitter is added before the panel, so the panel docks at the right edge and
                // the splitter sits just to its left.
                this.Controls.Add(splitter);
                this.Controls.Add(panel);
                // Fill docking is applied last to the front-most control, so bringing the control
                // forward makes it take only the space the right-docked panel and splitter leave.
                control.BringToFront();

                alternativesTreeList = new DevExpress.XtraTreeList.TreeList();
                panel.Controls.Add(alternativesTreeList);
                alternativesTreeList.Name = "treeListControl";
                alternativesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
                alternativesTreeList.OptionsMenu.EnableNodeMenu = false;

                TreeListColumn column = alternativesTreeList.Columns.AddField("Name");
                column.Caption = "Differences";
                column.Visible = true;
                column.SortIndex = 0;
                column.OptionsColumn.AllowEdit = false;


                // Records groups already initialised so each group is initialised at most once per
                // assignment.
                List<DataDrivenAttributeGroup> configurableGroups = new List<DataDrivenAttributeGroup>();

                foreach (string attributeName in value.Keys)
                {
                    // Names that the model does not resolve are skipped and get no node.
                    IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(attributeName, model, false);
                    if (attribute == null)
                    {
                        continue;
                    }

                    if (value[attribute.Name].Count == 0)
                    {
                        continue;
                    }
                    
                    //Get the group that these attributes are rendered in and make sure that they are initialised
                    foreach (DataDrivenAttributeGroup group in control.AttributeGroups)
                    {
                        if (group.DDAttributes.Contains(attribute) && !configurableGroups.Contains(group))
                        {
                            control.InitialiseAttributeGroup(group);
                            configurableGroups.Add(group);
                            break;
                        }
                    }

                    // Ensure that this model is configurable
                    if (!control.Renderers.ContainsKey(attribute.Name))
                    {
                        continue;
                    }

                    // Create attribute node
                    TreeListNode parentNode = alternativesTreeList.AppendNode(new string[] { EntityUtil.GetNameOrTitle(attribute) }, null);
                    foreach (object alternative in value[attributeName])
                    {
                        TreeListNode child = alternativesTreeList.AppendNode(new object[] { alternative }, parentNode);
                        child.Tag = attribute;
                    }
                }
                alternativesTreeList.ExpandAll();
                alternativesTreeList.DoubleClick += OnAlternativeSelected;

                // Don't display list if no items available
                if (alternativesTreeList.Nodes.Count == 0)
                {
                    this.Controls.Remove(panel);
                    alternativesTreeList = null;
                    return;
                }
                // Refreshes the caption so it gains the " (Merge)" suffix.
                OnTitleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null for null info. Otherwise the cached form for ddInfo.ID is reused, or a new
        /// one is created and stored when none exists or it is disposed. DisplayOnly is applied
        /// every time. The info is reassigned unless MDI mode is configured and the form is already
        /// in the desktop MDI parent, so an open MDI form keeps its current contents. For example,
        /// two non-MDI calls with the same ID return the same form and load the info again.
        /// </summary>
        public static DataDrivenForm Instance(IDataDrivenInfo ddInfo, bool displayOnly = false)
        {
            if (ddInfo == null)
            {
                return null;
            }

            DataDrivenForm form = FORMS[ddInfo.ID] as DataDrivenForm;
            if (form == null || form.IsDisposed)
            {
                form = new DataDrivenForm();
                FORMS[ddInfo.ID] = form;
            }
            form.DisplayOnly = displayOnly;

            bool isMDI = CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false);
            if (!isMDI || (isMDI && !DesktopMdiParent.Instance.MdiParent.Contains(form)))
            {
                form.DataDrivenInfo = ddInfo;
            }
            return form;
        }

        /// <summary>
        /// Closes without asking, even when there are unsaved changes.
        /// </summary>
        public static bool CloseInstance(int ddInfoId)
        {
            return CloseInstance(ddInfoId, false);
        }

        /// <summary>
        /// Returns true when no live form exists or the close was requested. With prompt set and a
        /// dirty control, Yes runs the accept path and returns whether DialogResult became OK, so
        /// an accept handler that keeps the form open yields false. No, or no prompt, calls Close,
        /// which still goes through OnClosing and its own discard prompt there, and true is
        /// returned either way.
        /// </summary>
        public static bool CloseInstance(int ddInfoId, bool prompt)
        {
            DataDrivenForm form = FORMS[ddInfoId] as DataDrivenForm;
            if (form == null || form.IsDisposed)
            {
                return true;
            }
            if (prompt && form.control.IsDirty)
            {
                form.BringToFront();
                if (MessageBox.Show("This form must close at this time, would you like to save your changes?",
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    form.OnAcceptButtonClicked(form, EventArgs.Empty);
                    return form.DialogResult == DialogResult.OK;
                }
                else
                {
                    form.Close();
                }
            }
            else
            {
                form.Close();
            }
            return true;
        }

        public static bool HasInstance(int ddInfoId)
        {
            DataDrivenForm form = FORMS[ddInfoId] as DataDrivenForm;
            return form != null && !form.IsDisposed;
        }

        public string FeatureName { get; set; }

        public string AcceptText
        {
            set { control.AcceptText = value; }
        }

        public string CancelText
        {
            set 
            { 
                control.CancelText = value;
            }
        }

        public string TitleText
        {
            set { control.TitleText = value; }
        }
        
        public bool AcceptEnabled
        {
            // Enabled and Visible get the same value, so a disabled accept button is also hidden.
            set { control.AcceptButton.Enabled = control.AcceptButton.Visible = value; }
        }

        public bool ShowButtons
        {
            set { control.ShowButtons = value; }
        }
        
        public bool WarnOnClose
        {
            get
            {
                return control.WarnOnClose;
            }
            set
            {
                control.WarnOnClose = value;
            }
        }

        /// <summary>
        /// Only OnCancelButtonClicked reads this; OnClosing uses only the control's dirty and
        /// WarnOnClose checks.
        /// </summary>
        public bool AlwaysWarnOnClose
        {
            get
            {
                return alwaysWarnOnClose;
            }
            set
            {
                alwaysWarnOnClose = value;
            }
        }

        public Guid ConfigSessionKey
        {
            get
            {
                return control.ConfigSessionKey;
            }
            set
            {
                control.ConfigSessionKey = value;
            }
        }

        /// <summary>
        /// The setter reads value.Model, so null throws here; Instance never passes null.
        /// </summary>
        public virtual IDataDrivenInfo DataDrivenInfo
        {
            get
            {
                return control.DataDrivenInfo;
            }
            set
            {
                control.DataDrivenInfo = value;
                this.model = value.Model;
            }
        }

        public bool DisplayOnly
        {
            get
            {
                return control.DisplayOnly;
            }
            set
            {
                control.DisplayOnly = value;
            }
        }

        /// <summary>
        /// These start as Minimized and Empty, so the first size change always differs and triggers
        /// a draw.
        /// </summary>
        private FormWindowState lastWindowState = FormWindowState.Minimized;
        private Size lastWindowSize = Size.Empty;
        /// <summary>
        /// True between OnResizeBegin and OnResizeEnd, so a drag causes one redraw at the end
        /// instead of one per step.
        /// </summary>
        private bool dragResize = false;
        /// <summary>
        /// Set by the accept and cancel paths so OnClosing does not ask a second time about losing
        /// changes.
        /// </summary>
        private bool cancelConfirmed = false;
        private bool alwaysWarnOnClose = false;
        

		/// <summary> 
		/// Required designer variable.
		/// </summary>
    	private System.ComponentModel.Container components = null;

        private DataDrivenControlEx control = null;

		/// <summary>
		/// CustomInitializeComponent subscribes to the control that InitializeComponent creates, so
		/// it must run second.
		/// </summary>
		public DataDrivenForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
        }

        public void SetDirty()
        {
            control.SetDirty();
        }

        #region Form events
        /// <summary>
        /// With subscribers, the handlers decide whether the form closes and with what result; with
        /// none, the form closes with OK.
        /// </summary>
        private void OnAcceptButtonClicked(object sender, EventArgs e)
        {
            cancelConfirmed = true;
            if (this.AcceptClicked != null)
            {
                this.AcceptClicked(this, EventArgs.Empty);
                // A handler that leaves the form open keeps later closes asking about changes.
                if (!IsDisposed && this.DialogResult == DialogResult.None)
                {
                    cancelConfirmed = false;
                }
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // && binds tighter than ||, so the prompt appears when alwaysWarnOnClose is set, or
            // when the control is dirty and WarnOnClose is on.
            if (alwaysWarnOnClose || control.IsDirty && control.WarnOnClose)
            {
                if (MessageBox.Show(@"Are you sure you want to cancel? This will result in your changes being lost.",
                                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Resetting DialogResult keeps the form open even when the click came through
                    // the form's CancelButton.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            cancelConfirmed = true;
            if (this.CancelClicked != null)
            {
                this.CancelClicked(this, EventArgs.Empty);
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Maps Enter to the control's accept button only when DD_FORM_ACCEPT_ENABLED is true or
        /// unset, and always maps Escape to its cancel button.
        /// </summary>
        void OnButtonsChanged(object sender, EventArgs e)
        {
            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_FORM_ACCEPT_ENABLED, true))
            {
                this.AcceptButton = control.AcceptButton;
            }
            this.CancelButton = control.CancelButton;
        }

        /// <summary>
        /// The title can change off the UI thread, so the update is marshalled with Invoke before
        /// touching Text.
        /// </summary>
        void OnTitleChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action(this.SetTitle));
                return;
            }
            SetTitle();
        }

        #region Tree list alternatives
        /// <summary>
        /// Acts only on a single selected child node, because top-level attribute nodes have no
        /// parent and hold no value.
        /// </summary>
        void OnAlternativeSelected(object sender, EventArgs e)
        {
            if (alternativesTreeList.Selection.Count != 1 || alternativesTreeList.Selection[0].ParentNode == null)
            {
                return;
            }

            TreeListNode selectedAlternative = alternativesTreeList.Selection[0];

            IDataDrivenAttributeModel attribute = selectedAlternative.Tag as IDataDrivenAttributeModel;
            if (attribute == null)
            {
                return;
            }
            string key = attribute.Name;
            if (!control.Renderers.ContainsKey(key))
            {
                return;
            }

            IRenderer renderer = control.Renderers[key] as IRenderer;
            // The tree has one column, so column 0 holds the alternative value that was appended.
            object objValue = selectedAlternative.GetValue(0);

            //special case behaviour: we prompt 'merge' or 'replace' if the the old value is not null ...
            if (objValue is OneToManyCollection && renderer.Value is OneToManyCollection && ((OneToManyCollection)(renderer.Value)).Count > 0)
            {
                // The button labels are changed only between Register and Unregister, so other
                // message boxes keep the standard labels; Yes means Merge and No means Replace.
                MessageBoxEx.Register();
                MessageBoxEx.Yes = "Merge";
                MessageBoxEx.No = "Replace";
                MessageBoxEx.Cancel = "Cancel";
                DialogResult result = MessageBox.Show("Would you like to merge these fields, rather than replace them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                MessageBoxEx.Unregister();

                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    // A new collection with the same FKId gets the current items first and then
                    // the alternative's items, and is assigned instead of changing the current
                    // collection in place.
                    OneToManyCollection merge = new OneToManyCollection(((OneToManyCollection)renderer.Value).FKId);
                    merge.AddRange((OneToManyCollection)renderer.Value);
                    merge.AddRange((OneToManyCollection)objValue);
                    renderer.Value = merge;
                    return;
                }
            }
            renderer.Value = objValue;
        }

        private void SetTitle()
        {
            // For example, control text "Client" with the merge panel shown gives "Client
            // (Merge)".
            this.Text = string.Format("{0}{1}", control.Text, alternativesTreeList != null ? " (Merge)" : string.Empty);
        }
        #endregion Tree list alternatives
        #endregion Form Events

        #region initialisation
        /// <summary>
        /// Height is the largest child bottom plus FORM_MINIMUM_PADDING across all panels, with
        /// both sides at least 450. A child at Y 300 and height 40 gives 415, so the height stays
        /// 450; one at Y 500 and height 40 gives 615. The loop variable control hides the field
        /// inside the inner loop.
        /// </summary>
        private void OnInitialisationCompleted(object sender, EventArgs e)
        {
            int maxY = 0;
            foreach (DataDrivenPanel panel in control.DataDrivenPanels)
            {
                foreach (Control control in panel.Controls)
                {
                    int bottom = control.Location.Y + control.Height + FORM_MINIMUM_PADDING;
                    maxY = (maxY < bottom ? bottom : maxY);
                }
            }
            int minH = 450;
            int minW = 450;

            this.Size = new Size(Width > minW ? Width : minW, maxY > minH ? maxY : minH);
            this.MinimumSize = new Size(200, 200);
        }

        private void CustomInitializeComponent()
        {
            // Required for max/min+close buttons, but removes these
            // buttons in Windows style
            this.FormBorderStyle = FormBorderStyle.Sizable;

            control.AcceptClicked += OnAcceptButtonClicked;
            control.CancelClicked += OnCancelButtonClicked;
            control.ButtonsChanged += OnButtonsChanged;
            control.TitleChanged += OnTitleChanged;
            control.InitialisationCompleted += OnInitialisationCompleted;

            // Fix the multi-taskbar problem after DevExpress
            this.ShowInTaskbar = false; 
            OnButtonsChanged(control, EventArgs.Empty);
        }

        #endregion

        #region form events
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The base close runs first, then the hosted control is told the form has closed.
            control.OnClosed();
        }
        
        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                base.OnSizeChanged(e);

                // During a drag, drawing is left to OnResizeEnd.
                if (dragResize)
                {
                    return;
                }

                // Redraws only when the window state or size really changed; the last values are
                // recorded even when no draw happens.
                if (control != null && !Disposing && !IsDisposed
                    && (WindowState != lastWindowState || lastWindowSize != Size))
                {
                    control.Draw();
                }
                lastWindowState = WindowState;
                lastWindowSize = Size;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed redraw does not break the resize.
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void OnResizeBegin(EventArgs e)
        {
            base.OnResizeBegin(e);
            dragResize = true;
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            // One redraw for the whole drag, then the recorded state is brought up to date so the
            // next OnSizeChanged sees no change.
            if (dragResize)
            {
                control.Draw();
                lastWindowState = WindowState;
                lastWindowSize = Size;
            }
            dragResize = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // A form that is already dirty is marked dirty again once it is visible.
            if (control.IsDirty)
            {
                control.SetDirty(true);
            }
            control.Draw();
            // OnLoad turned AutoDraw on, so automatic drawing lasts only from load until the first
            // display; after that, redraws come from resizes.
            control.AutoDraw = false;
            control.SetFocus();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			control.AutoDraw = true;

            // Preferences are used only for non-MDI forms with a model, under the key prefix
            // "ModelName.", the same prefix OnClosing saves with.
            if (MdiParent == null && model != null)
            {
                LoadPreferences(string.Format("{0}.", model.ModelName));
            }
            StartPosition = FormStartPosition.Manual;
            Screen screen = Screen.FromPoint(Cursor.Position);
            StartPosition = FormStartPosition.Manual;
            // Centres the form on the screen that holds the cursor; with screen left 1920, width
            // 1920 and form width 636, Left is 1920 + 960 - 318 = 2562.
            Left = (screen.Bounds.Left + (screen.Bounds.Width / 2)) - (Width / 2);
            Top = (screen.Bounds.Top + (screen.Bounds.Height / 2)) - (Height / 2);

            IDataDrivenInfo ddInfo = control.DataDrivenInfo;
            // Alerts are shown only for an entity that has a valid ID.
            if (ddInfo.ID != InfoBase.INVALID_ID)
            {
                string msg = EntityUtil.Instance.Alert(ddInfo);
                IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(ddInfo);
                // The aggregated entity's alert is appended on a new line when that entity differs
                // from ddInfo; a blank combined text shows no box.
                if (entity != null && entity != ddInfo)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(msg);
                    string msg2 = EntityUtil.Instance.Alert(entity);
                    if (!String.IsNullOrWhiteSpace(msg2))
                    {
                        if (sb.Length > 0)
                        {
                            sb.AppendLine();
                        }
                        sb.Append(msg2);
                    }
                    msg = sb.ToString();
                }
                if (!String.IsNullOrWhiteSpace(msg))
                {
                    MessageBox.Show(msg, string.Format(@"{0}: Alert", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // No prompt follows an accept or confirmed cancel, because those set
                // cancelConfirmed.
                if (!cancelConfirmed && control.IsDirty && control.WarnOnClose)
                {
                    if (MessageBox.Show(@"Are you sure you want to cancel? This will result in your changes being lost.",
                                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Cancelling here returns before preferences are saved and before the
                        // control is unregistered, so the form stays fully live.
                        e.Cancel = true;
                        return;
                    }
                }
                Cursor.Current = Cursors.WaitCursor;

                if (MdiParent == null && model != null)
                {
                    SavePreferences(string.Format("{0}.", model.ModelName));
                }

                // Stops the control listening for changes before the base raises the Closing
                // event.
                control.UnregisterFromChanges();
                base.OnClosing(e);
            }
            finally
            {
                // Runs even when saving fails, so the wait cursor is always cleared.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.control = new CMS.Ui.DataDriven.Forms.DataDrivenControlEx();
            this.SuspendLayout();
            // 
            // control
            // 
            this.control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.control.Location = new System.Drawing.Point(0, 0);
            this.control.Name = "control";
            this.control.Size = new System.Drawing.Size(636, 431);
            this.control.TabIndex = 0;
            // 
            // DataDrivenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 450);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Controls.Add(this.control);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "DataDrivenForm";
            this.Text = "";
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
