/*
 * Snap-in that offers Edit Security for documents and opens the same permission editor used for
 * data-driven objects. IsSupported limits the command to administrators acting on a document or
 * document descriptor when no document storage plugin is present. Invoke turns the selected object
 * into a DocumentInfoDescriptor, wires the private Save into a SecurityEditFormController and
 * shows the form modally. Save writes the list through the document session proxy and announces
 * the updated document.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Doc;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CalnoTec;

namespace CMS.Security.Ui.Forms {

  public class DocumentAccessControlListMenuCommand : ISnapIn {  

    public DocumentAccessControlListMenuCommand() {
      
    }

    private void Save ( IDDInfoDescriptor oid, AccessControlList accessControlList ) {

      try {
        IDocumentInfo wrappedObj = DocumentMgmtSessionProxy.Instance.UpdateAccessControlList(oid, accessControlList);
        // Documents are announced under the DOCUMENT class the document views listen on, rather
        // than a model id, unlike data-driven objects.
        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.UPDATE, wrappedObj));
      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
        MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }

    #region ISnapIn Members

    public string Product {
      get {
        return string.Empty;
      }
    }


    public string Title {
      get {
        return "Edit Security...";
      }
    }


    public int Group {
      get {
        return 1;
      }
    }


    public int Importance {
      get {
        return 2;
      }
    }


    public string IconName {
      get {
        return string.Empty;
      }
    }

    public bool IsSupported ( object obj, IUserInfo userInfo ) {

      bool hasPlugin = DocumentStoragePluginManager.Instance.PluginPresent;

      // All three conditions must hold; for example, an administrator selecting a document is
      // still refused while DocumentStoragePluginManager reports a plugin present.
      bool rc = userInfo.HasRole("Administrator") && ((obj is IDocumentInfo) 
        || (obj is IDocumentInfoDescriptor)) && hasPlugin == false ;

      return rc;

    }

    public bool Invoke(ref object obj, IUserInfo userInfo, out string msg) {

      try {

        IDDInfoDescriptor oid = null;

        IDDInfoDescriptor docDesc = obj as IDDInfoDescriptor;

        if (docDesc != null) {

          oid = docDesc;
          // A descriptor is re-read from the master session by its ID, and the editor gets a
          // descriptor built from that document; if the lookup returns null, the original
          // descriptor is used as is.
          IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(oid.ID, null);
          if (doc != null) {
            oid = new DocumentInfoDescriptor(doc);
          }

        } else {

          IDocumentInfo document = obj as IDocumentInfo;
          if (document != null) {
            oid = new DocumentInfoDescriptor(document);
          }

        }

        ISecurityEditView securityEditForm = new SecurityEditForm();
        SecurityEditFormController securityEditFormController =  new SecurityEditFormController(securityEditForm, oid);
        securityEditFormController.SaveMethod = new Action<IDDInfoDescriptor, AccessControlList>(Save); 
        securityEditFormController.LoadView();
        (securityEditForm as System.Windows.Forms.Form).ShowDialog();
          
        // Reached only after the modal dialog closes, so success here means the editor ran, not
        // that anything was saved.
        msg = string.Empty;
        return true;

      } catch (Exception ex) {
        // Any failure while resolving the document or building the editor is logged and reported
        // through msg with a false result, instead of a message box.
        CMSLogger.Logger.Error(ex);
        msg = "An unexpected error occurred";
        return false;
      }

    }

    #endregion

  }


}
