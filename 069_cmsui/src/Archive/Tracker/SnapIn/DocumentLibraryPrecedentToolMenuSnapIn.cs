/*
 * A tools-menu snap-in that shows the tag text for a document held in a document library. It
 * applies to any document that is not a shortcut. On invoke, it checks that the document's InfoID
 * names a library and builds a text-replacement set for the document, with a CreatedBy entry for
 * the logged-on user. It then formats both the document name and a backslash path made of the
 * library name, the folder names and the document name. Finally it opens a ShowTagsForm
 * modelessly, with a format options panel built from that path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using log4net;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Ui.SnapIn;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Precedent;

namespace CMS.Ui.Archive.Tracker.SnapIn
{
    public class DocumentLibraryPrecedentToolMenuSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public string Product
        {
            get
            {
                return "Tools";
            }
        }

        public string Title
        {
            get { return "Show " + CMS.Business.Localisation.Local.Instance.GetText(200033) + " Tags..."; }
        }

        public int Group
        {
            get
            {
                return 0;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public string IconName
        {
            get { return "ImportNew"; }
        }

        /// <summary>
        /// An object that is a document shortcut is refused even when it is also an IDocumentInfo.
        /// </summary>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            return (obj is IDocumentInfo
                && !(obj is IDocumentShortcutInfo));
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            IDocumentInfo documentInfo = obj as IDocumentInfo;
            // A document whose InfoID matches no library gets a message and a true result, so the
            // call counts as handled while no form is shown. Only a non-document argument returns
            // false.
            if (documentInfo != null
                && CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID) == null)
            {
                msg = "Show " + CMS.Business.Localisation.Local.Instance.GetText(200033) + " Tags is not applicable for this Document.";
                return true;
            }          
            if (documentInfo == null)
            {
                msg = "Invalid argument passed";
                return false;
            }

            TextReplacementObject textReplaceObj 
                = TextReplacementUtil.GetTextReplacementObject(documentInfo);

            DateTime lastModified = DateTimeUtil.ToLocalDt(documentInfo.Created);
            // The CreatedBy replacement takes the logged-on user's friendly name, not a value read
            // from the document.
            textReplaceObj.Add(new TextReplacement(InfoLite.Instance(documentInfo), string.Empty,
                "CreatedBy", Authentication.Instance.LoggedOnUser.FriendlyName));

            // The document name is tag-formatted on its own first; it becomes the last path
            // segment, and the assembled path is formatted once more below.
            string tagTxtUnformatted = TextReplacementController.Instance.FormatTagText(documentInfo.Name, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            IFolderPath folderInfos = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(documentInfo.FolderID);
            // For example, library Contracts, folders Clients and North, and name Lease give
            // Contracts\Clients\North\Lease before the final formatting. The library is looked up
            // again by InfoID for its name.
            StringBuilder path = new StringBuilder();
            path.Append(CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID).Name);
            // Folders are appended in the order of the path list, each one after a backslash.
            foreach (IFolderInfo folder in folderInfos.Path)
            {
                path.Append(@"\");
                path.Append(folder.Name);
            }

            path.Append(@"\");
            path.Append(tagTxtUnformatted);
            string pathUnformatted = TextReplacementController.Instance.FormatTagText(path.ToString(),
                    SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);

            ShowTagsForm showTagsForm = new ShowTagsForm(textReplaceObj, documentInfo.Name);

            ITagFormatOptions options = new CMS.Ui.Forms.TagFormatDocumentOptionsPanel(pathUnformatted, documentInfo);
            showTagsForm.Options = options;

            // The form is an MDI child only when cms.show.tags.mdi is set; by default it is a
            // top-level window.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.show.tags.mdi", false))
                showTagsForm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;   

            showTagsForm.StartPosition = FormStartPosition.CenterScreen;
            showTagsForm.Show();

            // An empty message together with true reports success to the caller.
            msg = string.Empty;
            return true;
        }
        #endregion ISnapIn Members
    }

}
