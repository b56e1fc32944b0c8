/*
 * Provides the context-menu commands for an AML case control and the status types that those menus
 * set. Most commands keep the AMLCaseControl and, for row menus, one IEntityVoiInfo. On click they
 * either hand off to the control (ShowJustificationTextForm, SetLevel) or edit the row's data in a
 * dialog, write it back when accepted, mark the control dirty and refresh its VOI list. The
 * abstract AAMLStatusType family supplies menu text, images and verification flags. Each status
 * writes itself into an ICaseAMLInfo through UpdateMethod, and the subclass chooses which setter
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.DueDiligence.Ui.Properties;
using CMS.Ui.Archive;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Dialog.Progress;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;

namespace CMS.DueDiligence.Ui.Forms
{
	/// <summary>
	/// Menu item that opens the justification text form for one status type.
	/// </summary>
	public class EditJustificationMenuCommand : CMSMenuCommand
	{
        private bool editable;
        private AMLCaseControl control;
        private AAMLStatusType type;

        public EditJustificationMenuCommand(AMLCaseControl control, AAMLStatusType type, bool editable)
		{
		    // The editable flag picks the verb for the type's format. For example, a
		    // CDDLevelStatus with editable true shows "Add CDD Level Justification", and with
		    // false it shows "Review CDD Level Justification".
		    this.Text = string.Format(type.JustificationMenuText, editable ? "Add" : "Review");
            this.editable = editable;
            this.control = control;
            this.type = type;

            image = Properties.Resources.warning_24x24;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.control.ShowJustificationTextForm(this.type);
        }
    }

    /// <summary>
    /// Menu item that applies one status type to the case through the control.
    /// </summary>
    public class SetLevelMenuCommand : CMSMenuCommand
    {
        public AAMLStatusType Level;
        private AMLCaseControl control;
        
        public SetLevelMenuCommand(AMLCaseControl control, AAMLStatusType level)
            : base(string.Format(level.MenuOptionStringFormat, level.ToString()))
        {
            this.control = control;
            Level = level;

            image = level.Image;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The control decides how the chosen level is applied; this command only passes the
            // level object through.
            control.SetLevel(Level);
        }
    }

    /// <summary>
    /// Menu item that opens the default assessment levels options form.
    /// </summary>
    public class SetDefaultsMenuCommand : CMSMenuCommand
    {
        private AMLCaseControl control;

        public SetDefaultsMenuCommand(AMLCaseControl control) : base("Default Assessment Levels")
        {
            this.control = control;

            image = Properties.Resources.default_24x24;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            CDDOptionsForm cddOptionsForm = new CDDOptionsForm();
            // Show is modeless, so the click handler returns while the options form stays open.
            cddOptionsForm.Show();
        }
    }

    /// <summary>
    /// Menu item that toggles whether a row's entity is left out of the VOI list.
    /// </summary>
    public class SetExcludeIncludeCommand : CMSMenuCommand
    {
        private AMLCaseControl control;

        private IEntityVoiInfo rowInfo;

        public SetExcludeIncludeCommand(AMLCaseControl control, IEntityVoiInfo rowInfo)
        {
            this.control = control;
            this.rowInfo = rowInfo;
            // The label is fixed when the menu is built and names the action opposite to the row's
            // current state.
            this.Text = this.rowInfo.Excluded ? "Include" : "Exclude";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The flag is flipped first, and the branch below then acts on the new value.
            rowInfo.Excluded = !rowInfo.Excluded;

            if (rowInfo.Excluded)
            {
                // The list is read, changed and assigned back through the property, so the change
                // also passes through the Info setter. Add does not check for duplicates, so an ID
                // already in the list would be added a second time.
                List<int> temp = control.Info.EntitiesExcludedFromVOI;
                temp.Add(rowInfo.EntityID);
                control.Info.EntitiesExcludedFromVOI = temp;
            }
            else
            {
                List<int> temp = control.Info.EntitiesExcludedFromVOI;
                // List.Remove takes out only the first matching ID and does nothing when the ID is
                // absent.
                temp.Remove(rowInfo.EntityID);
                control.Info.EntitiesExcludedFromVOI = temp;
            }

            // The change is held on the control as unsaved, and the list is redrawn so the row
            // shows its new state.
            control.IsDirty = true;
            control.RefreshVoiList();
        }
    }

    /// <summary>
    /// Menu item that edits a row's PEP details in a modal data-driven form.
    /// </summary>
    public class OpenPEPCommand : CMSMenuCommand
	{
		private AMLCaseControl control;
		private IEntityVoiInfo rowInfo;

		public OpenPEPCommand(AMLCaseControl control, IEntityVoiInfo rowInfo)
			: base("Open PEP Check")
		{
			this.control = control;
			this.rowInfo = rowInfo;
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			DataDrivenForm dataDrivenForm = new DataDrivenForm();
			IDataDrivenInfo originalInfo = rowInfo.PepInfo;
            if (originalInfo == null)
            {
                // A row with no PEP data gets a fresh instance of the "oe.pepdetails" model, so
                // the form always has something to edit.
                originalInfo = DDMdlCache.Instance.MakeInstance("oe.pepdetails", false);
            }

            // The form works on a deep copy, so a cancelled dialog leaves the row's original data
            // as it was.
            dataDrivenForm.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(originalInfo);
			dataDrivenForm.TitleText = "PEP Details";
			// The dependency chain is the entity ID as text. An entity ID of 42 gives "42".
			dataDrivenForm.DataDrivenInfo.DependencyChain = String.Format("{0}", rowInfo.EntityID);
			dataDrivenForm.StartPosition = FormStartPosition.CenterScreen;
			dataDrivenForm.AcceptText = "OK";
			// Only Cancel discards the edit, and any other dialog result is kept. OpenVOICommand,
			// by contrast, keeps an edit only on OK.
			if (dataDrivenForm.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			rowInfo.PepInfo = dataDrivenForm.DataDrivenInfo;
			// The OR keeps an earlier dirty state, so an unchanged edit never clears changes that
			// are already pending.
			control.IsDirty = control.IsDirty || !object.Equals(originalInfo, dataDrivenForm.DataDrivenInfo);
			control.RefreshVoiList();
			// The role check is an exact, case-sensitive match on "Client".
			if (rowInfo.RoleName == "Client")
			{
                // For the client row, the edited details also replace the case-level PEP details
                // as a one-item collection keyed by the original info's ID. The risk assessment
                // binding is then reset so bound controls read the new value.
                control.Info.PEPDetails = new OneToManyCollection(originalInfo.ID) { dataDrivenForm.DataDrivenInfo };
                control.ResetRiskAssessmentBindingSource();
			}
		}
	}

	/// <summary>
	/// Menu item that edits a row's identity (VOI) data in a modal data-driven form.
	/// </summary>
	public class OpenVOICommand : CMSMenuCommand
	{
		private AMLCaseControl control;
		private IEntityVoiInfo rowInfo;

		public OpenVOICommand(AMLCaseControl control, IEntityVoiInfo rowInfo)
			: base("Open VOI")
		{
			this.control = control;
			this.rowInfo = rowInfo;
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			DataDrivenForm dataDrivenForm = new DataDrivenForm();
			IDataDrivenInfo originalInfo = rowInfo.VoiInfo;
            if (originalInfo == null)
            {
                // A row with no VOI data gets a fresh "oe.identity" instance to edit.
                originalInfo = DDMdlCache.Instance.MakeInstance("oe.identity", false);
            }

            dataDrivenForm.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(originalInfo);
            dataDrivenForm.TitleText = "VOI Info";
			dataDrivenForm.DataDrivenInfo.DependencyChain = String.Format("{0}", rowInfo.EntityID);
			// The edited copy replaces the row's data only when the dialog returns OK.
			if (dataDrivenForm.ShowDialog() == DialogResult.OK)
			{
				rowInfo.VoiInfo = dataDrivenForm.DataDrivenInfo;
				control.IsDirty = control.IsDirty || !object.Equals(originalInfo, dataDrivenForm.DataDrivenInfo);
				control.RefreshVoiList();
			}
		}
	}

	/// <summary>
	/// Menu item that edits a row's entity data in a modal info form.
	/// </summary>
	public class OpenEntityCommand : CMSMenuCommand
	{
		private AMLCaseControl control;
		private IEntityVoiInfo rowInfo;

		public OpenEntityCommand(AMLCaseControl control, IEntityVoiInfo rowInfo)
			: base("Open Entity")
		{
			this.control = control;
			this.rowInfo = rowInfo;
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			DataDrivenInfoForm InfoForm = new DataDrivenInfoForm();
			IDataDrivenInfo originalInfo = rowInfo.EntityInfo;
			// There is no fallback instance here, so the row must already carry entity info.
			InfoForm.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(rowInfo.EntityInfo);
			InfoForm.DataDrivenInfo.DependencyChain = rowInfo.EntityID.ToString();
			InfoForm.StartPosition = FormStartPosition.CenterScreen;
			if (InfoForm.ShowDialog() == DialogResult.OK)
			{
				rowInfo.EntityInfo = InfoForm.DataDrivenInfo;
				control.IsDirty = control.IsDirty || !object.Equals(originalInfo, InfoForm.DataDrivenInfo);
				control.RefreshVoiList();
			}
		}
	}

	/// <summary>
	/// Submenu item for one VOI document, labelled with the document's name.
	/// </summary>
	public class OpenDocumentMenuCommand : ToolStripMenuItem
	{
		private VoiDocumentInfo doc;

		public OpenDocumentMenuCommand(VoiDocumentInfo doc) : base(doc.DocInfo.Name)
		{
			this.doc = doc;
		}

		private void OpenAttachmentDocument(int docId)
		{
			// An ID of -1 means there is no stored document, so the click does nothing.
			if (docId == -1)
				return;


			try
			{
				// The document is fetched on the UI thread. Opening it runs on a worker thread
				// while the progress window is shown.
				Cursor.Current = Cursors.WaitCursor;
				ProgressWindow pw = new ProgressWindow { Text = "Opening" };
				// The worker gets one argument array: the progress window first, then a list
				// holding the single document.
				object[] args = { pw, new List<IDocumentInfo> { (DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null)) } };
				Thread thread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
				// The apartment state can only be set before Start, so the worker is made
				// single-threaded apartment here.
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start(args);

				// ShowDialog blocks this handler until the progress window closes. The window is
				// handed to the worker through args.
				pw.ShowDialog();
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to open the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			OpenAttachmentDocument(doc.DocInfo.ID);
		}
	}

    /// <summary>
    /// Menu item whose dropdown lists one open command per VOI document of the row.
    /// </summary>
    public class ListVOIDocumentsCommand : CMSMenuCommand
    {
        private AMLCaseControl control;
        private IEntityVoiInfo rowInfo;

        public ListVOIDocumentsCommand(AMLCaseControl control, IEntityVoiInfo rowInfo) : base("VOI Documents")
        {
            this.control = control;
            this.rowInfo = rowInfo;
            // The submenu is built once, in the constructor. A row with no documents gets an item
            // with no dropdown, and documents added later are not shown.
            if (this.rowInfo.VoiDocuments.Count > 0)
            {
                List<OpenDocumentMenuCommand> openMenuItems = new List<OpenDocumentMenuCommand>();
                foreach (VoiDocumentInfo doc in this.rowInfo.VoiDocuments)
                {
                    openMenuItems.Add(new OpenDocumentMenuCommand(doc) { Enabled = true });
                }
                this.DropDownItems.AddRange(openMenuItems.ToArray());
            }

        }
        /// <summary>
        /// Clicking the parent does nothing beyond the base behaviour; documents open from the
        /// sub-items.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }

	/// <summary>
	/// Base for every status a case menu can set. Title drives ToString, so the menu label and the
	/// value written by UpdateMethod come from the same string.
	/// </summary>
	public abstract class AAMLStatusType
	{
		/// <summary>
		/// Writes this status into the case info for the given user and returns the setter's
		/// result. Every subclass returns false when info is null.
		/// </summary>
		public abstract bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user);
        public virtual string JustificationMenuText { get { return "{0} Justification"; } }
		/// <summary>
		/// The verification types return false because they record a true flag instead of their
		/// Title.
		/// </summary>
		public virtual bool IsStringType { get { return true; } }
		public virtual string MenuOptionStringFormat { get { return "Set as {0}"; } }
        /// <summary>
        /// StatusClass and Image have no value in the base, so subclasses override them.
        /// </summary>
        public virtual StatusClass StatusClass { get; }
        /// <summary>
        /// Subclasses either return a fixed Title or rely on code in the same assembly assigning it
        /// through the internal setter.
        /// </summary>
        public virtual string Title { get; internal set; }
        public virtual Image Image { get; }
        public virtual bool InvalidatesStatusVerification { get { return true; } }
        public virtual bool InvalidatesAssessmentLevelVerification { get { return false; } }

        protected AAMLStatusType()
        {
        }

        public override string ToString()
        {
            return Title;
        }
	}

	#region RiskAssessmentStatus

	/// <summary>
	/// CDD assessment level status. It writes its Title through SetCDDLevel and, unlike the
	/// default, also invalidates the assessment level verification.
	/// </summary>
	public class CDDLevelStatus : AAMLStatusType
	{
	    public override string JustificationMenuText
	    {
	        get { return "{0} CDD Level Justification"; }
	    }

	    public override bool InvalidatesAssessmentLevelVerification
	    {
	        get { return true; }
	    }

	    public override StatusClass StatusClass
	    {
	        get { return StatusClass.CDDLevel;}
	    }

	    public override bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user)
		{
			if (info == null)
			{
				return false;
			}
            return info.SetCDDLevel(Title, justification, user);
		}
	}

    /// <summary>
    /// Each concrete CDD level only fixes its Title and the image shown on its menu item.
    /// </summary>
    public class NonCapturedCDDLevel :CDDLevelStatus
    {
        public override string Title { get { return "Non-captured";} }

        public override Image Image
        {
            get { return Resources.nav_plain_black; }
        }
    }

	public class SimplifiedCDDLevel : CDDLevelStatus
	{
		public override string Title { get { return "Simplified"; } }
        public override Image Image
        {
            get { return Resources.nav_plain_blue; }
        }
	}

	public class StandardCDDLevel : CDDLevelStatus
	{
		public override string Title { get { return "Standard"; } }

        public override Image Image
        {
            get { return Resources.nav_plain_green; }
        }
	}

	public class EnhancedCDDLevel : CDDLevelStatus
	{
		public override string Title { get { return "Enhanced"; } }

        public override Image Image
        {
            get { return Resources.nav_plain_yellow; }
        }
	}

	#endregion


	#region RiskStatus

	/// <summary>
	/// Risk level status that writes through one of two setters. IsMRA chooses SetMRARiskLevel when
	/// true and SetCRARiskLevel when false.
	/// </summary>
	public class RiskStatus : AAMLStatusType
	{
	    public bool IsMRA;

	    public override string JustificationMenuText
	    {
	        get { return "{0} Risk Level Justification"; }
	    }

	    public RiskStatus(bool isMRA)
	    {
	        IsMRA = isMRA;
	    }

	    public override StatusClass StatusClass
	    {
	        get { return StatusClass.RiskLevel; }
	    }

	    public override bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user)
		{
			if (info == null)
			{
				return false;
			}

			if (IsMRA)
			{
                return info.SetMRARiskLevel(Title, justification, user);
			}

		    return info.SetCRARiskLevel(Title, justification, user);
		}

	}

	/// <summary>
	/// Only the non-captured risk level fixes its own Title.
	/// </summary>
	public class NonCapturedRiskStatus : RiskStatus
	{
        public NonCapturedRiskStatus(bool isMRA) : base(isMRA) {}
        public override string Title
        {
			get { return "Non-captured"; }
		}

        public override Image Image
        {
			get { return Resources.nav_plain_black; }
		}
	}

	/// <summary>
	/// Standard, Increased and High keep the base Title. Until it is assigned through the internal
	/// setter, ToString and UpdateMethod pass null.
	/// </summary>
	public class StandardRiskStatus : RiskStatus
	{
        public StandardRiskStatus(bool isMRA) : base(isMRA) { }
        
        public override Image Image
        {
			get { return Resources.nav_plain_blue; }
		}
	}

	public class IncreasedRiskStatus : RiskStatus
	{
        public IncreasedRiskStatus(bool isMRA) : base(isMRA) { }
        public override Image Image
        {
            get { return Resources.nav_plain_yellow; }
		}
	}

	public class HighRiskStatus : RiskStatus
	{
        public HighRiskStatus(bool isMRA) : base(isMRA) { }
        
        public override Image Image
        {
			get { return Resources.nav_plain_red; }
		}
	}

	#endregion

	#region CompletionStatus

	/// <summary>
	/// Case outcome status, written through SetCompletedStatus. It invalidates the status
	/// verification but not the assessment level verification.
	/// </summary>
	public class OutcomeAMLStatus : AAMLStatusType
	{
	    public override StatusClass StatusClass
	    {
	        get { return StatusClass.Completion ;}
	    }

	    public override bool InvalidatesAssessmentLevelVerification
	    {
	        get { return false; }
	    }

	    public override bool InvalidatesStatusVerification
	    {
	        get { return true; }
	    }

	    public override string JustificationMenuText
	    {
	        get { return "{0} CDD Outcome Justification"; }
	    }

	    public override bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user)
		{
			if (info == null)
			{
				return false;
			}

			return info.SetCompletedStatus(Title, justification, user);
		}
	}

	public class CompleteCompletionAMLStatus : OutcomeAMLStatus
	{
		public override string Title { get { return "Complete"; } }

        public override Image Image
        {
			get { return Resources.check2_24x24; }
		}
	}

	public class DelayedCompletionAMLStatus : OutcomeAMLStatus
	{
		public override string Title { get { return "Delayed"; } }

        public override Image Image
        {
			get { return Resources.nav_plain_black; }
		}
	}

	public class IncompleteCompletionAMLStatus : OutcomeAMLStatus
	{
		public override string Title { get { return "Incomplete"; } }

        public override Image Image
        {
			get { return Resources.forbidden_24x24; }
		}
	}

	#endregion

	#region VerificationStatus

	/// <summary>
	/// Verification of the assessment level. It records true rather than its Title, and applying it
	/// does not invalidate the status verification.
	/// </summary>
	public class VerifyCDDLevelAMLStatus: AAMLStatusType
	{
	    public override string JustificationMenuText
	    {
	        get { return "{0} CDD Level Verification Justification"; }
	    }

	    public override StatusClass StatusClass
	    {
	        get { return StatusClass.CDDLevelVerification; }
	    }

	    public override bool InvalidatesStatusVerification
	    {
	        get { return false; }
	    }

	    public override string Title { get { return "Verify Assessment Level"; } }

		public override Image Image
		{
			get { return Resources.check2_24x24; }
		}

		public override bool IsStringType { get { return false; } }

		/// <summary>
		/// The format has no placeholder, so string.Format returns it unchanged as the menu label.
		/// </summary>
		public override string MenuOptionStringFormat { get { return "Verify Assessment Level"; } }

		public override bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user)
		{
			if (info == null)
			{
				return false;
			}

			return info.SetCDDLevelVerified(true, justification, user);
		}
	}

	/// <summary>
	/// Verification of the outcome, recorded as true through SetCompletedVerified. Applying it
	/// invalidates the status verification but not the assessment level verification.
	/// </summary>
	public class VerifyCompletionLevelAMLStatus : AAMLStatusType
	{
	    public override string JustificationMenuText
	    {
	        get { return "{0} Outcome Verification Justification"; }
	    }

	    public override StatusClass StatusClass
	    {
	        get { return StatusClass.CompletionVerification; }
	    }

	    public override bool InvalidatesStatusVerification
	    {
	        get { return true; }
	    }

	    public override bool InvalidatesAssessmentLevelVerification
	    {
	        get { return false; }
	    }

	    public override string Title { get { return "Verify Outcome"; } }

		public override Image Image
		{
			get { return Resources.check2_24x24; }
		}

		public override bool IsStringType { get { return false; } }

		public override string MenuOptionStringFormat { get { return "Verify Outcome"; } }

		public override bool UpdateMethod(ICaseAMLInfo info, string justification, IUserInfo user)
		{
			if (info == null)
			{
				return false;
			}

			return info.SetCompletedVerified(true, justification, user);
		}
	}

	#endregion
}
