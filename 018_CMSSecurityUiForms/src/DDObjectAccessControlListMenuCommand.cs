/*
 * Menu command labelled Edit Security that opens the permission editor for the one data-driven
 * object given at construction. On click it builds a SecurityEditForm and a
 * SecurityEditFormController for that object, hands the controller the private Save as its save
 * callback, loads the view and shows it modally. Save sends the edited list to the entity session
 * and raises an update notification keyed by the object's model id.
 */
using System;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;

namespace CMS.Security.Ui.Forms {

  public class DDObjectAccessControlListMenuCommand : CMSMenuCommand {

    private IDDInfoDescriptor _oid = null;

    public DDObjectAccessControlListMenuCommand( IDDInfoDescriptor oid ) : base( "Edit Security..." ) {
      _oid = oid;
    }

    protected override void OnClick( EventArgs e ) {

      try {
        base.OnClick( e );
        ISecurityEditView securityEditForm = new SecurityEditForm();
        SecurityEditFormController securityEditFormController =  new SecurityEditFormController( securityEditForm, _oid );
        securityEditFormController.SaveMethod = new Action<IDDInfoDescriptor, AccessControlList>( Save ); 
        securityEditFormController.LoadView();
        (securityEditForm as System.Windows.Forms.Form).ShowDialog();

      } catch ( Exception ex ) {
        CMSLogger.Logger.Error(ex);
        MessageBox.Show("It was not possible to launch the Security Edit form", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }


    private void Save ( IDDInfoDescriptor oid, AccessControlList accessControlList ) {

      try {

        // The session returns the updated object, and the notification carries that returned
        // object rather than the descriptor that was passed in.
        IDDInfoDescriptor wrappedObj = EntityUtil.Instance.Session.UpdateAccessControlList(oid, accessControlList);
        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(oid.ModelId, Business.Notification.NotificationType.UPDATE, wrappedObj));

      } catch (Exception ex) {

        CMSLogger.Logger.Error(ex);
        MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);

      }

    }


  }


}
