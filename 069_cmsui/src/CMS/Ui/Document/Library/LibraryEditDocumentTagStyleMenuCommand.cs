#region Using Statements

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Images;

#endregion

namespace CMS.Ui.Document.Library
{
	/// <summary>
	/// Context menu command for editing the Tag Styling for metadata tags on the document
	/// </summary>
	public class LibraryEditDocumentTagStyleMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
	{

        /// <summary>
        /// Menu entry that opens a tag layout designer for the first selected document. It starts
        /// hidden, and its enabled state is recomputed whenever the explorer context changes.
        /// </summary>
        public LibraryEditDocumentTagStyleMenuCommand(List<CMS.Ui.Doc.InfoDocument> documents) : base(documents)
        {
            this.Text = "Edit Layout";
            this.Visible = false;
            this.ImageIndex = CMSImageList.Instance.Save;
            // Requires UPDATE rights on both the "Library" role and the "oe.doc" model. Failing
            // either one disables the entry from the start.
            this.Enabled = RoleController.Instance.HasPermission("Library", new string[] { "UPDATE" }, Ui.Util.Authentication.Instance.LoggedOnUser.ID) 
                && RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Ui.Util.Authentication.Instance.LoggedOnUser.ID);
       }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    // Only a selected item can enable the entry, and then only if the user may add
                    // to it. The empty field list means no particular metadata fields are checked.
                    case (not ExplorerContextState.Invalid):
                        List<string> _metadataFields = new List<string>(0);
                        this.Enabled = IsSupported(SecurityContextManager.SecurityAction.CREATE, _metadataFields);
                        return;
                    default:
                        this.Enabled = false;
                        return;
                }
            }
        }

        /// <summary>
        /// Opens a free-form form that allows users to design a layout for the tags.
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnClick(EventArgs e)
		{
            // Only the first selected document is used. The first layout found is handed to the
            // controller; if none is stored, the user is told and the designer is not opened.
            List<IDocumentTagLayout> _layoutSet = DocumentLibraryUtil.FindDocumentTagLayouts(new List<int> { this.documents[0].Document.ID });
            if (_layoutSet == null || _layoutSet.Count == 0)
            {
                MessageBox.Show("No tag layout is stored for this document.", "Edit Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DocumentTagLayoutControl _layout = new DocumentTagLayoutControl();
            _layout.Controller = new DocumentTagLayoutController(_layout, _layoutSet[0]);

            Form _layoutForm = new Form();
            _layoutForm.Text = string.Format("{0} - Tag Layout Designer", DomainManager.Instance.Domain);
            _layoutForm.Controls.Add(_layout);

            _layoutForm.Size = new System.Drawing.Size(400,500);
            _layout.Dock = DockStyle.Fill;

            // Shown modally, so the browser stays blocked until the designer closes.
            _layoutForm.ShowDialog();
		}
    }
}
