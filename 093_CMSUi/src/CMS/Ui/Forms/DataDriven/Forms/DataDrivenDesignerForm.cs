/*
 * Hosts the forms designer window. It edits a copy of one data-driven model in a tab control of
 * row and cell tiles, keeps track of fields hidden from the layout and of fields or whole tabs
 * collected in a copy box, and turns the current layout back into an overlay that can be
 * previewed, saved as a draft, published or exported. Setting Model deep-copies the model and
 * calls LoadModel, which rebuilds the tab control, hooks its tile and drag events and works out
 * the hidden attributes. CreateOverlayFromUI then reads row and cell positions back from that
 * control, so it needs LoadModel to have run first. An optional side bar lists every cached model
 * under five root nodes. The isDirty flag makes closing, cancelling, switching forms and creating
 * a form offer a draft first, and the dock layout and copy box are stored through
 * PreferenceController.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Overlays;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Util;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;


namespace CMS.Ui.Forms.DataDriven.Forms
{
    public partial class DataDrivenDesignerForm : CMSPreferenceForm
    {
        /// <summary>
        /// The designer's own deep copy of the model being edited, made in the Model setter. New
        /// tiles add attributes to it, and PublishOverlay replaces it through a ref argument.
        /// </summary>
        private IDataDrivenModel model = null;
        /// <summary>
        /// Changed only through SetDirty. While true, closing, cancelling, loading another form and
        /// creating a new form each ask first whether to save a draft.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// Attributes of the current model that are not placed on any tab, keyed by name. LoadModel
        /// rebuilds it, and the hidden fields tree mirrors it. Dictionary.Add throws on a name that
        /// is already present.
        /// </summary>
        private Dictionary<string, IDataDrivenAttributeModel> hiddenAttributes = new Dictionary<string, IDataDrivenAttributeModel>();
        /// <summary>
        /// Tabs placed in the copy box, keyed by the tab tag followed by the model name in
        /// brackets, e.g. "details[Client]". Each key holds that tab's attributes in row and column
        /// order.
        /// </summary>
        private Dictionary<string, List<IDataDrivenAttributeModel>> copyTabs = new Dictionary<string, List<IDataDrivenAttributeModel>>();
        /// <summary>
        /// Single fields in the copy box, keyed by attribute name. AddToCopyItems refuses a name
        /// that is already present.
        /// </summary>
        private Dictionary<string, IDataDrivenAttributeModel> copyAttributes = new Dictionary<string, IDataDrivenAttributeModel>();
        /// <summary>
        /// Attributes created in this session by edit forms, drops and copies. Together with the
        /// model's own attributes they are used to detect name clashes, and LoadModel resets the
        /// list.
        /// </summary>
        private List<IDataDrivenAttributeModel> newAttributes = new List<IDataDrivenAttributeModel>();
        /// <summary>
        /// Prefill handed to the field editor for the next tile added. OnBeforeTileAdded clears it
        /// after a confirmed edit, so it is used once.
        /// </summary>
        private IDataDrivenAttributeModel attribute;
        /// <summary>
        /// The tab control built by LoadModel. CreateOverlayFromUI and PasteTab read from it, so it
        /// must exist before any preview, draft, publish or paste.
        /// </summary>
        private DataDrivenFormDesignerTabControl control = null;
        /// <summary>
        /// Replaced by a one-item list holding the current model whenever Model is set or a publish
        /// succeeds.
        /// </summary>
        private List<IDataDrivenModel> models = new List<IDataDrivenModel>();
        /// <summary>
        /// Backing store for DDMdlDict. Because it is sorted by key, the side bar lists models
        /// alphabetically within each root node.
        /// </summary>
        private SortedDictionary<string, IDataDrivenModel> ddMdlDict = new SortedDictionary<string, IDataDrivenModel>();

        /// <summary>
        /// Set only through ShowSideBar. It also decides whether OnClosed saves the dock layout.
        /// </summary>
        private bool showSideBar = false;

        /// <summary>
        /// Root nodes of the forms tree. They are recreated each time DDMdlDict is assigned, and
        /// AddModelToModelTreeRootNode picks one by RootTreeNodeEnum.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode MatterNode;
        private DevExpress.XtraTreeList.Nodes.TreeListNode ObsoleteNode;
        private DevExpress.XtraTreeList.Nodes.TreeListNode EntityNode;
        private DevExpress.XtraTreeList.Nodes.TreeListNode SystemNode;
        private DevExpress.XtraTreeList.Nodes.TreeListNode OthersNode;
        /// <summary>
        /// Never assigned, so it stays null and any node appended with it as parent becomes a
        /// top-level node. RemoveFromCopyItemList relies on this to tell top-level nodes from tab
        /// children.
        /// </summary>
        private TreeListNode parentForRootNodes = null;
        /// <summary>
        /// The placeholder first row of the hidden fields tree. Double-clicking it opens an empty
        /// field editor instead of starting a drag.
        /// </summary>
        private TreeListNode addNewFieldNode = null;

        /// <summary>
        /// Set by ResetPreferences so that SavePreferences writes nothing for the rest of this
        /// form's life, which keeps the reset in place.
        /// </summary>
        private bool _needResetPreferences = false;

        /// <summary>
        /// Copy box node last pressed or appended. PasteTab reads its text to find the tab in
        /// copyTabs.
        /// </summary>
        private TreeListNode SelectedCopyNode = null;

        private Dictionary<int, DataDrivenCellTileItem> hiddenAttributesListDict = new Dictionary<int, DataDrivenCellTileItem>();

        /// <summary>
        /// Shows the XML export item only when the logged-on user's friendly name contains
        /// "Administrator" and the "cms.designer.exporttoxmloption" setting is true. The
        /// designer file sets its visibility to Never.
        /// </summary>
        public DataDrivenDesignerForm()
        {
            InitializeComponent();
            if (Authentication.Instance.LoggedOnUser.FriendlyName.Contains("Administrator") &&
                CMSConfigurationSettings.GetConfigBoolean("cms.designer.exporttoxmloption", false))
                this.publishToXmlButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Opens the designer on one model. Assigning Model copies it and builds the tab control,
        /// and attribute becomes the prefill for the first new tile. The final SetDirty disables
        /// Save Draft, Publish and Cancel until something changes.
        /// </summary>
        public DataDrivenDesignerForm(IDataDrivenModel mod, IDataDrivenAttributeModel attribute)
            : this()
        {
            this.Model = mod;
            this.Attribute = attribute;

            this.fillPanel.AllowDrop = true;

            this.SetDirty(false, true);
        }

        /// <summary>
        /// Asks only when there are unsaved changes. Cancel keeps the form open and No closes it,
        /// dropping the changes. Yes asks for a draft message and saves the draft; if that message
        /// form is not confirmed, the form still closes without a draft.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.IsDirty)
            {
                DialogResult result = MessageBox.Show(this, "There are unsaved changes.\n" +
                                                    "Do you want to save a draft?\n\n" +
                                                    "[Yes] - Save unsaved changes as draft before closing.\n" +
                                                    "[No] - Ignore all unsaved changes and close.\n" +
                                                    "[Cancel] - Do not close the Forms Designer",
                                                    "IxmeVex",
                                                    MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Asterisk,
                                                    MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (result == DialogResult.Yes)
                {
                    var mdlMessageForm = new MessageEntryForm();
                    DialogResult formResult = mdlMessageForm.ShowDialog();
                    if (formResult == DialogResult.OK)
                    {
                        SaveDraft(mdlMessageForm.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs once closing is final. The dock layout is saved only when the side bar was enabled.
        /// If the copy box holds anything and the user answers No, the box is emptied before
        /// SaveCopyFields, so an empty copy list is stored; on Yes the current contents are stored.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (showSideBar)
                SavePreferences();

            if (copyAttributesTreeList.Nodes.Count > 0)
            {
                if (MessageBox.Show("You have fields in the copy box, do you want to save them for next time?", "Save Copy Fields",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    copyAttributesTreeList.Nodes.Clear();
                    copyAttributes.Clear();
                }
                SaveCopyFields();
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// The title gets a "*" after the model name when the model already carries an overlay. The
        /// model is then loaded again, which replaces the tab control built when Model was set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.Model != null)
            {
                string modelName = !EntityUtil.Overlayed(this.Model) ? model.ModelName : string.Format("{0}*", model.ModelName);
                this.Text = DomainManager.Instance.Domain + " - Form Designer [" + modelName + "]";
                this.LoadModel();
            }
            // The copy tree draws the folder and document state images set by the Append methods
            // from this shared icon list.
            copyAttributesTreeList.StateImageList = CMSImageList.Instance.Icons;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        public bool IsDirty
        {
            get { return this.isDirty; }
        }

        /// <summary>
        /// Records the flag. When changeButtons is true, Save Draft, Cancel and Publish are enabled
        /// together, and only while dirty. Saving a draft passes false, so afterwards the flag is
        /// clear but the buttons stay enabled and Publish remains available.
        /// </summary>
        public void SetDirty(bool newValue, bool changeButtons)
        {
            this.isDirty = newValue;
            if (changeButtons)
            {
                saveDraftButton.Enabled = cancelButton.Enabled = acceptButton.Enabled = newValue;
            }
        }

        public List<IDataDrivenAttributeModel> NewAttributes
        {
            get { return this.newAttributes; }
        }

        public List<IDataDrivenAttributeModel> HiddenAttributes
        {
            // Builds a new list on every call, so changes to the returned list do not reach the
            // dictionary.
            get { return this.hiddenAttributes.Values.ToList(); }
        }

        public bool ShowSideBar
        {
            get { return this.showSideBar; }
            // Turning the side bar on fills the forms tree from the model cache. Whatever value is
            // assigned, the explorer panel and menu bar are shown and the tree handlers are
            // attached. The mouse and drag handlers of the three side trees are wired only here,
            // not in InitializeComponent, so those trees react only after this setter has run.
            set
            {
                this.showSideBar = value;
                if (value)
                    DDMdlDict = SetModelDict();
                formsExplorerDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                formsExplorerDockPanel.Show();

                formsTreeList.MouseDown += OnModelTreeListClick;
                hiddenAttributesTreeList.MouseDown += OnHiddenFieldsTreeListMouseDown;
                hiddenAttributesTreeList.DoubleClick += OnHiddenFieldsTreeListDoubleClick;
                hiddenAttributesTreeList.DragDrop += OnHiddenAttributesTreeListDragDrop;
                hiddenAttributesTreeList.DragEnter += OnHiddenAttributesTreeListDragEnter;

                copyAttributesTreeList.MouseDown += OnCopyFieldsTreeListMouseDown;

                menuBar.Visible = true;
            }
        }

        /// <summary>
        /// Builds the side bar contents from every cached model. Case models are keyed "Category /
        /// Instance", e.g. category "A" and instance "B" give "A / B"; other models are keyed by
        /// ModelName. When a key repeats, the model seen last is kept.
        /// </summary>
        SortedDictionary<string, IDataDrivenModel> SetModelDict()
        {
            SortedDictionary<string, IDataDrivenModel> ddMdlDict = new SortedDictionary<string, IDataDrivenModel>();
            
            Dictionary<string, IDataDrivenModel> models = DDMdlCache.Instance.GetAllModels();
            foreach (IDataDrivenModel m in models.Values)
            {
                string key = m is IDataDrivenCaseModel? (m as IDataDrivenCaseModel).Category + " / " + (m as IDataDrivenCaseModel).Instance : m.ModelName;
                ddMdlDict[key] = m;
            }
            return ddMdlDict;
        }

        public IDataDrivenAttributeModel Attribute
        {
            get { return attribute; }
            set { attribute = value; }
        }

        public SortedDictionary<string, IDataDrivenModel> DDMdlDict
        {
            get { return ddMdlDict; }
            // Rebuilds the whole forms tree. It clears the tree, recreates the five roots in a
            // fixed order (Matter, Hidden, Entity, System, Others) and files each model under a
            // root in key order. Models that SortModelToModelTree does not place get no node.
            // ExpandAll opens every root, and ClearSorting keeps the insertion order.
            set
            {
                // Unbound load batches the node appends until EndUnboundLoad.
                formsTreeList.BeginUnboundLoad();
                formsTreeList.Nodes.Clear();
                if (formsTreeList.Nodes.Count == 0)
                {
                    this.MatterNode = this.formsTreeList.AppendNode(
                        new object[] { EnumUtil.GetDescription(RootTreeNodeEnum.Matter) }, this.parentForRootNodes);
                    this.ObsoleteNode = this.formsTreeList.AppendNode(
                        new object[] { EnumUtil.GetDescription(RootTreeNodeEnum.Hidden) }, this.parentForRootNodes);

                    this.EntityNode = this.formsTreeList.AppendNode(
                        new object[] { EnumUtil.GetDescription(RootTreeNodeEnum.Entity) }, this.parentForRootNodes);
                    this.SystemNode = this.formsTreeList.AppendNode(
                        new object[] { EnumUtil.GetDescription(RootTreeNodeEnum.System) }, this.parentForRootNodes);
                    this.OthersNode = this.formsTreeList.AppendNode(
                        new object[] { EnumUtil.GetDescription(RootTreeNodeEnum.Others) }, this.parentForRootNodes);

                }
                this.ddMdlDict = value;
                formsTreeList.SuspendLayout();
                foreach (IDataDrivenModel mod in this.ddMdlDict.Values)
                {
                    SortModelToModelTree(mod);
                }
                formsTreeList.ExpandAll();
                formsTreeList.EndUnboundLoad();
                formsTreeList.ClearSorting();
                formsTreeList.ResumeLayout();
            }
        }

        public IDataDrivenModel Model
        {
            get
            {
                return this.model;
            }
            // Works on a deep copy, so edits in the designer do not change the cached instance
            // until publishing. The value must not be null, because the title is read from it;
            // case models are titled "Category | Instance". History is shown only for models with
            // an overlay. The four bottom buttons become visible, with Publish, Save Draft and
            // Cancel disabled. The side bar selection is updated before LoadModel rebuilds the tab
            // control.
            set
            {
                this.model = EntityUtil.DeepCopy<IDataDrivenModel>(value);
                if(value is IDataDrivenCaseModel)
                     this.Text = "Form Designer - " + value.Category + " | " + value.Instance;
                else this.Text = "Form Designer - " + value.ModelName;

                models = new List<IDataDrivenModel> { model };

                this.revertButton.Visible = EntityUtil.Overlayed(model);

                this.acceptButton.Visible = this.saveDraftButton.Visible = this.cancelButton.Visible = this.previewButton.Visible = true;
                this.acceptButton.Enabled = this.saveDraftButton.Enabled = this.cancelButton.Enabled = false;

                if(ShowSideBar)
                {
                    SelectModelInSideBar();
                }

                this.LoadModel();
            }
        }

        public List<IDataDrivenModel> Models
        {
            get { return this.models; }
        }
        /// <summary>
        /// Name of the tab last chosen in the copy box: the text before the first "[", e.g.
        /// "details" from "details[Client]". It is empty when a single field was chosen.
        /// </summary>
        public string SelectedCopyTabname { get; set; }

        /// <summary>
        /// Publishing needs a message; if the message form returns anything but OK, the publish is
        /// cancelled with a notice. On success, models holds just the published model. Without a
        /// side bar the form closes with DialogResult.OK; with one, the explorer node is refreshed
        /// and the tab control is rebuilt from the published model. On failure, the result's
        /// message is shown.
        /// </summary>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            string message = string.Empty;
            var mdlMessageForm = new MessageEntryForm();
            DialogResult result = mdlMessageForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                message = mdlMessageForm.Message;
            }
            else
            {
                MessageBox.Show($"Cancelling update of '{model.ID}'.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The field is passed by ref so PublishOverlay can replace this.model with the schema
            // definition read back after publishing.
            var overlayPublishResult = this.PublishOverlay(ref this.model, message);
            if (overlayPublishResult.Success)
            {
                models.Clear();
                models.Add(this.model);
                if (!ShowSideBar)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    UpdateModelInExplorerSideBar(model);
                    LoadModel();
                } 
            }
            else
            {
                MessageBox.Show("Failed to update the Form '" + model.ID + "'." + Environment.NewLine 
                                + overlayPublishResult.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Finds child nodes whose model name matches, ignoring case. It relabels each as "Category
        /// | Instance" or the model name, adds " *" when overlayed, and retags it with the given
        /// model. The break stops at the first match within a root, but the other roots are still
        /// searched.
        /// </summary>
        void UpdateModelInExplorerSideBar(IDataDrivenModel model)
        {
            this.formsTreeList.BeginUpdate();
            foreach (TreeListNode rootNode in this.formsTreeList.Nodes.Where(n => n.HasChildren))
            {
                foreach (TreeListNode node in rootNode.Nodes)
                {
                    if (string.Compare((node.Tag as IDataDrivenModel).ModelName, model.ModelName, true) == 0)
                    {
                        string keyValue = model is IDataDrivenCaseModel? 
                                                (model as IDataDrivenCaseModel).Category + " | " + (model as IDataDrivenCaseModel).Instance
                                                : model.ModelName;
                        node.SetValue(0, keyValue + (EntityUtil.Overlayed(model) ? " *" : ""));
                        node.Tag = model;
                        break;
                    }
                }
            }
            this.formsTreeList.EndUpdate();
        }

        /// <summary>
        /// Lets the user edit the attribute in the hide dialog, keeping the edited version only on
        /// OK. Either way the attribute is flagged overlayed and added under its name.
        /// Dictionary.Add throws if that name is already hidden, so callers can check
        /// IsHiddenAttributeName first.
        /// </summary>
        internal void AddToHiddenItems(IDataDrivenAttributeModel attribute)
        {
            HideAttributeForm hideAttributeForm = new HideAttributeForm(attribute);
            hideAttributeForm.StartPosition = FormStartPosition.CenterParent;
            hideAttributeForm.BringToFront();
            hideAttributeForm.ShowDialog();
            if (hideAttributeForm.DialogResult == DialogResult.OK)
            {
                attribute = hideAttributeForm.Model;
            }
            attribute.Overlayed = true;
            hiddenAttributes.Add(attribute.Name, attribute);

            hiddenAttributesTreeList.BeginUpdate();
            AppendHiddenAttributeToTree(attribute.Name);
            hiddenAttributesTreeList.EndUpdate();

            this.SetDirty(true, true);
        }

        /// <summary>
        /// A name already in the copy box only gets a notice. Otherwise the field is added and its
        /// node appended, which also brings the Copy Fields tab to the front.
        /// </summary>
        internal void AddToCopyItems(IDataDrivenAttributeModel attribute)
        {
            if(copyAttributes.ContainsKey(attribute.Name))
            {
                MessageBox.Show("Attribute '" + attribute.Name + "' has been copied to the list.");
            }
            else
            {
                copyAttributes.Add(attribute.Name, attribute);

                copyAttributesTreeList.BeginUpdate();
                AppendCopyAttributeToTree(attribute.Name);
                copyAttributesTreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Builds an overlay from the current tab layout and applies it to get an overlayed model
        /// without publishing. The result opens non-modally in a data-driven form flagged as a
        /// preview, with no buttons and no close warnings. Nothing is saved, and the dirty state
        /// does not change.
        /// </summary>
        internal void OnPreviewClicked(Object sender, EventArgs e)
        {
            var overlayBuilder = this.CreateOverlayFromUI();
            XDocument overlayDoc = overlayBuilder.CreateOverlayFromDefinition(false);
            var overlayedModel = DataDrivenModelMgmtSessionSingleton.Instance.GetOverlayedModelWithoutPublishing(overlayDoc.ToString());

            var form = new CMS.Ui.DataDriven.Forms.DataDrivenForm();
            var previewInfo = DDMdlCache.Instance.MakePreviewInstance(overlayedModel);
            if (previewInfo is IInfoPreview)
                (previewInfo as IInfoPreview).IsPreview = true;
            form.DataDrivenInfo = previewInfo;
            form.AlwaysWarnOnClose = false;
            form.WarnOnClose = false;
            form.ShowButtons = false;
            form.TitleText = this.model.ModelName + " - [PREVIEW ONLY]";
            form.Show();
        }

        private void OnRevertClicked(Object sender, EventArgs e)
        {
            // Opens the history view for the current model's name without blocking this form; the
            // view receives this form.
            var entries = DataDrivenModelMgmtSessionSingleton.Instance.GetHistoryForModel(new OverlayHistoryQuery { ModelName = model.ModelName });
            var revertForm = new ModelHistoryView(entries, this);
            revertForm.StartPosition = FormStartPosition.CenterParent;
            revertForm.Show();
        }

        /// <summary>
        /// Saves only when the message form returns OK. SetDirty(false, false) then clears the flag
        /// but leaves the buttons enabled.
        /// </summary>
        private void OnSaveDraftClicked(Object sender, EventArgs e)
        {
            var mdlMessageForm = new MessageEntryForm();
            DialogResult result = mdlMessageForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                SaveDraft(mdlMessageForm.Message);
                this.SetDirty(false, false);
            }
        }

        /// <summary>
        /// Hands the overlay built from the current tab layout to the builder's SaveDraft with the
        /// message. It needs the tab control built by LoadModel.
        /// </summary>
        private void SaveDraft(string message)
        {
            OverlayBuilder overlayBuilder = this.CreateOverlayFromUI();
            overlayBuilder.SaveDraft(message);
            MessageBox.Show("Draft Saved.", DomainManager.Instance.Domain, 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Does nothing when there are no unsaved changes. Yes saves a draft once a message is
        /// confirmed and then rebuilds the tab control from this.model; an unconfirmed message
        /// leaves everything as it was. No disposes the current tab control and marks the form
        /// clean with the buttons disabled. Cancel returns with nothing changed.
        /// </summary>
        private void OnCancelClicked(Object sender, EventArgs e)
        {
            if (this.IsDirty)
            {
                DialogResult result = MessageBox.Show(this, "There are unsaved changes.\n" +
                                                    "Do you want to save a draft?\n\n" +
                                                    "[Yes] - Save unsaved changes as draft before revert all.\n" +
                                                    "[No] - Ignore all unsaved changes and revert.\n" +
                                                    "[Cancel] - Do not revert and return to screen",
                                                    "IxmeVex",
                                                    MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Asterisk,
                                                    MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    var mdlMessageForm = new MessageEntryForm();
                    DialogResult formResult = mdlMessageForm.ShowDialog();
                    if (formResult == DialogResult.OK)
                    {
                        SaveDraft(mdlMessageForm.Message);
                        this.LoadModel();
                    }
                }
                else
                {
                    if(control != null)
                        control.Dispose();
                    this.SetDirty(false, true);
                }
                
            }
        }

        private void OnModelTreeDoubleClick(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            TreeListHitInfo hit = tree.CalcHitInfo(tree.PointToClient(MousePosition));
            // Only nodes tagged with a model react; root nodes do not. Unsaved changes are handled
            // as on close, except that both No and an unconfirmed draft message go on to load the
            // chosen form.
            if (hit != null && hit.Node != null && hit.Node.Tag is IDataDrivenModel)
            {
                // Load Model unless user doesn't want to load the draft.
                if (IsDirty)
                {
                    DialogResult result = MessageBox.Show(this, "There are unsaved changes.\n" +
                                                                "Do you want to save a draft before loading the selected form?\n\n" +
                                                                "[Yes] - Save unsaved changes as draft first.\n" +
                                                                "[No] - Ignore all unsaved changes and load selected form.\n" +
                                                                "[Cancel] - Do not load selected form",
                                                                "Loading Form", 
                                                                MessageBoxButtons.YesNoCancel, 
                                                                MessageBoxIcon.Asterisk, 
                                                                MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        var mdlMessageForm = new MessageEntryForm();
                        DialogResult formResult = mdlMessageForm.ShowDialog();
                        if (formResult == DialogResult.OK)
                        {
                            SaveDraft(mdlMessageForm.Message);
                        }
                    }
                }

                // Entries are sorted newest first, and the second lookup takes the first entry of
                // any status. So the draft is offered only when the newest DRAFT is at least as
                // new as every other entry and points to a stored document (DocId not -1).
                // Example: a draft at 10:00 and a publish at 9:00 give a prompt; a publish at
                // 11:00 after that draft does not.
                var entries = DataDrivenModelMgmtSessionSingleton.Instance.GetHistoryForModel(
                    new OverlayHistoryQuery { ModelName = (hit.Node.Tag as IDataDrivenModel).ModelName }
                ).OrderByDescending(i => i.CreatedOn);
                var newestDraftEntry = entries.FirstOrDefault(i => i.Status == "DRAFT");
                var newestPublishedEntry = entries.FirstOrDefault();

                if (newestDraftEntry != null && newestPublishedEntry != null &&
                    newestDraftEntry.CreatedOn >= newestPublishedEntry.CreatedOn &&
                    newestDraftEntry.DocId != -1 &&
                    MessageBox.Show("Found an unpublished draft created on " + newestDraftEntry.CreatedOn.ToString("f") + " by " + UserMgmtSessionSingleton.Session.GetUserByID(newestDraftEntry.CreatedByUserId).FriendlyName + "." + Environment.NewLine + Environment.NewLine + "Do you want to open this draft?", "Draft found", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Loading the draft replaces Model and leaves the form dirty, so the draft can
                    // be published or saved again. Otherwise the node's model is loaded as a fresh
                    // copy.
                    LoadOverlayFromDocId(newestDraftEntry.DocId);
                    SetDirty(true, true);
                }
                else
                {
                    Model = hit.Node.Tag as IDataDrivenModel;
                }
              
            }
        }
        /// <summary>
        /// Reacts to the right button only. Model nodes always get a History command, with a Revert
        /// command before it when the model has an overlay. The menu opens at the cursor only if a
        /// command was added, so root nodes show nothing.
        /// </summary>
        private void OnModelTreeListClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            TreeList tree = sender as TreeList;
            TreeListHitInfo hit = tree.CalcHitInfo(tree.PointToClient(MousePosition));
            PopupMenu menu = new PopupMenu();
            if (hit != null && hit.Node != null && hit.Node.Tag is IDataDrivenModel && EntityUtil.Overlayed(hit.Node.Tag as IDataDrivenModel))
            {
                menu.MenuCommands.Add(new RevertChangesMenuCommand(tree, hit.Node.Tag as IDataDrivenModel, this));
            }
            if (hit != null && hit.Node != null && hit.Node.Tag is IDataDrivenModel)
            {
                menu.MenuCommands.Add(new HistoryMenuCommand(hit.Node.Tag as IDataDrivenModel, this));
            }

            if (menu.MenuCommands.Count > 0)
                menu.TrackPopup(this, MousePosition);
     
        }


        private void OnFormsTreeListNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Paints white on blue the node whose tag is the same object as the current Model.
            if (e.Node.Tag is IDataDrivenModel && this.Model != null && (e.Node.Tag as IDataDrivenModel) == this.Model)
            {
                e.Appearance.BackColor = Color.FromArgb(0, 120, 215);
                e.Appearance.ForeColor = Color.White;
            }

        }

        private void OnPageDragOver(Object sender, DragEventArgs e)
        {
            DataDrivenCellTileItem cell = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;
            IDataDrivenAttributeModel att = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
            if (cell == null && att == null)
            {
                if (((sender as XtraTabPage).Controls.OfType<TileControl>()).Count() == 0)
                    e.Effect = DragDropEffects.Move;
                else
                    e.Effect = DragDropEffects.None;
            }
            e.Effect = DragDropEffects.Move;

        }
        private void OnPageDragEnter(Object sender, DragEventArgs e)
        {
            DataDrivenCellTileItem cell = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;
            IDataDrivenAttributeModel att = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
            if (cell == null && att == null)
            {
                if (((sender as XtraTabPage).Controls.OfType<TileControl>()).Count() == 0)
                    e.Effect = DragDropEffects.Move;
                else
                    e.Effect = DragDropEffects.None;
            }
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// Accepts either a dragged cell tile or a bare attribute; any other payload is ignored. A
        /// cell contributes its own attribute, and a row tile is built around it for the drop.
        /// </summary>
        private void OnPageDragDrop(Object sender, DragEventArgs e)
        {
            DataDrivenCellTileItem cell = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;
            IDataDrivenAttributeModel att = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
            if (cell == null && att == null)
            {
                return;
            }
            
            TileControl tileControl = sender as TileControl;

            if(cell != null)
            {
                att = cell.Attribute;
            }

            DataDrivenRowTileItem rowTileItem = new DataDrivenRowTileItem(att, this.model) { ParentControl = this };
            var oneLineTab = false;
            // When the drop lands on a tab page rather than on its tile control, the target is the
            // selected page of the first XtraTabControl among the form's controls. The drop goes
            // ahead only when that page's first control has exactly one child; the page's
            // TileControl then gets this row as its drop tile.
            if (tileControl == null)
            {
                if ((this.Controls.OfType<XtraTabControl>().ToList())[0].SelectedTabPage
                       .Controls[0]
                       .Controls.Count == 1)
                {
                    tileControl = (this.Controls.OfType<XtraTabControl>().ToList())[0].SelectedTabPage
                                    .Controls.OfType<TileControl>().ToList()[0];
                    tileControl.DropTile = rowTileItem;
                    oneLineTab = true;
                }
                else
                {
                    return;
                }
            }

            // && binds tighter than ||, so this reads: the name already exists in the model or in
            // newAttributes, and either the cell is not attached to a row or the target was taken
            // from the selected page. In that case the attribute is cloned as "<name>_copy", with
            // SqlName, Identifier and role cleared, and is edited first. Cancelling the edit
            // abandons the drop.
            if (this.HasSameAttributeName(att) && (cell != null && cell.RowTile == null || oneLineTab))
            {
                var clone = att.Clone();
                clone.Name = att.Name + "_copy";
                clone.SqlName = string.Empty;
                clone.Identifier = string.Empty;
                clone.Attributes.Remove("role");

                // Drops any replacement keyed by the clone's new name. The edit form then marks
                // the remaining replacements as user defined.
                if (clone.Replacements.ContainsKey(clone.Name))
                    clone.Replacements.Remove(clone.Name);

                FieldEditForm form = new FieldEditForm();
                form.NewAttributes = this.newAttributes;
                form.SetAttributeAndModel(clone, this.model);
                form.SetReplacementsAsUserDefined(true);
                form.StartPosition = FormStartPosition.CenterParent;

                form.FromCopy = true;
                
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                att = form.Attribute;
                rowTileItem = new DataDrivenRowTileItem(form.Attribute, this.model) { ParentControl = this };

                tileControl.DropTile = rowTileItem;

            }

            tileControl.DoTileDrop(rowTileItem, false, true);

            // A cell whose attribute is not yet in newAttributes marks the cell's attribute as
            // user defined, records the attribute and adds it to the model. The cast requires the
            // model to be a DataDrivenModel.
            if (cell != null && !this.newAttributes.Any(a => a.Name == att.Name))
            {
                cell.Attribute.UserDefined = true;
                this.newAttributes.Add(att);
                (this.Model as DataDrivenModel).AddAttributeModel(att, true);
            }
            this.SetDirty(true, true);
        }
        public bool HasSameAttributeName(IDataDrivenAttributeModel item)
        {
            // Compares names exactly and case-sensitively, against both the model's attributes and
            // those created in this session.
            return this.model.AttributeModels.Any(a => a.Name == item.Name)
                    || this.newAttributes.Any(a => a.Name == item.Name);
        }

        public bool IsHiddenAttributeName(IDataDrivenAttributeModel item)
        {
            return this.hiddenAttributes.ContainsKey(item.Name);
        }

        public bool IsCopyAttributeName(IDataDrivenAttributeModel item)
        {
            return this.copyAttributes.ContainsKey(item.Name);
        }

        /// <summary>
        /// A left press on a node with a tag starts dragging that attribute. The add-new row has no
        /// tag, so it never drags.
        /// </summary>
        private void OnHiddenFieldsTreeListMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hit = this.hiddenAttributesTreeList.CalcHitInfo(e.Location);

                if (hit.Node != null && hit.Node.Tag != null)
                {
                    this.hiddenAttributesTreeList.DoDragDrop(hit.Node.Tag, DragDropEffects.Move);
                }
            }
        }
        private void OnCopyFieldsTreeListMouseDown(object sender, MouseEventArgs e)
        {
            // Only the first press of a click does anything; presses with Clicks above 1 return at
            // once.
            if (e.Clicks != 1) return;

            // A left press records the chosen tab name and node, then drags the node's tag: an
            // attribute for a field, or the list of attributes for a tab. Any other button opens a
            // menu with a remove command for the node under the cursor.
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hit = this.copyAttributesTreeList.CalcHitInfo(e.Location);

                if (hit.Node != null && hit.Node.Tag != null)
                {
                    // Example: the tab node text "details[Client]" gives "details", and field
                    // nodes give an empty name.
                    SelectedCopyTabname = hit.Node.Tag is List<IDataDrivenAttributeModel> ? hit.Node.GetValue(0).ToString().Split('[')[0] : String.Empty;
                    SelectedCopyNode = hit.Node;
                    this.copyAttributesTreeList.DoDragDrop(hit.Node.Tag, DragDropEffects.Move);
                }
            }
            else
            {
                TreeList tree = sender as TreeList;
                TreeListHitInfo hit = tree.CalcHitInfo(tree.PointToClient(MousePosition));
                PopupMenu menu = new PopupMenu();
                if (hit != null)
                {
                    menu.MenuCommands.Add(new RemoveCopyCommand(hit.Node, this));
                }
                if (menu.MenuCommands.Count > 0)
                    menu.TrackPopup(this, MousePosition);
            }
        }

        /// <summary>
        /// Only the placeholder row reacts. The editor starts empty for this model, and a name
        /// already in the hidden list is refused. The new field is flagged user defined and
        /// overlayed, added to the hidden list and tree, and the form becomes dirty.
        /// </summary>
        private void OnHiddenFieldsTreeListDoubleClick(object sender, EventArgs e)
        {
            TreeListHitInfo hit = this.hiddenAttributesTreeList.CalcHitInfo(this.hiddenAttributesTreeList.PointToClient(MousePosition));

            if (hit.Node != null && hit.Node == this.addNewFieldNode)
            {
                FieldEditForm form = new FieldEditForm();
                form.SetAttributeAndModel(null, this.model);
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (this.hiddenAttributes.ContainsKey(form.Attribute.Name))
                    {
                        MessageBox.Show("Cannot Create Field", "Field with this name already exists", 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    IDataDrivenAttributeModel newHiddenAttribute = form.Attribute;
                    newHiddenAttribute.UserDefined = true;
                    newHiddenAttribute.Overlayed = true;

                    this.hiddenAttributes.Add(newHiddenAttribute.Name, newHiddenAttribute);
                    this.hiddenAttributesTreeList.BeginUnboundLoad();
                    TreeListNode node = this.hiddenAttributesTreeList.AppendNode(
                        new object[] { form.Attribute.Name }, this.parentForRootNodes);
                    node.Tag = form.Attribute;
                    this.hiddenAttributesTreeList.EndUnboundLoad();

                    SetDirty(true, true);
                }
            }
        }

        /// <summary>
        /// Raises the base DragDrop first. For a cell tile dropped from a row, it then flags the
        /// cell as moved and removes its attribute from that row tile.
        /// </summary>
        private void OnHiddenAttributesTreeListDragDrop(object sender, DragEventArgs e)
        {
            this.OnDragDrop(e);

            DataDrivenCellTileItem cell = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;

            if (cell == null) return;

            cell.Moved = true;
            cell.RowTile.Remove(cell.Attribute, false, false);
        }

        private void OnHiddenAttributesTreeListDragEnter(object sender, DragEventArgs e)
        {
            DataDrivenCellTileItem cell = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;
            IDataDrivenAttributeModel att = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
            // Shows a move cursor only for a cell tile or attribute payload.
            e.Effect = cell == null && att == null ? DragDropEffects.None : DragDropEffects.Move;
        }

        /// <summary>
        /// Runs only after the hide/show dialog is confirmed. Obsolete flags are refreshed from the
        /// session and the forms tree is rebuilt, so matter forms move between the Matter and
        /// Hidden roots.
        /// </summary>
        private void OnRemoveFormButtonClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RemoveFormForm form = new RemoveFormForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Text = "Hide/Show Forms";
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                // Do not refresh Model list when nothing got updated.
                return;
            }

            DataDrivenModelMgmtSessionSingleton.Instance.UpdateObsoletes();
            DDMdlDict = SetModelDict();
            return;
        }

        /// <summary>
        /// The new-form dialog comes first, and unsaved changes are dealt with only afterwards;
        /// choosing Cancel at that point discards the dialog's input. Matter forms are created from
        /// a category and instance, other forms from a name, and CopyModelId names a model to copy
        /// from.
        /// </summary>
        private void OnAddNewFormButtonClicked(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            NewFormForm form = new NewFormForm();
            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                // Do not refresh Model list when nothing got updated.
                return;
            }

            if(IsDirty)
            {
                DialogResult result = MessageBox.Show(this, "There are unsaved changes.\n" +
                                                    "Creating a new form will close the open form, do you wish to save a draft before continuing?\n\n" +
                                                    "[Yes] - Save unsaved changes as draft first.\n" +
                                                    "[No] - Ignore all unsaved changes.\n" +
                                                    "[Cancel] - Do not create new form",
                                                    "Creating Form",
                                                    MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Asterisk,
                                                    MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    var mdlMessageForm = new MessageEntryForm();
                    DialogResult formResult = mdlMessageForm.ShowDialog();
                    if (formResult == DialogResult.OK)
                    {
                        SaveDraft(mdlMessageForm.Message);
                    }
                }
            }
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                IDataDrivenModel m = DataDrivenModelMgmtSessionSingleton.Instance.NewModel(
                    new NewModelArgs
                    {
                        NewModelName = form.IsMatter ? string.Empty : form.OtherName,
                        Category = form.IsMatter ? form.Category : string.Empty,
                        Instance = form.IsMatter ? form.Instance : string.Empty,
                        CopyModelId = form.ModelId,
                    }
                );

                if (m == null)
                {
                    MessageBox.Show($"Failed to create new {DomainManager.Instance.CaseSingular}", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A new matter form is marked obsolete, so SortModelToModelTree files it under the
                // Hidden root. The Obsoletes setter receives only this model's entry.
                if (form.IsMatter)
                {
                    m.Obsolete = true;
                    DataDrivenModelMgmtSessionSingleton.Instance.Obsoletes = new Dictionary<string, bool> { { m.ID, true } };
                }
                var userModelProfile = DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles;
                DDMdlCache.Instance.AddOrUpdateModel(m);
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Setting Model loads the new form into the designer before the tree is rebuilt.
                Model = m;
                var ddMdlDict = this.DDMdlDict;
                // The new model is keyed by its ModelName, and SortedDictionary.Add throws if that
                // key already exists. Assigning the same dictionary back through the setter
                // rebuilds the tree.
                ddMdlDict.Add(m.ModelName, m);
                this.DDMdlDict = ddMdlDict;
                

                return;
            }
            finally
            {
                // Restores the cursor on every exit, including the early return after a failed
                // create.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void ShowDraftsButtonClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Queries history by status alone, so drafts of every model are listed.
            var entries = DataDrivenModelMgmtSessionSingleton.Instance.GetHistoryForModel(new OverlayHistoryQuery { Status = "DRAFT" });
            var revertForm = new ModelHistoryView(entries, this);
            revertForm.StartPosition = FormStartPosition.CenterParent;
            revertForm.Show();
        }

        private void OnSetupFolderProfilesButtonClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ModelProfileEditorForm Form = new ModelProfileEditorForm();
            Form.Text = "Folder Profile Editor";
            Form.StartPosition = FormStartPosition.CenterParent;
            Form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Form.ShowDialog();
        }

        private void OnPublishToXmlButtonClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.PublishXML();
        }

        /// <summary>
        /// Case models go under Hidden when obsolete and under Matter otherwise. Other models are
        /// listed only when flagged abstract or accounts.table and not found in RESTRICTED_MODELS;
        /// every other model gets no node.
        /// </summary>
        private void SortModelToModelTree(IDataDrivenModel model)
        {
            if (model is IDataDrivenCaseModel)
            {
                if (model.Obsolete)
                {
                    AddModelToModelTreeRootNode(model, RootTreeNodeEnum.Hidden);
                }
                else
                {
                    AddModelToModelTreeRootNode(model, RootTreeNodeEnum.Matter);
                }
            }
            else if ((IsAbstractModel(model) || IsAccountingtableModel(model)) && !IsRestrictedModel(model))
            {
                // A model goes under Entity when it is the entity model itself, or when one of its
                // attributes has a UI control, the one-to-one flag set, and a control model
                // attribute equal to the entity model name, ignoring case.
                if (model.AttributeModels.Any(a => a.UiControl != null && a.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false)
                        && a.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) && string.Compare((string)a.UiControl.Attributes[OneToManyConstants.MODEL], KnownDataDrivenEntities.ENTITY, true) == 0)
                 || string.Compare(model.ModelName, KnownDataDrivenEntities.ENTITY, true) == 0)
                {
                    // Contact like models that are single entity, one2one
                    AddModelToModelTreeRootNode(model, RootTreeNodeEnum.Entity);
                }
                else if (IsSystemModel(model))
                {
                    // System Models that are non Single entity, one2many 
                    AddModelToModelTreeRootNode(model, RootTreeNodeEnum.System);
                }
                else
                {
                    // The rest of the models that are not System Models nor Entity Like
                    AddModelToModelTreeRootNode(model, RootTreeNodeEnum.Others);
                }
            }
        }

        private bool IsAbstractModel(IDataDrivenModel model)
        {
            // Reads the model's "abstract" attribute, defaulting to false.
            return model.Attributes.GetBoolean("abstract", false);
        }

        private bool IsAccountingtableModel(IDataDrivenModel model)
        {
            // Reads the model's "accounts.table" attribute, defaulting to false.
            return model.Attributes.GetBoolean("accounts.table", false);
        }

        private bool IsSystemModel(IDataDrivenModel model)
        {
            // Matches either the name or the ID against SYSTEM_MODELS, ignoring case under the
            // current culture.
            return FormsDesignerHelper.SYSTEM_MODELS.Contains(
                       model.ModelName, StringComparer.CurrentCultureIgnoreCase
                   ) || FormsDesignerHelper.SYSTEM_MODELS.Contains(
                       model.ID, StringComparer.CurrentCultureIgnoreCase
                   );
        }

        private bool IsRestrictedModel(IDataDrivenModel model)
        {
            // Matches either the name or the ID against RESTRICTED_MODELS, ignoring case under the
            // current culture.
            return FormsDesignerHelper.RESTRICTED_MODELS.Contains(
                       model.ModelName, StringComparer.CurrentCultureIgnoreCase
                   ) || FormsDesignerHelper.RESTRICTED_MODELS.Contains(
                       model.ID, StringComparer.CurrentCultureIgnoreCase
                   );
        }

        /// <summary>
        /// Matter and Hidden nodes are labelled "Category | Instance", which needs a case model;
        /// SortModelToModelTree sends only case models there. Other roots use ModelName, and
        /// overlayed models get " *". An unknown enum value leaves rootNode null, which makes the
        /// node top-level. The tag keeps the model for double-click, menus and styling.
        /// </summary>
        private void AddModelToModelTreeRootNode(IDataDrivenModel model, RootTreeNodeEnum index)
        {
            var formName = model.ModelName;
            TreeListNode rootNode;
            switch (index)
            {
                case RootTreeNodeEnum.Matter:
                    rootNode = this.MatterNode;
                    formName = (model as IDataDrivenCaseModel).Category + " | " + (model as IDataDrivenCaseModel).Instance;
                    break;
                case RootTreeNodeEnum.Entity:
                    rootNode = this.EntityNode;
                    break;
                case RootTreeNodeEnum.System:
                    rootNode = this.SystemNode;
                    break;
                case RootTreeNodeEnum.Others:
                    rootNode = this.OthersNode;
                    break;
                case RootTreeNodeEnum.Hidden:
                    rootNode = this.ObsoleteNode;
                    formName = (model as IDataDrivenCaseModel).Category + " | " + (model as IDataDrivenCaseModel).Instance;
                    break;
                default:
                    rootNode = null;
                    break;
            }

            var modelNode = this.formsTreeList.AppendNode(
                        new object[] { formName + (EntityUtil.Overlayed(model) ? " *" : "") }, rootNode);
            modelNode.Tag = model;
        }

        private void SelectModelInSideBar()
        {
            // Refreshes the tree first. It then looks only at direct children of the root nodes
            // and focuses the first one whose tag is the same object as Model.
            this.formsTreeList.Refresh();
            foreach (TreeListNode treeNode in this.formsTreeList.Nodes)
            {
                if (treeNode.HasChildren)
                {
                    foreach (TreeListNode childNode in treeNode.Nodes)
                    {
                        if (childNode.Tag as IDataDrivenModel == this.Model)
                        {
                            this.formsTreeList.FocusedNode = childNode;
                            return;
                        }
                    }
                }

            }
        }

        private void OnCustomDrawNodeCell(Object sender, CustomDrawNodeCellEventArgs e)
        {
            
            if (e.Node.Tag != null &&
                e.Node.Tag is IDataDrivenModel && EntityUtil.Overlayed(e.Node.Tag as IDataDrivenModel))
            {
                var brush = e.Cache.GetSolidBrush(Color.DarkBlue);
                e.Cache.FillRectangle(e.Appearance.GetBackBrush(e.Cache), e.Bounds);
                e.Cache.DrawString(" " + e.CellText, e.Appearance.Font, brush, e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Exports the overlay as a schema file. If there are empty tabs, the user is asked first,
        /// and No returns false. When a schema is produced, the save dialog suggests
        /// "&lt;ModelName&gt;.schema.xml" with FilterIndex 2; the index is 1-based, so the second
        /// filter, All files, is preselected. The success message and true follow once a schema is
        /// produced. Errors are logged and give false.
        /// </summary>
        public bool PublishXML()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var viewOverlayBuilder = this.CreateOverlayFromUI();
                if (viewOverlayBuilder.HasEmptyTab)
                {
                    if(DialogResult.No == MessageBox.Show("Any empty tabs will not be published, do you wish to continue?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return false;
                    }
                }
                
                var overlayPub = viewOverlayBuilder.PublishOverlayToSchema();

                if (overlayPub != null)
                {
                    Stream myStream;
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                    saveFileDialog1.FilterIndex = 2;
                    saveFileDialog1.RestoreDirectory = true;
                    saveFileDialog1.FileName = model.ModelName + ".schema.xml";
                    saveFileDialog1.CreatePrompt = true;
                    saveFileDialog1.OverwritePrompt = true;

                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        if ((myStream = saveFileDialog1.OpenFile()) != null)
                        {
                            overlayPub.Save(myStream);
                            myStream.Close();
                        }
                    }
                    MessageBox.Show("Successfully Published.", DomainManager.Instance.Domain,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Two checks can stop publishing with an unsuccessful result and an empty message:
        /// declining to go on with empty tabs, or a layout with no Summary fields. Otherwise the
        /// upload runs on a worker thread while the progress window is shown modally here. The
        /// worker posts its UI work back through the captured SynchronizationContext.
        /// </summary>
        public OverlayPublishResult PublishOverlay(ref IDataDrivenModel model, string message)
        {
            try
            {
                var updatedModel = model;
                OverlayPublishResult result = null;
                Cursor.Current = Cursors.WaitCursor;
                var progress = new ProgressWindow();
                progress.Text = "Publishing Overlay";
                // Captured on the UI thread before Task.Run, because the worker thread has no
                // context of its own for posting UI calls.
                var context = SynchronizationContext.Current;
                var viewOverlayBuilder = this.CreateOverlayFromUI();

                if (viewOverlayBuilder.HasEmptyTab)
                {
                    if (DialogResult.No == MessageBox.Show("Any empty tabs will not be published, do you wish to continue?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        result = new OverlayPublishResult
                        {
                            Success = false,
                            Message = string.Empty,
                        };
                    }
                }

                if(result == null && !viewOverlayBuilder.HasSummaryAttributes)
                {
                    MessageBox.Show("This form has no fields marked as 'Summary' fields." + Environment.NewLine
                        + "If this form is used in a table, the table will have no columns." + Environment.NewLine
                        + "Please modify at least one of the fields by setting 'Summary' to true.",
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    result = new OverlayPublishResult
                    {
                        Success = false,
                        Message = string.Empty,
                    };
                }

                if (result != null)
                    return result;

                System.Threading.Tasks.Task.Run(() =>
                {
                    context.Post(_ =>
                    {
                        // Init Progress Window
                        progress.Begin(0, 100);
                        progress.SetText("Sending to server...");
                        progress.Increment(80);
                    }, null);
                    
                    if (viewOverlayBuilder.PublishOverlayToXml(message))
                    {
                        // After a successful upload, the model is read back from the schema
                        // definitions by name. That copy replaces the caller's variable once the
                        // dialog returns.
                        updatedModel = XMLSchemaManager.Instance.SchemaDefinitions[updatedModel.ModelName];
                        
                        context.Post(_ =>
                        {
                            // Ending and disposing the progress window closes the modal dialog
                            // shown below, so this method can continue.
                            progress.End();
                            progress.Dispose();
                            MessageBox.Show("Successfully Published.", DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }, null);

                        this.SetDirty(false, true);
                        result = new OverlayPublishResult
                        {
                            Success = true,
                            Message = string.Empty,
                        };
                    }
                });

                // Blocks here until the posted callback ends the progress window.
                progress.ShowDialog();


                // The ref parameter receives the re-read model, or keeps the original when no
                // replacement happened.
                model = updatedModel;
                return result;
            }
            catch (Exception ex)
            {
                // Any exception becomes an unsuccessful result that carries the exception text.
                CMSLogger.Logger.Error(ex);
                return new OverlayPublishResult {
                    Success = false,
                    Message = ex.ToString(),
                };
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Gives each tab an index by its position, with its Tag as the name and its Text as the
        /// display name. Tabs without a tile control keep their names but add no cells. Rows are
        /// ordered top to bottom by Y and cells left to right by X. Example: on tab 1, a row at Y
        /// 10 with cells at X 0 and X 200 and a row at Y 50 with one cell give [1,0,0], [1,0,1] and
        /// [1,1,0].
        /// </summary>
        private OverlayBuilder CreateOverlayFromUI()
        {
            OverlayBuilder overlayBuilder = new OverlayBuilder();
            overlayBuilder.Model = this.Model;
            overlayBuilder.HiddenAttributes = this.hiddenAttributes;
            overlayBuilder.TabsMoved = this.control.TabsMoved;

            foreach (XtraTabPage tabPage in this.control.TabPages)
            {
                var tabIndex = this.control.TabPages.IndexOf(tabPage);
                overlayBuilder.TabNames.Add(tabIndex,
                    new TabDetails
                    {
                        Name = tabPage.Tag as string,
                        DisplayName = tabPage.Text,
                    }
                );

                TileControl tc = tabPage.Controls.OfType<TileControl>().FirstOrDefault();
                if (tc == null) continue;
                int rowCounter = 0;
                foreach (DataDrivenRowTileItem rowTileItem in tc.Controls.OfType<DataDrivenRowTileItem>().OrderBy(rt => rt.Location.Y))
                {
                    int colCounter = 0;
                    foreach (DataDrivenCellTileItem cell in rowTileItem.ControlPanel.Controls.OfType<DataDrivenCellTileItem>().OrderBy(ct => ct.Location.X))
                    {

                        overlayBuilder.AttributeMap.Add(
                            new Cell(cell.Attribute, new int[] { tabIndex, rowCounter, colCounter++ }) 
                            { 
                                // Each cell carries the attribute's overlayed and user-defined
                                // flags and the cell's width percentage into the overlay.
                                IsUpdated = cell.Attribute.Overlayed,
                                IsUserGenerated = cell.Attribute.UserDefined,
                                WidthPercentage = cell.WidthPercentage
                            }
                        );
                    }
                    rowCounter++;
                }
            }
            return overlayBuilder;
        }

        /// <summary>
        /// Uses the same row and column order as CreateOverlayFromUI, flattened into one list. A
        /// tab without a tile control gives an empty list.
        /// </summary>
        private List<IDataDrivenAttributeModel> GetAttributesFromTab(XtraTabPage tab)
        {
            List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();

            var tc = tab.Controls.OfType<TileControl>().FirstOrDefault();
            if (tc != null)
            {
                foreach (var rowTileItem in tc.Controls.OfType<DataDrivenRowTileItem>().OrderBy(rt => rt.Location.Y))
                {
                    foreach (DataDrivenCellTileItem cell in rowTileItem.ControlPanel.Controls.OfType<DataDrivenCellTileItem>().OrderBy(ct => ct.Location.X))
                    {
                        attributes.Add(cell.Attribute);
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Single fields at top level become cells without a position. Each tab node gets the next
        /// tab index, counting tab nodes only, and its id, FK id and PK id fields are left out.
        /// </summary>
        public List<Cell> CreateCopyFieldsXML()
        {
            int width;
            List<Cell> lstCells = new List<Cell>();
            int tabCounter = 0;
            foreach (var node in this.copyAttributesTreeList.Nodes.ToList())
            {
                if (!node.HasChildren) lstCells.Add(new Cell(node.Tag as IDataDrivenAttributeModel));
                else
                {
                    Dictionary<string, int> rows = new Dictionary<string, int>();
                    int rowCounter = 0;
                    int colCounter = 0;
                    foreach (var cnode in node.Nodes.ToList())
                    {
                        var attribute = cnode.Tag as IDataDrivenAttributeModel;
                        if (attribute != null)
                        {
                            if(string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.ID, true) == 0
                            || string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.FKID, true) == 0
                            || string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.PKID, true) == 0)
                            {
                                continue;
                            }
                            int row = rowCounter;
                            // AttributeGroup is split at ":". The first part names the row and the
                            // second gives a width, applied only when the field's width is still
                            // 100. A row name without "." is replaced by a new GUID, so that field
                            // gets a row of its own; fields with the same dotted name share a row.
                            // Example: "a.b:50", "a.b:50", "c" give rows 0, 0, 1 and columns 0, 1,
                            // 0, with the first two at width 50.
                            string[] array = attribute.AttributeGroup.Split(':');
                            string identifier = array[0];
                            if (array.Length > 1 && int.TryParse(array[1], out width) && attribute.WidthPercentage == 100 && attribute.WidthPercentage != width)
                            {
                                attribute.WidthPercentage = width;
                            }
                            if (identifier.IndexOf(".") == -1)
                            {
                                identifier = Guid.NewGuid().ToString();
                            }
                            if (rows.ContainsKey(identifier))
                            {
                                row = rows[identifier];
                            }
                            else
                            {
                                rows[identifier] = rowCounter++;
                                row = rows[identifier];
                                colCounter = 0;
                            }
                            lstCells.Add(new Cell(attribute, new int[] { tabCounter, row, colCounter++ }));
                        }
                    }
                    tabCounter++;
                }
            }
            return lstCells;
        }
        /// <summary>
        /// Writes two preferences in one call, keyed by the form's Name.
        /// "&lt;Name&gt;CopyNodes.Settings" holds the tree's XML export, and
        /// "&lt;Name&gt;CopyFields.Settings" holds the field definitions built from
        /// CreateCopyFieldsXML. With Name "DataDrivenDesignerForm", the first key is
        /// "DataDrivenDesignerFormCopyNodes.Settings". LoadCopyFields reads both back. Failures are
        /// only logged as warnings.
        /// </summary>
        private void SaveCopyFields()
        {
            Dictionary<string, object> savedCopyPreferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (MemoryStream copyNodesStream = new MemoryStream())
                {
                    copyAttributesTreeList.ExportToXml(copyNodesStream);

                    byte[] copyNodesList = copyNodesStream.ToArray();
                    savedCopyPreferences.Add($"{Name}{"CopyNodes"}.Settings", Encoding.UTF8.GetString(copyNodesList));
                }
                using (MemoryStream copyFieldsStream = new MemoryStream())
                {
                    OverlayBuilder overlay = new OverlayBuilder();
                    overlay.CreateCopyFieldsElements(CreateCopyFieldsXML()).Save(copyFieldsStream);
                    
                    byte[] copyFieldsList = copyFieldsStream.ToArray();
                    savedCopyPreferences.Add($"{Name}{"CopyFields"}.Settings", Encoding.UTF8.GetString(copyFieldsList));
                }
                PreferenceController.Instance.SavePreferences(savedCopyPreferences);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to save copy fields", ex);
            }
        }

        /// <summary>
        /// Rebuilds the designer from this.model and discards the session's new and hidden
        /// attribute lists. The old tab control is unhooked before disposal so its events no longer
        /// reach this form. Drawing is suspended across the rebuild, which ends with the form clean
        /// and the buttons disabled.
        /// </summary>
        private void LoadModel()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            this.newAttributes = new List<IDataDrivenAttributeModel>();
            this.hiddenAttributes = new Dictionary<string, IDataDrivenAttributeModel>();
            List<IDataDrivenAttributeModel> visibleAttributeModels = new List<IDataDrivenAttributeModel>();


            bool dispose = (this.control != null);
            if (dispose)
            {
                this.control.OnBeforeTileAdded -= OnBeforeTileAdded;
                this.control.OnTileRemoved -= OnTileRemoved;
                this.control.OnTileAttributeRemoved -= OnTileRemoved;
                this.control.OnTileMoved -= OnTileMoved;

                this.control.OnPageDragDrop -= OnPageDragDrop;
                this.control.OnPageDragEnter -= OnPageDragEnter;
                this.control.OnPageDragOver -= OnPageDragOver;

                this.control.AllowDrop = false;
                this.control.Dispose();
            }

            this.StopDrawing();

            this.control = new DataDrivenFormDesignerTabControl();
            this.control.Form = this;

            this.control.Dock = DockStyle.Fill;
            this.control.OnBeforeTileAdded += OnBeforeTileAdded;
            this.control.OnTileRemoved += OnTileRemoved;
            this.control.OnTileAttributeRemoved += OnTileRemoved;
            this.control.OnTileMoved += OnTileMoved;

            this.control.OnPageDragDrop += OnPageDragDrop;
            this.control.OnPageDragEnter += OnPageDragEnter;
            this.control.OnPageDragOver += OnPageDragOver;

            this.Controls.Add(this.control);
            // SetModel places the model's attributes on tabs and reports which ones it placed.
            // Every other attribute that has a UI control is a candidate hidden attribute.
            this.control.SetModel(this.model, out visibleAttributeModels);

            foreach (IDataDrivenAttributeModel attribute in this.model.AttributeModels)
            {
                if (visibleAttributeModels.Any(s => s.Name == attribute.Name) || attribute.UiControl == null) 
                    continue;

                // Visualisation components are never listed as hidden attributes.
                if (!CMS.Ui.DataDriven.Forms.DataDrivenAttributePanel.typeCache.ContainsKey(attribute.UiControl.ClassName))
                {
                    // The cache keeps the Type.GetType result even when it is null. A class name
                    // that does not resolve is therefore looked up once and from then on skipped
                    // as not hidden.
                    CMS.Ui.DataDriven.Forms.DataDrivenAttributePanel.typeCache[attribute.UiControl.ClassName] = Type.GetType(attribute.UiControl.ClassName);
                }
                Type objectType = CMS.Ui.DataDriven.Forms.DataDrivenAttributePanel.typeCache[attribute.UiControl.ClassName];
                if (objectType == null) continue;
                // An instance of the control type is created only to test whether it is an
                // IVisualisationRenderer.
                if (Activator.CreateInstance(objectType) is IVisualisationRenderer)
                    continue;

                hiddenAttributes.Add(attribute.Name, attribute);
            }
            LoadHiddenAttributeTree();
            // In Windows Forms docking the front-most control is laid out last, so the Fill-docked
            // tab control takes only the space left by the menu, the side panels and the bottom
            // panel.
            this.control.BringToFront();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            this.SetDirty(false, true);

            this.StartDrawing();
        }

        /// <summary>
        /// Rebuilds the hidden tree with the add-new placeholder first, followed by the hidden
        /// attributes sorted by name with the default string comparer.
        /// </summary>
        private void LoadHiddenAttributeTree()
        {
            var keys = this.hiddenAttributes.Keys.ToList();
            keys.Sort();
            this.hiddenAttributesTreeList.BeginUnboundLoad();
            this.hiddenAttributesTreeList.ClearNodes();
            this.addNewFieldNode = this.hiddenAttributesTreeList.AppendNode(
                new object[] { " [ADD NEW HIDDEN FIELD...]" }, this.parentForRootNodes);
            foreach (string key in keys)
            {
                AppendHiddenAttributeToTree(key);
            }
            this.hiddenAttributesTreeList.EndUnboundLoad();
        }

        private void AppendHiddenAttributeToTree(string attributeName)
        {
            // The name is looked up in hiddenAttributes, so it must be added there first. The node
            // shows the name and keeps the attribute as its tag.
            TreeListNode node = this.hiddenAttributesTreeList.AppendNode(
                        new object[] { this.hiddenAttributes[attributeName].Name ?? ""}, this.parentForRootNodes);
            node.Tag = this.hiddenAttributes[attributeName];
        }

        private void AppendCopyAttributeToTree(string attributeName)
        {
            // The name is looked up in copyAttributes, and the node gets a document icon. The side
            // container then switches to the Copy Fields tab and focuses it, so the new entry is
            // visible.
            TreeListNode node = this.copyAttributesTreeList.AppendNode(
                        new object[] { this.copyAttributes[attributeName].Name ?? ""}, this.parentForRootNodes);
            node.Tag = this.copyAttributes[attributeName];
            node.StateImageIndex = CMSImageList.Instance.UNKNOWNDocument;
            panelContainer1.ActiveChild = this.copyFieldsDockPanel; 
            this.copyFieldsDockPanel.Focus();
        }

        private void AppendCopyTabToTree(string tabName)
        {
            // Adds a folder node tagged with the tab's attribute list, with one child per
            // attribute, and expands it. The new tab becomes the selected copy node, and the text
            // before "[" becomes SelectedCopyTabname, which PasteTab uses.
            TreeListNode node = this.copyAttributesTreeList.AppendNode(
                        new object[] { tabName ?? "" }, this.parentForRootNodes);
            node.Tag = this.copyTabs[tabName];
            node.StateImageIndex = CMSImageList.Instance.Folder;
            foreach (IDataDrivenAttributeModel attribute in this.copyTabs[tabName])
            {
                TreeListNode cnode = this.copyAttributesTreeList.AppendNode(new object[] { attribute.Name ?? "" }, node);
                cnode.Tag = attribute;
                cnode.StateImageIndex = CMSImageList.Instance.UNKNOWNDocument;
            }
            node.ExpandAll();
            panelContainer1.ActiveChild = this.copyFieldsDockPanel;
            this.copyFieldsDockPanel.Focus();

            SelectedCopyTabname = tabName.Split('[')[0];
            SelectedCopyNode = node;
        }

        public bool RemoveFromHiddenItemList(IDataDrivenAttributeModel attribute)
        {
            // Removes the name from the dictionary and removes the first top-level node whose
            // attribute has that name. Returns true whether or not the name was present.
            if (this.hiddenAttributes.ContainsKey(attribute.Name))
            {
                this.hiddenAttributes.Remove(attribute.Name);
                var node = hiddenAttributesTreeList.Nodes
                               .Where(n =>
                               {
                                   var att = n.Tag as IDataDrivenAttributeModel;
                                   return att != null && att.Name == attribute.Name;
                               })
                               .FirstOrDefault();
                this.hiddenAttributesTreeList.BeginUnboundLoad();
                this.hiddenAttributesTreeList.Nodes.Remove(node);
                this.hiddenAttributesTreeList.EndUnboundLoad();
            }
            return true;
        }

        public void RemoveFromCopyItemList(TreeListNode node)
        {
            // A top-level field node leaves copyAttributes, and a field inside a tab leaves that
            // tab's list, found by the parent node's text. A tab node drops its whole entry, found
            // by its own text. The node is then taken out of the tree.
            IDataDrivenAttributeModel attribute = node.Tag as IDataDrivenAttributeModel;
            if(attribute != null)
            {
                if (node.ParentNode == parentForRootNodes)
                copyAttributes.Remove(attribute.Name);
                else
                copyTabs[node.ParentNode.GetValue(0).ToString()].Remove(attribute);
            }
            else
            {
                copyTabs.Remove(node.GetValue(0).ToString());
            }
            copyAttributesTreeList.Nodes.Remove(node);
        }

        public void OnTileRemoved(Object sender, EventArgs e)
        {
            // Only row tiles are handled: the row is removed from its parent tile control's Items
            // if it is still listed. LoadModel also attaches this handler to the tab control's
            // attribute-removed event.
            DataDrivenRowTileItem control = sender as DataDrivenRowTileItem;

            if (control == null) return;

            var parent = control.Parent as TileControl;
            if (parent.Items.Contains(control))
                parent.Items.Remove(control);

        }

        public void OnTileAttributeRemoved(Object sender, EventArgs e)
        {
            // Copies the removed attribute's Overlayed flag onto the model's attribute of the same
            // name, when the model has one.
            IDataDrivenAttributeModel attributeControl = sender as IDataDrivenAttributeModel;
            if (attributeControl == null)
            {
                return;
            }

            ListViewItem item = new ListViewItem(attributeControl.Name);
            item.Tag = attributeControl;

            IDataDrivenAttributeModel att = EntityUtil.GetAttribute(attributeControl.Name, this.model, false);
            if (att != null)
            {
                att.Overlayed = attributeControl.Overlayed;
            }
        }

        /// <summary>
        /// Runs before a new row tile is added. It hooks the tile to this form and model, then
        /// opens the field editor prefilled with Attribute. On OK the field is marked unpublished,
        /// placed in the tile and added to the model, and the prefill is used up. Any other result
        /// cancels adding the tile.
        /// </summary>
        public void OnBeforeTileAdded(Object sender, CancelEventArgs e)
        {
            DataDrivenRowTileItem tile = sender as DataDrivenRowTileItem;
            if (tile == null)
            {
                return;
            }

            tile.AttributeRemoved += OnTileAttributeRemoved;
            tile.ParentControl = this;
            tile.Model = this.model;

            FieldEditForm form = new FieldEditForm();

            form.NewAttributes = this.newAttributes;

            form.SetAttributeAndModel(this.Attribute, this.model);
            form.StartPosition = FormStartPosition.CenterParent;
            
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.SetDirty(true, true);
                this.Attribute = null;
                form.Attribute.IsPublished = false;
                tile.SetInAttributeListToControl(new List<IDataDrivenAttributeModel> { form.Attribute });
                (this.Model as DataDrivenModel).AddAttributeModel(form.Attribute, true);
            }

            e.Cancel = !(form.DialogResult == DialogResult.OK);
        }

        /// <summary>
        /// Copies a field under a unique "&lt;name&gt;_copy" name, with empty replacements and
        /// cleared SqlName, Identifier and role. On OK it returns a new cell tile bound to the
        /// edited attribute and records that attribute in newAttributes; otherwise it returns null.
        /// </summary>
        public DataDrivenCellTileItem PromptToCopyCell(IDataDrivenAttributeModel attribute)
        {
            IDataDrivenAttributeModel clone = attribute.Clone();
            clone.Replacements = new AttributeReplacements();
            
            clone.Name = UniqueName(clone.Name + "_copy", 0);
            
            clone.SqlName = string.Empty;
            clone.Identifier = string.Empty;
            clone.Attributes.Remove("role");

            FieldEditForm form = new FieldEditForm();

            form.NewAttributes = this.newAttributes;

            form.SetAttributeAndModel(clone, this.model);
            form.StartPosition = FormStartPosition.CenterParent;

            form.FromCopy = true;
            if (form.ShowDialog() == DialogResult.OK)
            {
                DataDrivenCellTileItem cell = this.CreateNewCellTileItem(form.Attribute);
                cell.Model = form.Model;

                this.newAttributes.Add(cell.Attribute);

                return cell;
            }
            return null;
        }

        /// <summary>
        /// Appends a counter until no model attribute has the name, ignoring case. Example: with
        /// "Phone_copy" and "Phone_copy1" taken, iterations 0, 1 and 2 end at "Phone_copy2".
        /// </summary>
        private string UniqueName(string suggested, int iteration)
        {
            string suggestedName = suggested;
            if (iteration != 0)
            {
                suggestedName = suggested + $"{iteration}";
            }

            if (this.model.AttributeModels.Select(am => am.Name.ToLower()).Contains(suggestedName.ToLower()))
            {
                return this.UniqueName(suggested, iteration + 1);
            }
            return suggestedName;
        }

        /// <summary>
        /// Returns false without saving once ResetPreferences has run in this form's life.
        /// Otherwise it replaces Preferences and saves the dock layout as UTF-8 text under
        /// "&lt;Name&gt;DockManager.Settings". Write failures are logged, and the method still
        /// returns true.
        /// </summary>
        public bool SavePreferences()
        {
            if (this._needResetPreferences)
                return false;
            var timeStart = DateTime.Now.Ticks;

            this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (MemoryStream dockStream = new MemoryStream())
                {
                    this.sidePanelDockManager.SaveLayoutToStream(dockStream);

                    byte[] dockPanelList = dockStream.ToArray();
                    this.Preferences.Add($"{this.Name}{"DockManager"}.Settings", Encoding.UTF8.GetString(dockPanelList));

                    PreferenceController.Instance.SavePreferences(this.Preferences);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to save Dockpanel preferences", ex);
            }

            return true;
        }

        /// <summary>
        /// Stores the layout key with the bytes of a freshly created stream in place of a saved
        /// layout. It then sets the flag that stops SavePreferences from writing over it on close.
        /// </summary>
        public bool ResetPreferences()
        {
            this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (MemoryStream dockStream = new MemoryStream())
                {
                    byte[] dockPanelList = dockStream.ToArray();
                    this.Preferences.Add($"{this.Name}{"DockManager"}.Settings", Encoding.UTF8.GetString(dockPanelList));

                    PreferenceController.Instance.SavePreferences(this.Preferences);
                    _needResetPreferences = true;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Failed to save Dockpanel preferences", ex);
            }

            return true;
        }

        /// <summary>
        /// Reads the preferences for "&lt;Name&gt;DockManager" and restores the dock layout from
        /// the entry whose key matches "&lt;Name&gt;DockManager.Settings", ignoring case. The
        /// stored text is HTML-decoded twice before being turned back into UTF-8 bytes. If
        /// restoring throws, the form's width is set to 250.
        /// </summary>
        public bool LoadPreferences()
        {
            this.SuspendLayout();
            var timeStart = DateTime.Now.Ticks;
            string dockId = string.Empty;

            string dockPanelName = this.Name + "DockManager";
            this.Preferences = PreferenceController.Instance.ReadPreferences(dockPanelName);
            try
            {
                foreach (KeyValuePair<string, object> e in this.Preferences)
                {
                    if (string.Compare(e.Key, dockPanelName + ".Settings", true) == 0)
                    {
                        byte[] encodedMenu = Encoding.UTF8.GetBytes(WebUtility.HtmlDecode(WebUtility.HtmlDecode(e.Value.ToString())));

                        using (MemoryStream stream = new MemoryStream(encodedMenu))
                        {
                            this.sidePanelDockManager.RestoreLayoutFromStream(stream);
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.Width = 250;
            }

            // A restored layout that no longer has the Copy Fields panel inside the tabbed
            // container triggers ResetPreferences. The Forms Explorer tab is then made active
            // either way.
            if (!panelContainer1.Controls.Contains(copyFieldsDockPanel))
                ResetPreferences();

            panelContainer1.ActiveChild = this.formsExplorerDockPanel;
            this.ResumeLayout();

            return true;
        }

        /// <summary>
        /// Order matters here. The tree is imported first from "&lt;Name&gt;CopyNodes", and then
        /// "&lt;Name&gt;CopyFields" supplies attribute definitions, matched to nodes by their text.
        /// Top-level nodes without children become single copy fields, and nodes with children
        /// become tabs keyed by their text, holding their matched children in order. Nodes with no
        /// matching attribute get no tag. Only the first matching key of each preference is used.
        /// </summary>
        public bool LoadCopyFields()
        {
            this.SuspendLayout();

            string copyNodesName = this.Name + "CopyNodes";
            var copyNodesPreferences = PreferenceController.Instance.ReadPreferences(copyNodesName);

            string copyFieldsName = this.Name + "CopyFields";
            var copyFieldsPreferences = PreferenceController.Instance.ReadPreferences(copyFieldsName);
            try
            {
                foreach (KeyValuePair<string, object> e in copyNodesPreferences)
                {
                    if (string.Compare(e.Key, copyNodesName + ".Settings", true) == 0)
                    {
                        byte[] encodedMenu = Encoding.UTF8.GetBytes(WebUtility.HtmlDecode(WebUtility.HtmlDecode(e.Value.ToString())));

                        using (MemoryStream stream = new MemoryStream(encodedMenu))
                        {
                            copyAttributesTreeList.ImportFromXml(stream);
                            break;
                        }
                    }
                }
                foreach (KeyValuePair<string, object> e in copyFieldsPreferences)
                {
                    if (string.Compare(e.Key, copyFieldsName + ".Settings", true) == 0)
                    {
                        byte[] encodedMenu = Encoding.UTF8.GetBytes(WebUtility.HtmlDecode(WebUtility.HtmlDecode(e.Value.ToString())));
                        string savedColumns = Encoding.UTF8.GetString(encodedMenu);

                        List<IDataDrivenAttributeModel> savedAttributes =
                                                        DataDrivenModelMgmtSessionSingleton.Instance.GetAttributesModelsFromSavedList(savedColumns);

                        copyAttributes.Clear();
                        copyTabs.Clear();
                        foreach(TreeListNode node in this.copyAttributesTreeList.Nodes.ToList())
                        {
                            if (!node.HasChildren)
                            {
                                var attribute = savedAttributes.FirstOrDefault(a => a.Name == node.GetValue(0).ToString());
                                if(attribute != null)
                                {
                                    node.Tag = attribute;
                                    node.StateImageIndex = CMSImageList.Instance.UNKNOWNDocument;
                                    copyAttributes.Add(attribute.Name, attribute);
                                }
                            }
                            else
                            {
                                node.StateImageIndex = CMSImageList.Instance.Folder;
                                var TALDARENAttributeModelList = new List<IDataDrivenAttributeModel>();
                                foreach (TreeListNode cnode in node.Nodes.ToList())
                                {
                                    var attribute = savedAttributes.FirstOrDefault(a => a.Name == cnode.GetValue(0).ToString());
                                    if (attribute != null)
                                    {
                                        cnode.Tag = attribute;
                                        cnode.StateImageIndex = CMSImageList.Instance.UNKNOWNDocument;
                                        TALDARENAttributeModelList.Add(attribute);
                                    }
                                }
                                node.Tag = TALDARENAttributeModelList;
                                copyTabs.Add(node.GetValue(0).ToString(), TALDARENAttributeModelList);
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
                this.Width = 250;
            }

            this.ResumeLayout();

            return true;
        }

        public void OnTileMoved(Object sender, EventArgs e)
        {
            // Flags every cell of a moved row as moved.
            var tile = sender as DataDrivenRowTileItem;
            if (tile == null) return;
            foreach (var cell in tile.Cells)
            {
                cell.Moved = true;
            }
        }

        public DataDrivenCellTileItem CreateNewCellTileItem(IDataDrivenAttributeModel cellAttribute)
        {
            DataDrivenCellTileItem cell = new DataDrivenCellTileItem();
            // The model is assigned before the attribute, so the cell already has it when it
            // builds its control.
            cell.Model = this.model;
            cell.SetAttributeAndBuildControl(cellAttribute);
            return cell;
        }

        /// <summary>
        /// Downloads the stored overlay document to a local file, reads it as UTF-8 XML and applies
        /// it without publishing. The result becomes Model, which rebuilds the designer, and the
        /// form is left dirty because the loaded draft is not published.
        /// </summary>
        internal void LoadOverlayFromDocId(int docId)
        {
            IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
            string filePath = DocumentController.DownloadDocument(document, null);
            string overlayXml = File.ReadAllText(filePath, Encoding.UTF8);
            IDataDrivenModel overlayedModel = DataDrivenModelMgmtSessionSingleton.Instance.GetOverlayedModelWithoutPublishing(overlayXml);
            Model = overlayedModel;
            SetDirty(true, true);
        }

        public void CopyTabToList(XtraTabPage tabPage)
        {
            List<IDataDrivenAttributeModel> attributes = GetAttributesFromTab(tabPage);
            // The key is the tab's Tag followed by the model name in brackets, e.g. Tag "details"
            // in model "Client" gives "details[Client]", so the same tab from different models can
            // sit side by side. A repeated key only shows a notice, worded with the tab's display
            // text.
            string tabKey = (tabPage.Tag as string) + "[" + model.ModelName + "]";
            if (copyTabs.ContainsKey(tabKey))
            {
                MessageBox.Show("Tab '" + tabPage.Text + "[" + model.ModelName + "]' has been already copied to the list.");
            }
            else
            {
                copyTabs.Add(tabKey, attributes);

                copyAttributesTreeList.BeginUpdate();
                AppendCopyTabToTree(tabKey);
                copyAttributesTreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Changes only the display text; the Tag used as the tab's name in overlays stays the
        /// same. The form becomes dirty only on OK.
        /// </summary>
        public void RenameTab(XtraTabPage tabPage)
        {
            RenameTabForm form = new RenameTabForm(tabPage.Text);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                tabPage.Text = form.UpdatedTabName;
                SetDirty(true, true);
            }
        }

        private void CopyAttributesTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            TreeListHitInfo hit = tree.CalcHitInfo(tree.PointToClient(MousePosition));
            if (hit != null && hit.Node != null && hit.Node.Tag is List<DataDrivenAttributeModel>)
            {
                if (hit.Node.Expanded)
                    hit.Node.Collapse();
                else
                    hit.Node.Expand();
            }
        }

        /// <summary>
        /// Makes the page a drop target for the three page drag handlers and detaches them when the
        /// page is disposed. Removing a newly built delegate works because delegates are equal when
        /// their target and method are the same.
        /// </summary>
        public void AssignPageDragEventHandler(XtraTabPage page)
        {
            page.AllowDrop = true;
            page.DragDrop += new DragEventHandler(this.OnPageDragDrop);
            page.DragEnter += new DragEventHandler(this.OnPageDragEnter);
            page.DragOver += new DragEventHandler(this.OnPageDragOver);

            page.Disposed += (s, e) =>
            {
                page.AllowDrop = false;
                page.DragDrop -= new DragEventHandler(this.OnPageDragDrop);
                page.DragEnter -= new DragEventHandler(this.OnPageDragEnter);
                page.DragOver -= new DragEventHandler(this.OnPageDragOver);
            };
        }

        /// <summary>
        /// Fills control.copyingPage with the tab chosen in the copy box and adds it to the model
        /// as a new group named tabName; SelectedCopyNode's text is the copyTabs key. Returns false
        /// when there is no page to fill.
        /// </summary>
        public bool PasteTab(string tabName)
        {
            var context = SynchronizationContext.Current;
            var attributes = new List<IDataDrivenAttributeModel>();

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            XtraTabPage page = this.control.copyingPage;

            if (page == null)
            {
                return false;
            }

            this.AssignPageDragEventHandler(page);
            var attGrpCol = new Dictionary<string, List<IDataDrivenAttributeModel>>(StringComparer.OrdinalIgnoreCase);
            int width;
            int lsLength = 40;
            DataDrivenAttributeGroup gp = new DataDrivenAttributeGroup
            {
                Name = tabName,
                DDAttributes = copyTabs[SelectedCopyNode.GetValue(0).ToString()]
            };
            model.Groups.Add(gp);
            foreach (var attribute in gp.DDAttributes)
            {
                if (string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.ID, true) == 0
                 || string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.FKID, true) == 0
                 || string.Compare(attribute.Name, KnownDataDrivenAttributeRoles.PKID, true) == 0)
                {
                    continue;
                }
                // Rows follow the same rule as in CreateCopyFieldsXML, except that any width after
                // ":" is always applied. Every pasted field is flagged user defined.
                string[] array = attribute.AttributeGroup.Split(':');
                string identifier = array[0];
                if (array.Length > 1 && int.TryParse(array[1], out width))
                {
                    attribute.WidthPercentage = width;
                }
                if (identifier.IndexOf(".") == -1)
                {
                    identifier = Guid.NewGuid().ToString();
                }
                if (!attGrpCol.ContainsKey(identifier))
                {
                    attGrpCol[identifier] = new List<IDataDrivenAttributeModel>();
                }
                attribute.UserDefined = true;
                attGrpCol[identifier].Add(attribute);
                // A throwaway auto-sized label, at most 200 pixels wide, measures each field's
                // caption. The widest, at least 40, becomes the label width shared by every row.
                using (Label lbl = new Label())
                {
                    lbl.AutoSize = true;
                    lbl.Text = EntityUtil.GetNameOrTitle(attribute);
                    lbl.MaximumSize = new System.Drawing.Size(200, 1000);
                    lbl.MinimumSize = new Size(lsLength, 17);
                    if (lbl.Width > lsLength)
                    {
                        lsLength = lbl.Width;
                    }
                }
            }

            // The tile control is added before the 8-pixel top panel. Windows Forms docks
            // later-added controls first, so the panel takes the top strip and the tile fills the
            // rest.
            TileControl tile = new TileControl();
            tile.TileType = typeof(DataDrivenRowTileItem);
            tile.Dock = DockStyle.Fill;
            tile.PreTileAdded += OnBeforeTileAdded;
            tile.TileRemoved += OnTileRemoved;
            tile.TileMoved += OnTileMoved;
            page.Controls.Add(tile);

            Panel panel = new Panel();
            panel.Size = new System.Drawing.Size(Width, 8);
            panel.Dock = DockStyle.Top;
            page.Controls.Add(panel);
            // Builds one row tile per row key, each holding that row's fields in order. In case
            // models, a row that holds a mandatory attribute cannot be removed.
            foreach (string key in attGrpCol.Keys)
            {
                var rowTileItem = new DataDrivenRowTileItem(model);
                rowTileItem.LabelWidth = lsLength;
                rowTileItem.AttributeRemoved += OnTileAttributeRemoved;
                rowTileItem.ParentControl = this;
                tile.Add(rowTileItem);

                rowTileItem.SetInAttributeListToControl(attGrpCol[key]);

                foreach (IDataDrivenAttributeModel attribute in attGrpCol[key])
                {
                    attributes.Add(attribute);
                    if (this.model is CMS.Business.DataDriven.Case.IDataDrivenCaseModel
                    && EntityUtil.IsAttribute(EntityUtil.MANDATORY_ATTRIBUTES, attribute, false))
                    {
                        rowTileItem.EnableRemove = false;
                    }
                }
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            this.SetDirty(true, true);

            return true;
        }

        //Prevent flicker on redraw
        const int WM_SETREDRAW = 11;

        //Suspend Event message
        const int WM_USER = 0x0400;
        /// <summary>
        /// EM_GETEVENTMASK and EM_SETEVENTMASK are the Win32 WM_USER-based messages that read and
        /// set an edit control's event mask; here they are sent to the form's own handle.
        /// </summary>
        const int EM_GETEVENTMASK = (WM_USER + 59);
        const int EM_SETEVENTMASK = (WM_USER + 69);
        /// <summary>
        /// Plain user32 SendMessage. For EM_GETEVENTMASK its return value carries the current mask.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, IntPtr lParam);
        /// <summary>
        /// Nesting depth of StopDrawing; only the outermost Stop and Start send messages.
        /// </summary>
        int drawStopCount = 0;
        IntPtr eventMask = IntPtr.Zero;
        /// <summary>
        /// On the first call, WM_SETREDRAW with 0 suspends painting of the form, and the current
        /// event mask is kept. Every StopDrawing needs a matching StartDrawing. Example: the
        /// sequence Stop, Stop, Start, Start sends messages only on the first and the last call.
        /// </summary>
        public void StopDrawing()
        {
            if (drawStopCount == 0)
            {
                SendMessage(this.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                eventMask = SendMessage(this.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
            }
            drawStopCount++;
        }
        /// <summary>
        /// When the count returns to 0, the saved event mask is restored, redraw is turned back on,
        /// and the form is invalidated and repainted at once.
        /// </summary>
        public void StartDrawing()
        {
            drawStopCount--;
            if(drawStopCount == 0)
            {
                SendMessage(this.Handle, EM_SETEVENTMASK, 0, eventMask);
                SendMessage(this.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                this.Invalidate();
                this.Refresh();
            }
            
        }

        // Necessary if drag and drop with drag too close to edge
        public void TryScroll(System.Drawing.Point point)
        {
            // Acts only when vertical scrolling is on. A point in the top tenth of the form's
            // height scrolls up one small step, and one in the bottom tenth scrolls down. Example:
            // at height 500, Y below 50 scrolls up and Y above 450 scrolls down.
            if (!this.VScroll) return;
            if (point.Y < this.Height * 0.1m)
            {
                this.VerticalScroll.Value -= this.VerticalScroll.SmallChange;
            }
            else if (point.Y > this.Height*0.9m)
            {
                this.VerticalScroll.Value += this.VerticalScroll.SmallChange;
            }
        }


        /// <summary>
        /// A null result from the session means failure and only shows a message. Otherwise the
        /// reverted model replaces the schema definition and a SCHEMA UPDATE notification is
        /// raised. Every forms tree node with the same model name, ignoring case, is relabelled
        /// without " *" and retagged.
        /// </summary>
        internal void RevertModel(IDataDrivenModel model)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Revert Model and remove the published flag.
            var revertedModel = DataDrivenModelMgmtSessionSingleton.Instance.PublishOverlay(model, string.Empty, true, "");
            if (revertedModel == null)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Revert", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                XMLSchemaManager.Instance.SchemaDefinitions[revertedModel.ModelName] = revertedModel;
                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(NotificationClass.SCHEMA, NotificationType.UPDATE, model)
                );
                this.formsTreeList.BeginUpdate();
                foreach (TreeListNode rootNode in this.formsTreeList.Nodes.Where(n => n.HasChildren))
                {
                    foreach (TreeListNode node in rootNode.Nodes)
                    {
                        var nodeTag = node.Tag as IDataDrivenModel;
                        if (nodeTag != null &&
                            string.Compare(nodeTag.ModelName, model.ModelName, true) == 0)
                        {
                            var keyValue = model is IDataDrivenCaseModel?
                                                (model as IDataDrivenCaseModel).Category + " | " + (model as IDataDrivenCaseModel).Instance
                                                : model.ModelName;
                            node.SetValue(0, keyValue ?? "");
                            node.Tag = revertedModel;
                        }
                    }
                }
                this.formsTreeList.EndUpdate();

                // If the reverted model has the same ID as the one being edited, it is assigned as
                // Model, which reloads the designer from it.
                if (this.Model != null && this.Model.ID == revertedModel.ID)
                {
                    this.Model = revertedModel;
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                MessageBox.Show($"Model {revertedModel.ModelName} has been successfully reverted ", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
