/*
 * Shows the anti-money-laundering assessment of a case or a client and lets the user change it.
 * Assigning InfoDes loads an ICaseAMLInfo record from the due diligence session into the binding
 * source, and the designer bindings push its level and detail strings into the dashboard panels.
 * Each panel's changing handler turns the new text into an icon and colour, and for the CDD level
 * also decides which other panels are shown. Clicking a panel opens a popup menu or a data-driven
 * form, and those edits go back into the shared info record through SetLevel,
 * ShowJustificationTextForm or the form handlers, which then rebind the panels and set IsDirty.
 * InfoDes and PermissionData must be set before the user can click, because every handler reads
 * info and the CDD menus read PermissionData; Save writes info back and clears IsDirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.DueDiligence.Shared;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Business.Doc;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Dialog.Progress;
using CMS.Ui.Archive;

namespace CMS.DueDiligence.Ui.Forms
{
    public partial class AMLCaseControl : UserControl, INotificationSink
    {
        /// <summary>
        /// Descriptor of the record shown; whether it is a case or a client descriptor decides both
        /// the data source and the layout in LoadDataFromInfoDes.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;
        /// <summary>
        /// The single AML record that every panel binds to and every handler reads and changes in
        /// place; it stays null until InfoDes is assigned a case or client descriptor.
        /// </summary>
        private ICaseAMLInfo info = null;
        /// <summary>
        /// Notification registration handle; INVALID_ID means not registered, which is how
        /// RegisterForEvents decides whether to register or unregister.
        /// </summary>
        private int cookie = InfoBase.INVALID_ID;
        /// <summary>
        /// Starts true to match the designer layout, which holds all the case rows.
        /// </summary>
        private bool parentIsCase = true;
        /// <summary>
        /// Custom assessment level names read once from the session in the constructor; only the
        /// CRA entries are used, to derive the three names below.
        /// </summary>
        private List<AMLCustomAssessmentLevelName> CustomNames;
        /// <summary>
        /// The three CRA names are used both as menu titles in OnCRAPanelClick and as extra matches
        /// when colouring risk panels, so a custom name and the default word give the same colour.
        /// </summary>
        private string craStandardLevelName;
        private string craIncreasedLevelName;
        private string craHighLevelName;
        /// <summary>
        /// Set by any accepted edit and cleared only by Save, so callers can ask whether info has
        /// unsaved changes.
        /// </summary>
        public bool IsDirty;

        /// <summary>
        /// The setter applies a layout on every assignment, even when the value does not change.
        /// </summary>
        public bool ParentIsCase
        {
            get { return parentIsCase; }
            set 
            {
                parentIsCase = value;
                if (value)
                {
                    DoCaseLayout();
                }
                else
                {
                    DoClientLayout();
                }
            }
        }

        /// <summary>
        /// Converts the case table into the client table by dropping the top four rows and hiding
        /// the case-only items. The designer rows are 30, 5, 30, 5, 30, 5, 30, 5 and 80 high, so
        /// removing index 0 four times leaves 30, 5, 30, 5 and 80, with the CRA/SOW row, the PEP
        /// row and the checklist row now at indices 0, 2 and 4.
        /// </summary>
        private void DoClientLayout()
        {
            // Index 0 is removed every time because the rows after it move up by one after each
            // removal.
            for(int i = 1; i <=4 ; i++)
                RemoveTableRowAt(layoutControlGroup2, 0);
                
            // These items sat in the removed rows; setting them to Never keeps them out of the
            // client layout whatever RemoveTableRowAt did with them.
            sOFPanelLayoutItem.Visibility = cDDPanelLayoutItem.Visibility =
            mRAPanelLayoutItem.Visibility = simpleSeparator1.Visibility = cDDLevelPanelLayoutItem.Visibility = LayoutVisibility.Never;

            // The new indices follow the worked rows above: CRA and SOW share row 0 in different
            // columns, PEP moves from 6 to 2 and the checklist from 8 to 4.
            cRAPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 0;
            sOWPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 0;
            pEPPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 2;
            vOIListPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 4;
        }

        /// <summary>
        /// Removes one table row from a group, first hiding every item whose RowIndex equals that
        /// row into the customization list. An index at or past RowCount does nothing, so repeated
        /// calls on a shrinking table stop safely once the rows run out.
        /// </summary>
        private void RemoveTableRowAt(LayoutControlGroup group, int index)
        {
            //Do nothing if index does not exist 
            if (index >= group.OptionsTableLayoutGroup.RowCount)
                return;
            // The list is built with ToList before any item is hidden, because hiding changes
            // group.Items and enumerating it while it changes would fail.
            List<BaseLayoutItem> itemsToRemove =
                group.Items.OfType<BaseLayoutItem>().Where(item => item.OptionsTableLayoutItem.RowIndex == index).ToList();
            // SimpleSeparator derives from BaseLayoutItem, so separators in the row are also
            // picked up by the list above.
            List<SimpleSeparator> separatorsToRemove =
                group.Items.OfType<SimpleSeparator>().Where(item => item.OptionsTableLayoutItem.RowIndex == index).ToList();

            itemsToRemove.ForEach(item => item.HideToCustomization());
            separatorsToRemove.ForEach(item => item.HideToCustomization());

            // Every row definition after index shifts down by one position, which is why callers
            // removing several leading rows pass the same index each time.
            group.OptionsTableLayoutGroup.RowDefinitions.RemoveAt(index);

            // Makes the layout control recalculate item positions for the shortened table.
            group.Update();
        }

        private void DoCaseLayout()
        {

        }

        /// <summary>
        /// Read by the CDD level and CDD outcome menus to decide whether verification entries
        /// appear; it has to be assigned before those panels are clicked.
        /// </summary>
        public DueDiligencePermissionData PermissionData { get; set; }

        /// <summary>
        /// Each assignment reloads the record from the session and rebinds, so assigning the same
        /// descriptor again discards unsaved edits in info.
        /// </summary>
        public IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set 
            {
                infoDes = value;
                LoadDataFromInfoDes();
                
            }
        }

        /// <summary>
        /// The setter swaps the record without rebinding the panels or refreshing the attachment
        /// icons; call ResetRiskAssessmentBindingSource afterwards if the panels should follow.
        /// </summary>
        public ICaseAMLInfo Info
        {
            get { return info; }
            set { info = value; }
        }

        public DevExpress.XtraEditors.LabelControl InfoLabel
        {
            get { return InfoLabel; }
        }

        /// <summary>
        /// Resolved from SessionResolver on every access rather than cached, so each use asks for
        /// the current session object.
        /// </summary>
        protected IDueDiligenceMgmtSession DueDiligenceMgmtSession
        {
            get { return SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession; }
        }

        /// <summary>
        /// Wires every panel to its handlers, so panel text changes reach the colouring logic and
        /// clicks reach the menus. sOFPanel shares OnSourceOfWealthChanging with sOWPanel because
        /// both only tell "Undefined" apart from any other text.
        /// </summary>
        public AMLCaseControl()
        {
            InitializeComponent();

            cDDLevelPanel.InfoChangingEvent += OnCDDLevelChanging;
            cDDLevelPanel.ClickEvent += OnCDDLevelPanelClick;
            cDDLevelPanel.ExtendedChangingEvent += OnVerifiedChanging;

            cDDPanel.InfoChangingEvent += OnCDDChanging;
            cDDPanel.ExtendedChangingEvent += OnVerifiedChanging;
            cDDPanel.ClickEvent += OnCDDPanelClick;
            // Greyscale is the starting state; the changing handlers reset it per value, and only
            // a High risk level or an Incomplete outcome turns it off.
            cDDPanel.InfoGreyScale = true;

            sOWPanel.InfoGreyScale = true;
            sOWPanel.InfoChangingEvent += OnSourceOfWealthChanging;
            sOWPanel.ClickEvent += OnSourceOfWealthClick;
            sOWPanel.ActionLabelClickEvent += OnSOWPanelActionLabelClick;


            pEPPanel.InfoGreyScale = true;
            pEPPanel.InfoChangingEvent += OnPepCheckChanging;
            pEPPanel.ClickEvent += OnPepCheckClick;
            pEPPanel.ActionLabelClickEvent += OnPEPPanelActionLabelClick;


            sOFPanel.InfoGreyScale = true;
            sOFPanel.InfoChangingEvent += OnSourceOfWealthChanging;
            sOFPanel.ClickEvent += OnSourceOfFundsClick;
            sOFPanel.ActionLabelClickEvent +=OnSOFPanelActionLabelClick;

            // The checklist raises row clicks with the grid view as sender, which
            // VoiChecklistPanel_MouseClick relies on.
            voiChecklistPanel.OnRowClick += this.VoiChecklistPanel_MouseClick;

            cRAPanel.ClickEvent += this.OnCRAPanelClick;
            cRAPanel.InfoChangingEvent+=OnRiskAssessmentPanelChanging;
            cRAPanel.ActionLabelClickEvent += OnCRAActionLabelClick;
            mRAPanel.ClickEvent +=this.OnMRAPanelClick;
            mRAPanel.InfoChangingEvent += OnRiskAssessmentPanelChanging;
            mRAPanel.ActionLabelClickEvent += OnMRAActionLabelClick;


            // Filling the parent lets the anchored layout control inside stretch with the host.
            this.Dock = DockStyle.Fill;

            // The session is queried during construction, so it must be resolvable before the
            // control is created.
            this.CustomNames = DueDiligenceMgmtSession.GetCustomAmlAssessmentLevels().Values.ToList();
            // Each CRA name is the first custom entry with the same level and the CRA type, or the
            // default word when none exists; with no custom Increased entry, craIncreasedLevelName
            // is "Increased".
            craStandardLevelName = this.CustomNames.FirstOrDefault(cn => cn.Level == AmlAssessmentLevels.Standard && cn.LevelType == AssessmentType.CRA)?.LevelName ?? "Standard";
            craIncreasedLevelName = this.CustomNames.FirstOrDefault(cn => cn.Level == AmlAssessmentLevels.Increased && cn.LevelType == AssessmentType.CRA)?.LevelName ?? "Increased";
            craHighLevelName = this.CustomNames.FirstOrDefault(cn => cn.Level == AmlAssessmentLevels.High && cn.LevelType == AssessmentType.CRA)?.LevelName ?? "High";
        }

        /// <summary>
        /// Builds the CDD level menu on any button except the right one. Users with the verify
        /// permission get a verify entry until the level is verified, plus a verification
        /// justification entry; everyone gets the level justification and the four levels.
        /// </summary>
        private void OnCDDLevelPanelClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            Control c = sender as Control;if (c == null) { return; }
            ArrayList menuItems = new ArrayList();

            // Verification is offered only while unverified, so a verified level shows only the
            // justification entries and the levels.
            if (this.PermissionData.VerifyCDDLevelAndCDDOutcome && !info.CDDLevelVerified)
            {
                menuItems.Add(new SetLevelMenuCommand(this, new VerifyCDDLevelAMLStatus()));
                menuItems.Add(new SeparatorMenuCommand());
            }
            if (this.PermissionData.VerifyCDDLevelAndCDDOutcome)
            {
                // The last argument tells the command whether a justification already exists,
                // using IsNullOrEmpty on the stored text.
                menuItems.Add(new EditJustificationMenuCommand(this, new VerifyCDDLevelAMLStatus(), String.IsNullOrEmpty(info.CDDLevelVerifiedJustification)));
            }

            menuItems.Add(new EditJustificationMenuCommand(this, new CDDLevelStatus(), String.IsNullOrEmpty(info.CDDLevelJustification)));
            menuItems.Add(new SeparatorMenuCommand());
            // Each level entry is disabled when it already is the current level, compared ignoring
            // case; with CDDLevel "standard" the Standard entry is greyed out and the other three
            // stay enabled.
            menuItems.Add(new SetLevelMenuCommand(this, new NonCapturedCDDLevel()) { Enabled = (string.Compare(info.CDDLevel, "Non-captured", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new SimplifiedCDDLevel()) { Enabled = (string.Compare(info.CDDLevel, "Simplified", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new StandardCDDLevel()) { Enabled = (string.Compare(info.CDDLevel, "Standard", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new EnhancedCDDLevel()) { Enabled = (string.Compare(info.CDDLevel, "Enhanced", StringComparison.OrdinalIgnoreCase) != 0) });

            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuItems);

            // The click point is converted to client coordinates of the clicked panel and then
            // shown relative to this control.
            pm.TrackPopup(this, c.PointToClient(e.Location));
        }

        /// <summary>
        /// Builds the CDD outcome menu on any button except the right one, with the same permission
        /// rules as the CDD level menu.
        /// </summary>
        private void OnCDDPanelClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            Control c = sender as Control;if (c == null) { return; }
            ArrayList menuItems = new ArrayList();
            if (this.PermissionData.VerifyCDDLevelAndCDDOutcome && !info.CompletedStatusVerified)
            {
                // Verifying the outcome is enabled only after the CDD level has been verified, so
                // verification happens in order: level first, then outcome.
                menuItems.Add(new SetLevelMenuCommand(this, new VerifyCompletionLevelAMLStatus()) { Enabled = info.CDDLevelVerified });
                menuItems.Add(new SeparatorMenuCommand());
            }
            if (this.PermissionData.VerifyCDDLevelAndCDDOutcome)
            {
                menuItems.Add(new EditJustificationMenuCommand(this, new VerifyCompletionLevelAMLStatus(), String.IsNullOrEmpty(info.CompletedStatusVerifiedJustification)));
            }
            menuItems.Add(new EditJustificationMenuCommand(this, new OutcomeAMLStatus(), String.IsNullOrEmpty(info.CompletedStatusJustification)));
            menuItems.Add(new SeparatorMenuCommand());
            // Complete needs an MRA level other than "No Default", compared exactly with case;
            // with MRALevel "No Default" only Incomplete and Delayed can be chosen.
            menuItems.Add(new SetLevelMenuCommand(this, new CompleteCompletionAMLStatus()) { Enabled = info.MRALevel != "No Default" && (string.Compare(info.CompletedStatus, "Complete", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new IncompleteCompletionAMLStatus()) { Enabled = (string.Compare(info.CompletedStatus, "Incomplete", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new DelayedCompletionAMLStatus()) { Enabled = (string.Compare(info.CompletedStatus, "Delayed", StringComparison.OrdinalIgnoreCase) != 0) });
            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuItems);

            pm.TrackPopup(this, c.PointToClient(e.Location));
        }

        /// <summary>
        /// Builds the matter risk menu; passing true to the risk status constructors marks them as
        /// MRA, which SetLevel and ShowJustificationTextForm use to pick the MRA fields and
        /// attachment.
        /// </summary>
        private void OnMRAPanelClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            Control c = sender as Control;if (c == null) { return; }
            ArrayList menuItems = new ArrayList();
            menuItems.Add(new EditJustificationMenuCommand(this, new RiskStatus(true), String.IsNullOrEmpty(info.MRALevelJustification)));
            menuItems.Add(new SeparatorMenuCommand());
            menuItems.Add(new SetLevelMenuCommand(this, new NonCapturedRiskStatus(true)) { Enabled = (string.Compare(info.MRALevel, "Non-captured", StringComparison.OrdinalIgnoreCase) != 0) });
            // MRA titles are fixed words, unlike the CRA titles, which come from the custom names.
            menuItems.Add(new SetLevelMenuCommand(this, new StandardRiskStatus(true) { Title = "Standard" })
            { Enabled = (string.Compare(info.MRALevel, "Standard", StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new HighRiskStatus(true) { Title = "High" })
            { Enabled = (string.Compare(info.MRALevel, "High", StringComparison.OrdinalIgnoreCase) != 0) });

            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuItems);

            pm.TrackPopup(this, c.PointToClient(e.Location));
        }

        /// <summary>
        /// Builds the client risk menu; passing false marks the statuses as CRA, so they read and
        /// write the CRA fields and the client's attachment.
        /// </summary>
        private void OnCRAPanelClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) { return; }
            Control c = sender as Control; if (c == null) { return; }
            ArrayList menuItems = new ArrayList();
            menuItems.Add(new EditJustificationMenuCommand(this, new RiskStatus(false), String.IsNullOrEmpty(info.CRALevelJustification)));
            menuItems.Add(new SeparatorMenuCommand());
            // Titles and the disabled check both use the resolved CRA names, so a custom name
            // shown in CRALevel disables the matching entry.
            menuItems.Add(new SetLevelMenuCommand(this, new StandardRiskStatus(false) { Title = craStandardLevelName })
            { Enabled = (string.Compare(info.CRALevel, craStandardLevelName, StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new IncreasedRiskStatus(false) { Title = craIncreasedLevelName })
            { Enabled = (string.Compare(info.CRALevel, craIncreasedLevelName, StringComparison.OrdinalIgnoreCase) != 0) });
            menuItems.Add(new SetLevelMenuCommand(this, new HighRiskStatus(false) { Title = craHighLevelName })
            { Enabled = (string.Compare(info.CRALevel, craHighLevelName, StringComparison.OrdinalIgnoreCase) != 0) });
            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuItems);

            pm.TrackPopup(this, c.PointToClient(e.Location));
        }

        /// <summary>
        /// Edits the source of funds record in a data-driven form. The first entry of the existing
        /// collection is edited if there is one, otherwise a fresh instance is made from the model
        /// cache; fkID stays -1 for a new one.
        /// </summary>
        private void OnSourceOfFundsClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            int fkID = -1;
            DataDrivenForm form = new DataDrivenForm();
            IDataDrivenInfo sofInfo = null;
            if (info.SourceOfFundsInfoDetails.Count != 0)
            {
                sofInfo = info.SourceOfFundsInfoDetails[0];
                fkID = info.SourceOfFundsInfoDetails.FKId;
            }
            else
            {
                sofInfo = DDMdlCache.Instance.MakeInstance("oe.sourceoffunds", false);
            }

            // A null instance means no form can be shown, so the click does nothing.
            if (sofInfo == null) { return; }

            // A record without a dependency chain is tied to the case ID as a single value.
            if (String.IsNullOrEmpty(sofInfo.DependencyChain))
                sofInfo.DependencyChain = string.Format("{0}", info.CaseId);

            // The form works on a deep copy, so pressing Cancel leaves the record in info exactly
            // as it was.
            form.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(sofInfo);
            form.TitleText = "Source of Funds";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.AcceptText = "OK";
            if (form.ShowDialog() == DialogResult.Cancel) { return; }
            // Dirty is decided by Object.Equals between the original and the edited copy; when the
            // type does not override Equals, the copy never equals the original and any OK marks
            // the control dirty.
            IsDirty = IsDirty || !Object.Equals(sofInfo, form.DataDrivenInfo);

            // The collection is replaced by a new one holding only the edited entry, keeping the
            // original foreign key id, or -1 for a new record.
            info.SourceOfFundsInfoDetails = new OneToManyCollection(fkID) { form.DataDrivenInfo };
            UpdateAttachmentIcons();
            riskAssessmentBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Same editing flow as source of funds, but the record is tied to the client entity rather
        /// than the case. A "Document Scan" display value of "-1" marks the attachment as removed.
        /// </summary>
        private void OnSourceOfWealthClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            int fkID = -1;
            DataDrivenForm form = new DataDrivenForm();
            IDataDrivenInfo sowInfo = null;
            bool attachmentRemoved = false;
            if (info.SourceOfWealthInfoDetails.Count != 0)
            {
                sowInfo = info.SourceOfWealthInfoDetails[0];
                fkID = info.SourceOfWealthInfoDetails.FKId;
                if (sowInfo.DisplayProperties.ContainsKey("Document Scan"))
                { 
                    if (sowInfo.DisplayProperties.FirstOrDefault(p => p.Key == "Document Scan").Value == "-1")
                    { 
                        // Its been removed
                        attachmentRemoved = true;
                    }
                }
            }
            else
            {
                sowInfo = DDMdlCache.Instance.MakeInstance("oe.sourceofwealth", false);
            }

            // A null instance ends the click; otherwise an empty chain or a removed attachment
            // resets the chain to the client entity ID alone.
            if (sowInfo == null) { return; }

            //Dependecy chains used by attachments must be a single value, not a chain
            if(string.IsNullOrEmpty(sowInfo.DependencyChain)  |  attachmentRemoved)
                sowInfo.DependencyChain = string.Format("{0}", info.ClientEntity.ID);

            // Editing a deep copy keeps info unchanged when the dialog is cancelled.
            form.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(sowInfo);
            form.TitleText = "Source of Wealth";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.AcceptText = "OK";
            if (form.ShowDialog() == DialogResult.Cancel) { return; }
            // The same Equals-based dirty check as source of funds.
            IsDirty = IsDirty || !Object.Equals(sowInfo, form.DataDrivenInfo);

            info.SourceOfWealthInfoDetails = new OneToManyCollection(fkID) { form.DataDrivenInfo };
           
            // Bindings are reset before the icons here, the reverse of the source of funds
            // handler; both steps read the same new collection.
            riskAssessmentBindingSource.ResetBindings(false);
            UpdateAttachmentIcons();
        }

        /// <summary>
        /// Edits the PEP record the same way as source of wealth, then also pushes the edited
        /// record into the checklist so its PEP state follows the new details.
        /// </summary>
        private void OnPepCheckClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right){return;}
            int fkID = -1;
            DataDrivenForm form = new DataDrivenForm();
            IDataDrivenInfo pepInfo = null;
            bool attachmentRemoved = false;
            if (info.PEPDetails.Count != 0)
            {
                pepInfo = info.PEPDetails[0];
                fkID = info.PEPDetails.FKId;
                if (pepInfo.DisplayProperties.ContainsKey("Document Scan"))
                {
                    if (pepInfo.DisplayProperties.FirstOrDefault(p => p.Key == "Document Scan").Value == "-1")
                    {
                        // Its been removed
                        attachmentRemoved = true;
                    }
                }
            }
            else
            {
                pepInfo = DDMdlCache.Instance.MakeInstance("oe.pepdetails", false);
            }

            // Null instance ends the click; the chain reset below works the same as for source of
            // wealth, using the client entity ID.
            if (pepInfo == null) { return; }

            //Dependecy chains used by attachments must be a single value, not a chain
            if (string.IsNullOrEmpty(pepInfo.DependencyChain) || attachmentRemoved)
                pepInfo.DependencyChain = string.Format("{0}", info.ClientEntity.ID);

            form.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(pepInfo);
            form.TitleText = "PEP Details";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.AcceptText = "OK";
            if (form.ShowDialog() == DialogResult.Cancel) { return; }
            IsDirty = IsDirty || !Object.Equals(pepInfo, form.DataDrivenInfo);

            info.PEPDetails = new OneToManyCollection(fkID) { form.DataDrivenInfo };
            // The chain from the original, which may just have been reset to the client ID, is
            // written onto the stored copy so it does not keep whatever chain the form left on it.
            info.PEPDetails[0].DependencyChain = pepInfo.DependencyChain;

            UpdateAttachmentIcons();
            riskAssessmentBindingSource.ResetBindings(false);
            // The checklist receives the edited record and is then redrawn through RefreshVoiList.
            voiChecklistPanel.UpdateClientPepCheck(form.DataDrivenInfo);
            RefreshVoiList();
        }

        /// <summary>
        /// Runs when the CDD level text changes and, in case mode only, sets the icon and decides
        /// which assessment items show. Non-captured hides all of them, Simplified hides PEP, SOW
        /// and SOF, and Standard, Enhanced or any other text shows all.
        /// </summary>
        private void OnCDDLevelChanging(object sender, EventArgs e)
        {
            if (!parentIsCase) { return; }
            DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel cddPanel = ucText.Parent as DashboardPanel;
            if (cddPanel == null) { return; }

            switch (cddPanel.InfoText)
            {
                // Every branch sets greyscale on, so only the circle or warning icon tells the
                // levels apart.
                case "Non-captured":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetBlackCircle();
                    HideAll();
                    break;
                case "Simplified":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetGreenCircle();
                    HideSimplified();
                    break;
                case "Standard":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetYellowCircle();
                    ShowAll();
                    break;
                case "Enhanced":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetRedCircle();
                    ShowAll();
                    break;
                // Default is placed before "Undefined" so unknown text and "Undefined" share the
                // warning branch.
                default :
                case "Undefined":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetWarning();
                    ShowAll();
                    break;
            }
        }

        /// <summary>
        /// Colours the CRA and MRA panels from their text. Checks run in order: Non-captured is
        /// black, Standard or the CRA standard name is blue, Increased or its custom name is
        /// yellow, High or its custom name is red without greyscale, "No Default" is black, and
        /// anything else is yellow.
        /// </summary>
        private void OnRiskAssessmentPanelChanging(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel dPanel = ucText.Parent as DashboardPanel;
            if (dPanel == null) { return; }

            // Empty text hides the panel; nothing in this handler shows it again, and the empty
            // text still falls through to the yellow branch.
            if (dPanel.InfoText == String.Empty) { dPanel.Visible = false; }

            if (string.Compare(dPanel.InfoText, "Non-captured", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dPanel.InfoGreyScale = true;
                dPanel.SetBlackCircle();
            }
            else if (string.Compare(dPanel.InfoText, "Standard", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(dPanel.InfoText, craStandardLevelName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                dPanel.InfoGreyScale = true;
                dPanel.SetBlueCircle();

            }
            else if (string.Compare(dPanel.InfoText, "Increased", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(dPanel.InfoText, craIncreasedLevelName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                dPanel.InfoGreyScale = true;
                dPanel.SetYellowCircle();

            }else if (string.Compare(dPanel.InfoText, "High", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(dPanel.InfoText, craHighLevelName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                dPanel.InfoGreyScale = false;
                dPanel.SetRedCircle();
            }else if (string.Compare(dPanel.InfoText, "No Default", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dPanel.InfoGreyScale = true;
                dPanel.SetBlackCircle();
            }else
            {
                dPanel.InfoGreyScale = true;
                dPanel.SetYellowCircle();
            }
        }


        /// <summary>
        /// Colours the PEP panel: exactly "Not Politically Exposed" gives green, "Undefined" gives
        /// a warning, and any other text, including the empty text that hides the panel, gives
        /// yellow.
        /// </summary>
        private void OnPepCheckChanging(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel dPanel = ucText.Parent as DashboardPanel;
            if (dPanel == null) { return; }

            if (dPanel.InfoText == String.Empty) { dPanel.Visible = false; }

            switch (dPanel.InfoText)
            {
                case "Not Politically Exposed":
                    dPanel.SetGreenCircle();
                    break;
                case "Undefined":
                    dPanel.SetWarning();
                    break;
                default :
                    dPanel.SetYellowCircle();
                    break;
            }
        }
        /// <summary>
        /// Shared by the source of wealth and source of funds panels: only the exact text
        /// "Undefined" shows a warning, and every other value, empty included, shows the OK icon.
        /// </summary>
        private void OnSourceOfWealthChanging(object sender, EventArgs e)
        {
                DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel dPanel = ucText.Parent as DashboardPanel;
            if (dPanel == null) { return; }

            if (dPanel.InfoText == String.Empty) { dPanel.Visible = false; }
            
            if(dPanel.InfoText ==  "Undefined"){
                dPanel.SetWarning();
            }else{
                dPanel.SetOk();
            }
        }

        /// <summary>
        /// Styles the verification line of the CDD level and CDD outcome panels. "Unverified" gets
        /// the panel's forbid colour, a bold font and the hatch, and any other text gets the grey
        /// colour, a regular font and no hatch.
        /// </summary>
        private void OnVerifiedChanging(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel cddPanel = ucText.Parent as DashboardPanel;
            if (cddPanel == null) { return; }

            if (cddPanel.ExtendedText == "Unverified")
            {
                // The sender is the changed label itself, so colour and font are set on the label
                // while the hatch is set on the panel holding it.
                ucText.ForeColor = cddPanel.ForbidColor;
                ucText.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Bold);
                cddPanel.ShowHatch = true;
            }
            else
            {
                ucText.ForeColor = cddPanel.MetalGreyColor;
                ucText.Font = new System.Drawing.Font("Tahoma", 8);
                cddPanel.ShowHatch = false;
            }
        }

        /// <summary>
        /// Colours the CDD outcome panel: Incomplete is the only value shown without greyscale and
        /// with the forbidden icon; Delayed and Non-captured are black, Complete is OK, and any
        /// other text is a warning.
        /// </summary>
        private void OnCDDChanging(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.LabelControl ucText = sender as DevExpress.XtraEditors.LabelControl;
            if (ucText == null) { return; }

            DashboardPanel cddPanel = ucText.Parent as DashboardPanel;
            if (cddPanel == null) { return; }

            switch (cddPanel.InfoText)
            {
                case "Incomplete":
                    cddPanel.InfoGreyScale = false;
                    cddPanel.SetForbidden();
                    break;
                case "Delayed":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetBlackCircle();
                    break;
                case "Complete":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetOk();
                    break;
                case "Non-captured":
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetBlackCircle();
                    break;
                default:
                    cddPanel.InfoGreyScale = true;
                    cddPanel.SetWarning();
                    break;
            }
        }

        /// <summary>
        /// Opens the checklist row menu on right click only, the reverse of the panels, which
        /// ignore right clicks. Clicks on column headers or on rows that are not IEntityVoiInfo,
        /// such as empty space, do nothing.
        /// </summary>
        private void VoiChecklistPanel_MouseClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView == null) { return; }
            if (e.Button != MouseButtons.Right) { return; }

            // The hit test maps the mouse location to a grid row handle, which GetRow turns into
            // the row's data object.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);

            if (hitInfo.InColumn) { return; }
            Object selectedObject = gridView.GetRow(hitInfo.RowHandle);
            if (!(selectedObject is IEntityVoiInfo)) { return; }

            IEntityVoiInfo vinfo = selectedObject as IEntityVoiInfo;

            ArrayList menuItems = new ArrayList();

            // All five commands are always enabled and each receives this control and the clicked
            // row.
            menuItems.Add(new SetExcludeIncludeCommand(this, vinfo) { Enabled = true });
            menuItems.Add(new OpenPEPCommand(this, vinfo) { Enabled = true });
            menuItems.Add(new OpenVOICommand(this, vinfo) { Enabled = true });
            menuItems.Add(new OpenEntityCommand(this, vinfo) { Enabled = true });
            menuItems.Add(new ListVOIDocumentsCommand(this, vinfo) { Enabled = true });

            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuItems);

            // The location is converted relative to the grid control, because the click
            // coordinates come from the grid rather than from this control.
            pm.TrackPopup(this, gridView.GridControl.PointToClient(e.Location));
        }

        /// <summary>
        /// Each action label opens the document attached to its assessment; OpenAttachmentDocument
        /// ignores an id of -1, so a panel without an attachment does nothing.
        /// </summary>
        private void OnPEPPanelActionLabelClick(object sender, MouseEventArgs e)
        {
            OpenAttachmentDocument(info.PEPDocId);
        }

        private void OnSOWPanelActionLabelClick(object sender, MouseEventArgs e)
        {
            OpenAttachmentDocument(info.SOWDocId);
        }

        private void OnSOFPanelActionLabelClick(object sender, MouseEventArgs e)
        {
            OpenAttachmentDocument(info.SOFDocId);
        }

        private void OnMRAActionLabelClick(object sender, MouseEventArgs e)
        {
            OpenAttachmentDocument(info.MRADocId);
        }

        private void OnCRAActionLabelClick(object sender, MouseEventArgs e)
        {
            OpenAttachmentDocument(info.CRADocId);
        }

        /// <summary>
        /// Write-only switch for entity notifications. False while registered unregisters and
        /// resets the cookie; true while unregistered registers; true while registered and false
        /// while unregistered change nothing.
        /// </summary>
        public bool RegisterForEvents
        {
            set
            {
                if (cookie != InfoBase.INVALID_ID && !value)
                {
                    BusinessAdapter.Instance.Notification.Unregister(cookie);
                    cookie = InfoBase.INVALID_ID;
                }
                else
                    if (cookie == InfoBase.INVALID_ID)
                    {
                        if (value)
                        {
                            cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.ENTITY.ToString(), NotificationType.CmsSystem);
                        }
                    }
            }
        }

        /// <summary>
        /// Callback for registered notifications; it makes no change to this control or its data.
        /// </summary>
        public void OnEvent(ObjectEventArgs newEvent)
        {
        }

        /// <summary>
        /// Loads the record for the descriptor type. ParentIsCase is set before the data is bound
        /// so the layout is in place first; for a case the checklist is parented to the case's
        /// client, for a client to the client itself.
        /// </summary>
        private void LoadDataFromInfoDes()
        {
            if (InfoDes is ICaseInfoDescriptor)
            {
                ICaseInfoDescriptor ciDes = InfoDes as ICaseInfoDescriptor;

                ParentIsCase = true;
                info = DueDiligenceMgmtSession.GetCaseAMLInfo(ciDes.ID);
                this.riskAssessmentBindingSource.DataSource = info;
                // The cookie field takes the descriptor id here, which is the value
                // RegisterForEvents later compares against INVALID_ID.
                cookie = InfoDes.ID;

                voiChecklistPanel.ParentEntityID = ciDes.ClientId;
                // The checklist gets the excluded entity list from the loaded record so those
                // entities start out excluded.
                voiChecklistPanel.ExcludedIds = info.EntitiesExcludedFromVOI;
                
            }
            else
                if (InfoDes is IClientInfoDescriptor)
                {
                    IClientInfoDescriptor ciDes = InfoDes as IClientInfoDescriptor;

                    ParentIsCase = false;
                    info = DueDiligenceMgmtSession.GetClientAMLInfo(ciDes.ID);
                    this.riskAssessmentBindingSource.DataSource = info;
                    cookie = InfoDes.ID;

                        voiChecklistPanel.ParentEntityID = ciDes.ID;
                        voiChecklistPanel.ExcludedIds = info.EntitiesExcludedFromVOI;
                }

            // Any descriptor that is neither a case nor a client leaves info and the binding as
            // they were before the icons are refreshed.
            UpdateAttachmentIcons();
        }

        /// <summary>
        /// Shows a document icon on each panel whose attachment id is not -1, with a grey version
        /// on hover, and clears the label and idle images when it is -1. SOF is only handled in
        /// case mode, where its panel is visible.
        /// </summary>
        private void UpdateAttachmentIcons()
        {
            if (info.MRADocId == -1) { mRAPanel.ActionLabelImage = mRAPanel.ActionImageIdle = null; } else { mRAPanel.ActionImageIdle = mRAPanel.ActionLabelImage = Ui.Properties.Resources.document_24x24; mRAPanel.ActionImageHover = Ui.Properties.Resources.grey_document_24x24; }
            if (info.CRADocId == -1) { cRAPanel.ActionLabelImage = cRAPanel.ActionImageIdle = null; } else { cRAPanel.ActionImageIdle = cRAPanel.ActionLabelImage = Ui.Properties.Resources.document_24x24; cRAPanel.ActionImageHover = Ui.Properties.Resources.grey_document_24x24; }
            if (info.PEPDocId == -1) { pEPPanel.ActionLabelImage = pEPPanel.ActionImageIdle = null; } else { pEPPanel.ActionImageIdle = pEPPanel.ActionLabelImage = Ui.Properties.Resources.document_24x24; pEPPanel.ActionImageHover = Ui.Properties.Resources.grey_document_24x24; }
            if (parentIsCase){
                if (info.SOFDocId == -1) { sOFPanel.ActionLabelImage = sOFPanel.ActionImageIdle = null; } else { sOFPanel.ActionImageIdle = sOFPanel.ActionLabelImage = Ui.Properties.Resources.document_24x24; sOFPanel.ActionImageHover = Ui.Properties.Resources.grey_document_24x24; }
            }
            if (info.SOWDocId == -1) { sOWPanel.ActionLabelImage = sOWPanel.ActionImageIdle = null; } else { sOWPanel.ActionImageIdle = sOWPanel.ActionLabelImage = Ui.Properties.Resources.document_24x24; sOWPanel.ActionImageHover = Ui.Properties.Resources.grey_document_24x24; }
        }

        /// <summary>
        /// Opens one attached document without blocking the UI thread on the document work: the
        /// document is fetched, then opened on a worker thread while the progress window is shown
        /// modally. A null document is turned into an exception so it takes the same logging and
        /// message path as other failures.
        /// </summary>
        private void OpenAttachmentDocument(int docId)
        {
            // -1 is the "no attachment" value used throughout this control.
            if (docId == -1) { return; }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var pApp = new CMS.Ui.Util.ProgressWindow();
                pApp.Text = "Opening";

                IDocumentInfo docInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
                if (docInfo == null) { throw new Exception("Could not open document"); }

                // The worker receives the progress window and a one-item document list packed into
                // a single object array, as ParameterizedThreadStart allows only one argument.
                object[] param = new object[] { pApp, new List<IDocumentInfo>() { docInfo } };

                Thread t = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));
                // The worker runs in a single-threaded apartment, which COM and Windows shell
                // components used when opening documents require.
                t.SetApartmentState(ApartmentState.STA);
                t.Start(param);
                // ShowDialog blocks this handler until the progress window is closed.
                pApp.ShowDialog();


            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // The wait cursor is reset here on the failure path before the error box is shown.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to open the document(s).", CMS.Business.Domain.DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// In case mode hides all five assessment items; in client mode the case-only items are
        /// already hidden, so it does the same as HideSimplified.
        /// </summary>
        private void HideAll()
        {
           if (parentIsCase)
            {
                pEPPanelLayoutItem.Visibility = 
                sOWPanelLayoutItem.Visibility =
                sOFPanelLayoutItem.Visibility =
                mRAPanelLayoutItem.Visibility = 
                cRAPanelLayoutItem.Visibility = LayoutVisibility.Never;
            }
            else
            {
                HideSimplified();
            }
        }
        /// <summary>
        /// Case mode hides PEP, SOW and SOF but forces CRA and MRA visible, since HideAll may have
        /// hidden them; client mode hides only PEP and SOW because SOF is never shown there.
        /// </summary>
        private void HideSimplified()
        {
            if (parentIsCase)
            {
                pEPPanelLayoutItem.Visibility = 
                sOWPanelLayoutItem.Visibility = 
                sOFPanelLayoutItem.Visibility = LayoutVisibility.Never;
                cRAPanelLayoutItem.Visibility = LayoutVisibility.Always;
                mRAPanelLayoutItem.Visibility = LayoutVisibility.Always;
            }
            else
            {
                pEPPanelLayoutItem.Visibility =
                sOWPanelLayoutItem.Visibility = LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Case mode first puts CRA and MRA back in column 0 with a span of 1, then shows every
        /// assessment item; client mode shows only PEP and SOW, leaving the case-only items hidden.
        /// </summary>
        private void ShowAll()
        {
            if (parentIsCase)
            {
                cRAPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = mRAPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = 0;
                cRAPanelLayoutItem.OptionsTableLayoutItem.ColumnSpan = mRAPanelLayoutItem.OptionsTableLayoutItem.ColumnSpan = 1;
            
                pEPPanelLayoutItem.Visibility = sOWPanelLayoutItem.Visibility = sOFPanelLayoutItem.Visibility = mRAPanelLayoutItem.Visibility = cRAPanelLayoutItem.Visibility = LayoutVisibility.Always;
            }
            else
            {
                pEPPanelLayoutItem.Visibility = sOWPanelLayoutItem.Visibility = LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Applies a new status chosen from a panel menu. A memo form collects the justification,
        /// and risk statuses also get a document link tied to the case for MRA or to the client for
        /// CRA. On OK, existing verification that the change invalidates is wiped, the status is
        /// written with the memo and user, the attachment id is stored, and the panels rebind.
        /// </summary>
        internal void SetLevel(AAMLStatusType level)
        {
            SimpleMemoForm form = new SimpleMemoForm();
            form.MemoText = string.Empty;
            form.EnteredByText = Authentication.Instance.LoggedOnUser.FriendlyName;
            form.EnteredOnText = DateTime.Now.ToShortDateString();
            // Non-string statuses are the verification entries, which get the fixed verification
            // title; risk statuses replace this title just below.
            form.Text = level.IsStringType ? "Set as " + level.ToString() + " - Add Justification" : "Mark Outcome as Verified - Add Justification" ;
            form.StartPosition = FormStartPosition.CenterParent;
            
            if (level is RiskStatus)
            {
                if ((level as RiskStatus).IsMRA)
                {
                    form.Text = "Set MRA as " + level.ToString() + " - Add Justification";
                    form.ParentID = info.CaseId;
                    form.AttachmentID = info.MRADocId;
                }
                else
                {
                    form.Text = "Set CRA as " + level.ToString() + " - Add Justification";
                    form.ParentID = info.ClientEntity.ID;
                    form.AttachmentID = info.CRADocId;
                }
            }
            else
            {
                form.HideDocLink();
            }
            
            if(form.ShowDialog() == DialogResult.OK)
            {
                // Only case mode asks for confirmation; in client mode the wipes below still run
                // without a prompt.
                if (parentIsCase)
                {
                    
                    // For example, setting a new CDD level while CDDLevelVerified is true and
                    // answering No leaves info unchanged.
                    if((level.InvalidatesAssessmentLevelVerification && info.CDDLevelVerified) || (level.InvalidatesStatusVerification && info.CompletedStatusVerified))
                    {
                        if (MessageBox.Show("This will reset the verification status." + Environment.NewLine + "Do you want to continue?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                }
                if (level.InvalidatesAssessmentLevelVerification && info.CDDLevelVerified)
                {
                    info.WipeCDDLevelVerification();
                }
                // An outcome verification is kept when the current outcome is "Incomplete", even
                // if the new status invalidates status verification.
                if (level.InvalidatesStatusVerification && info.CompletedStatusVerified && info.CompletedStatus != "Incomplete")
                {
                    info.WipeStatusVerification();
                }
                // UpdateMethod performs the actual change on info, after any wipes so the new
                // status is not cleared by them.
                level.UpdateMethod(info, form.MemoText, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
                if (level is RiskStatus)
                {
                    if ((level as RiskStatus).IsMRA)
                    {
                        info.MRADocId = form.AttachmentID;
                    }
                    else
                    {
                        info.CRADocId = form.AttachmentID;
                    }
                }
                // Rebinding fires the panels' changing handlers, which recolour them from the new
                // text; the attachment icons are not refreshed here.
                riskAssessmentBindingSource.ResetBindings(false);
                IsDirty = true;
            }
        }

        /// <summary>
        /// IsDirty is cleared only after info.Save returns, so a failing save leaves it set.
        /// </summary>
        public void Save()
        {
            info.Save();
            IsDirty = false;
        }

        /// <summary>
        /// Shows and edits the stored justification for one status class, prefilled with its text,
        /// author and date. Only risk levels get the document link. On OK the status's UpdateMethod
        /// is called with the edited memo, but unlike SetLevel no verification is wiped, and the
        /// icons are refreshed after rebinding.
        /// </summary>
        internal void ShowJustificationTextForm(AAMLStatusType level)
        {
            SimpleMemoForm form = new SimpleMemoForm();
            switch (level.StatusClass)
            {
                case StatusClass.RiskLevel:
                    // The cast is valid because only RiskStatus instances report the RiskLevel
                    // class in the menus above.
                    if ((level as RiskStatus).IsMRA)
                    {
                        form.Text = "MRA Level Justification";
                        form.MemoText = info.MRALevelJustification;
                        form.EnteredByText = info.MRALevelJustifiedBy.FriendlyName;
                        form.EnteredOnText = info.MRALevelJustifiedOn.ToString("dd MMMM yyyy");
                    }
                    else
                    {
                        form.Text = "CRA Level Justification";
                        form.MemoText = info.CRALevelJustification;
                        form.EnteredByText = info.CRALevelJustifiedBy.FriendlyName;
                        form.EnteredOnText = info.CRALevelJustifiedOn.ToString("dd MMMM yyyy");
                    }
                    break;
                case StatusClass.CDDLevelVerification:
                    form.Text = "CDD Level Verification Justification";
                    form.MemoText = info.CDDLevelVerifiedJustification;
                    form.EnteredByText = info.CDDLevelVerifiedBy.FriendlyName;
                    form.EnteredOnText = info.CDDLevelVerifiedOn.ToString("dd MMMM yyyy");
                    break;
                case StatusClass.Completion:
                    form.Text = "Completed Status Justification";
                    form.MemoText = info.CompletedStatusJustification;
                    form.EnteredByText = info.CompletedStatusJustifiedBy.FriendlyName;
                    form.EnteredOnText = info.CompletedStatusJustifiedOn.ToString("dd MMMM yyyy");
                    break;
                case StatusClass.CompletionVerification:
                    form.Text = "Completed Verification Justification";
                    form.MemoText = info.CompletedStatusVerifiedJustification;
                    form.EnteredByText = info.CompletedStatusVerifiedBy.FriendlyName;
                    form.EnteredOnText = info.CompletedStatusVerifiedOn.ToString("dd MMMM yyyy");
                    break;
                case StatusClass.CDDLevel:
                    form.Text = "CDD Level Justification";
                    form.MemoText = info.CDDLevelJustification;
                    form.EnteredByText = info.CDDLevelBy.FriendlyName;
                    form.EnteredOnText = info.CDDLevelOn.ToString("dd MMMM yyyy");
                    break;
            }

            // With no stored author, the current user is shown instead.
            if (String.IsNullOrWhiteSpace(form.EnteredByText))
            {
                form.EnteredByText = Authentication.Instance.LoggedOnUser.FriendlyName;
            }
            // An empty date, or the fixed placeholder date compared here, is shown as today's date
            // instead, using the short date format rather than the long one used above.
            if (String.IsNullOrWhiteSpace(form.EnteredOnText) || form.EnteredOnText == new DateTime(1900,1,1).ToString("dd MMMM yyyy"))
            {
                form.EnteredOnText = DateTime.Now.ToShortDateString();
            }

            if (level.StatusClass != StatusClass.RiskLevel)
            {
                form.HideDocLink();
            }
            else if((level as RiskStatus).IsMRA)
            {
                form.ParentID = info.CaseId;
                form.AttachmentID = info.MRADocId;
            }
            else
            {
                form.ParentID = info.ClientEntity.ID;
                form.AttachmentID = info.CRADocId;
            }
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The memo is written back through the same UpdateMethod used by SetLevel.
                level.UpdateMethod(info, form.MemoText, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
                if (level is RiskStatus)
                {
                    if ((level as RiskStatus).IsMRA)
                    {
                        info.MRADocId = form.AttachmentID;
                    }
                    else
                    {
                        info.CRADocId = form.AttachmentID;
                    }
                }
                riskAssessmentBindingSource.ResetBindings(false);
                UpdateAttachmentIcons();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Lets the host refresh the panels after changing info from outside, which also re-runs
        /// the changing handlers.
        /// </summary>
        public void ResetRiskAssessmentBindingSource()
        {
            this.riskAssessmentBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Redraws the VOI checklist; also called after PEP details change.
        /// </summary>
        public void RefreshVoiList()
        {
            voiChecklistPanel.RefreshGrid();
        }

    }
}
