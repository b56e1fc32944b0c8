/*
 * Runs the open, create and delete flows for data-driven records through one eagerly created
 * instance. Open and create load or build a record, show it in a modal DataDrivenForm, and persist
 * it through the EntityUtil session only when the user presses OK. Delete works through a list of
 * descriptors. Each successful change is announced as a local UPDATE, CREATE or DELETE event
 * through EventSinkResponse. Exceptions are logged and reported in a message box, and false is
 * returned for them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;
using System.IO;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven
{
    public class DataDrivenInfoController
    {
        private static DataDrivenInfoController instance = new DataDrivenInfoController();

        public static DataDrivenInfoController Instance
        {
            get
            {
                return instance;
            }
        }

        private DataDrivenInfoController()
        {
        }

        /// <summary>
        /// Returns true when the user cancels as well as after a saved edit. Returns false if the
        /// record is not found, if Update reports failure, or if an exception occurs.
        /// </summary>
        public virtual bool OnOpenItem(IDDInfoDescriptor desc)
        {
            try
            {
                IDataDrivenInfo info = EntityUtil.Instance.FindByPrimaryKey(desc.ModelId, desc.ID);
                
                if (info == null)
                    return false;

                DataDrivenForm form = new DataDrivenForm();
                form.DataDrivenInfo = info;
                form.StartPosition = FormStartPosition.CenterParent;
                
                if (form.ShowDialog() == DialogResult.OK)
                {                    
                    // The form's object is read back because it is what gets saved, and Update
                    // takes it by ref, so the event below carries whatever object the session
                    // leaves in info.
                    info = form.DataDrivenInfo;
                    if (!EntityUtil.Instance.Session.Update(ref info))
                    {
                        return false;
                    }
                    // The event is raised only after Update succeeds.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.Model.ModelName, CMS.Business.Notification.NotificationType.UPDATE, info));
                }

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to open dd object", e);
                // The descriptor's Name is used in the message, because info may not have loaded.
                MessageBox.Show(string.Format("Failed to open '{0}'", desc.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return false;
        }

        public bool OnCreateItem(IDataDrivenModel model)
        {
            try
            {
                // Nothing is persisted unless the dialog closes with OK.
                IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(model, true);                
                
                DataDrivenForm form = new DataDrivenForm();
                form.DataDrivenInfo = info;
                form.StartPosition = FormStartPosition.CenterParent;
                
                if (form.ShowDialog() == DialogResult.OK)
                {                    
                    info = form.DataDrivenInfo;                    
                    // Create takes the object by ref, so the CREATE event carries the instance the
                    // session returns.
                    if (!EntityUtil.Instance.Session.Create(ref info))
                    {
                        return false;
                    }
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.Model.ModelName, CMS.Business.Notification.NotificationType.CREATE, info));
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to create dd object", e);
                MessageBox.Show(string.Format("Failed to create '{0}'", model.ModelName), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return false;
        }

        /// <summary>
        /// Each descriptor is deleted on its own. For example, with three items where the second
        /// delete returns false, events go out for the first and third, and the method still
        /// returns true. An exception stops the loop, and events already sent for earlier items
        /// stay sent.
        /// </summary>
        public bool OnDeleteItem(List<IDDInfoDescriptor> oidList)
        {
            try
            {
                foreach (IDDInfoDescriptor oid in oidList)
                {
                    if (!EntityUtil.Instance.Session.Delete(oid.ModelId, oid.ID))
                    {
                        continue;
                    }
                    // The event carries the descriptor, not a loaded record, and uses the
                    // descriptor's ModelId as the entity name.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(oid.ModelId, CMS.Business.Notification.NotificationType.DELETE, oid));
                }

                return true;
            }
            catch (Exception e )
            {
                CMSLogger.Logger.Error("Failed to delete dd object", e);
                MessageBox.Show("Failed to delete", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return false;
        }
    }
}
