/*
 * Shows attachment text in a read-only DevExpress hyperlink editor and opens the attached items
 * when the link is clicked or the control is double-clicked. Both gestures end in OnDoubleClick.
 * It does nothing for a null or empty list, opens a single entry directly, and asks the user to
 * pick from several through a choice dialog. Each chosen descriptor is passed to
 * AttachmentOpenAction, which the constructor sets to DefaultAttachmentOpenAction and callers may
 * replace. The default action checks case permission and site access for documents, then
 * dispatches on the descriptor type to the matching opener, logging and reporting any failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using System.Drawing;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Archive;
using CMS.Business.Domain;
using CMS.Business.Contact;
using CMS.Ui.Diary.Contact;
using CMS.Ui.DataDriven;
using CMS.Business.Case;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Ui.User;
using CMS.Business;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace CMS.Ui.Forms
{
	public class AttachmentTextBox : System.Windows.Forms.UserControl
	{
        /// now adding support so individual callers can add their own actions when user clicks on attachment..
        public Action<IDDInfoDescriptor> AttachmentOpenAction = null;


        private HyperLinkEdit textBox;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Reads trim the editor's text but writes store the value unchanged, so the value read
        /// back can differ from the one set by surrounding whitespace.
        /// </summary>
        public override string Text
        {
            get { return textBox.Text.Trim(); }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// Always reports true and discards assignments; the inner editor itself is made read-only
        /// in InitializeComponent.
        /// </summary>
        public bool ReadOnly
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// The field and the Attachments property share one list. Setting the property stores the
        /// caller's list itself, and OnDoubleClick reads it through the property at click time.
        /// </summary>
        public List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();
        /// <summary>
        /// Dont use this- its to be used only for binding with grids
        /// </summary>
        public List<IDDInfoDescriptor> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }
        public AttachmentTextBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Assigned after designer setup, so a caller that wants its own open behaviour must
            // set AttachmentOpenAction after construction.
            AttachmentOpenAction = DefaultAttachmentOpenAction;
        }

        /// <summary>
        /// Shows the choice dialog centred on its parent with the full list. Cancel returns an
        /// empty list, so the caller's loop opens nothing; any other result returns whatever the
        /// dialog's Attachments then holds.
        /// </summary>
        private List<IDDInfoDescriptor> ChooseAttachment(List<IDDInfoDescriptor> attachments)
        {
            CMS.Ui.Diary.Util.AttachmentChoiceOidForm form = new CMS.Ui.Diary.Util.AttachmentChoiceOidForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Attachments = attachments;
            if (form.ShowDialog() == DialogResult.Cancel)
                return new List<IDDInfoDescriptor>(0);
            else
                return form.Attachments;
        }

        private void TextBox_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // Marking the event handled stops the hyperlink editor from trying to open its text as
            // a link itself; the click is then routed to the double-click path.
            e.Handled = true;
            OnDoubleClick(sender, e);
        }

        /// <summary>
        /// Example: with three attachments the dialog is shown and each returned item is opened in
        /// turn; with one it opens without a dialog; with none or a null list nothing happens.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (this.Attachments == null ||
                this.Attachments.Count == 0)
            { }
            else if (this.Attachments.Count > 1)
            {
                List<IDDInfoDescriptor> attachmentInfos = ChooseAttachment(this.Attachments);
                foreach (IDDInfoDescriptor infoDes in attachmentInfos)
                {
                    AttachmentOpenAction(infoDes);
                }
            }
            else
            {
                AttachmentOpenAction(this.Attachments[0]);
            }
        }

        /// <summary>
        /// Tries the descriptor kinds in order and acts only on the first match: document, case,
        /// client, contact entity, then any aggregate model. A descriptor matching none is ignored.
        /// The finally block restores the cursor on every path, including the early returns after a
        /// message.
        /// </summary>
        public static void DefaultAttachmentOpenAction(IDDInfoDescriptor infoDes)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (infoDes is IDocumentInfoDescriptor)
                {
                    // The document is loaded first because its InfoID gives the owning case whose
                    // permission is checked. When no case descriptor is found, the permission
                    // check is skipped.
                    IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument(infoDes.ID, null);
                    ICaseInfoDescriptor caseDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(doc.InfoID);

                    /// need to filter case docs on security
                    if (caseDescriptor != null &&
                        !BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDescriptor))
                    {
                        MessageBox.Show("You do not have security permission to open this item.", DomainManager.Instance.Domain + " - Open Attachment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Even with permission, a document the current site cannot reach shows the
                    // archive message instead of opening.
                    if (!OeSite.IsAccessibleSite(doc))
                    {
                        ArchiveHelper.ShowCannotOpenDocNotAtMasterMsg(doc.Name, null);
                        return;
                    }

                    DocumentOpenHelper.OpenDocument(doc);
                }
                else if (infoDes is ICaseInfoDescriptor)
                {
                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, infoDes as ICaseInfoDescriptor))
                    {
                        MessageBox.Show("You do not have security permission to open this item.", DomainManager.Instance.Domain + " - Open Attachment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DataDrivenUiUtil.OpenInfoAction(infoDes);
                }
                else if (infoDes is IClientInfoDescriptor)
                {
                    DataDrivenUiUtil.OpenInfoAction(infoDes);
                }
                else if (infoDes is IDataDrivenEntityInfoDescriptor &&
                    string.Compare((infoDes as IDataDrivenEntityInfoDescriptor).ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                {
                    // Contact entities are matched by model id ignoring case, and they open
                    // through the contact controller rather than the generic data-driven opener.
                    ContactUiController.Open(infoDes as IDataDrivenEntityInfoDescriptor, false);
                }
                else if (EntityUtil.IsAggregateModel(infoDes.ModelId, true))
                {
                    // Any other aggregate model is fetched by primary key from the entity session
                    // before being opened.
                    DataDrivenUiUtil.OpenInfo(EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID), string.Empty);       
                }
            }
            catch (UserCancelledException)
            {
            }
            catch (Exception ex)
            {
                // A user cancelling inside an opener is swallowed silently. Any other exception is
                // logged with the descriptor's id and name, and the cursor is reset before the
                // error box so the box does not show the wait cursor.
                CMSLogger.Logger.Error("Opening Attachment for[" + infoDes.ID + ":" + infoDes.Name + "]", ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Open the Attachment. Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain + " - Open Attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
            this.textBox = new DevExpress.XtraEditors.HyperLinkEdit();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new System.Drawing.Size(178, 20);
            this.textBox.TabIndex = 0;
            this.textBox.OpenLink += new OpenLinkEventHandler(TextBox_OpenLink);
            this.textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;            
            // 
            // AttachmentTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Name = "AttachmentTextBox";
            this.Size = new System.Drawing.Size(178, 20);
            this.DoubleClick += new EventHandler(OnDoubleClick);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
