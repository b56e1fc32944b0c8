/*
 * Offers a "New Prospect" action on a client and creates a prospect record linked to that client's
 * entity. Invoke resolves the client and its aggregated entity, makes a new Prospect instance, and
 * runs the pre-create hooks, any of which can stop creation. It fills the first attribute whose UI
 * control points at the entity model with that entity, and shows a modal form for the remaining
 * attributes. On OK, or at once when nothing is left to edit, Create saves the record, broadcasts
 * a CREATE notification and runs the post-create hooks.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Hooks;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.DataDriven.BusinessDevelopment
{
    public class NewProspectClientSnapIn : ISnapIn
    {
        public string Product
        {
            get
            {
                return "Prospect";
            }
        }

        public string Title
        {
            get
            {
                return "New Prospect";
            }
        }

        public int Group
        {
            get
            {
                return 1;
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
            get
            {
                return "Entity";
            }
        }

        /// <summary>
        /// Returns false with a message when the client, entity, model instance or pre-create hooks
        /// fail. A cancelled form, or a failure inside Create, still returns true with an empty
        /// message.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The client id comes from either a descriptor or a full record, matching the two
                // kinds that IsSupported accepts.
                IClientInfo client = ClientMgmtSessionSingleton.Session.GetClientByID((obj is IDDInfoDescriptor) ? (obj as IDDInfoDescriptor).ID :(obj as IDataDrivenInfo).ID, null);
                if (client == null)
                {
                    msg = "Not a Client";
                    return false;
                }
                IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(client);
                if (entity == null)
                {
                    msg = "Not an Entity";
                    return false;
                }
                IDataDrivenInfo info = DDMdlCache.Instance.GetModel("Prospect").MakeInstance(true);
                if (info == null)
                {
                    msg = "Prospect not supported";
                    return false;
                }
                // Runs before any attribute is filled or any form is shown, so a hook that returns
                // false stops creation with nothing saved.
                bool preCreateResult = DDHooksHelper.RunPreCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
                if (!preCreateResult)
                {
                    msg = string.Format("Failed to pre create the {0}.",info.Model.ModelName);
                    return false;
                }

                bool isAdded = false;
                List<string> attributes = new List<string>();
                foreach (IDataDrivenAttribute dda in info.Attributes)
                {
                    // Only the first attribute whose UI control's "model" setting names the entity
                    // model (case-insensitive) is filled; isAdded stops later matches.
                    if (!isAdded && dda.Model.UiControl != null
                         && dda.Model.UiControl.Attributes.ContainsKey("model")
                        && string.Compare(dda.Model.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        // The collection gets INVALID_ID as its owner id because the prospect has
                        // not been saved yet.
                        OneToManyCollection collection = new OneToManyCollection(InfoBase.INVALID_ID);
                        collection.Add(entity);
                        dda.Value = collection;
                        isAdded = true;
                        // The filled attribute is left out of the form's subset, so the user
                        // cannot change the link.
                        continue;
                    }
                    attributes.Add(dda.Model.Name);
                }
                // When every attribute has been filled already, the record is created without
                // showing a form.
                if (attributes.Count > 0)
                {
                    DataDrivenForm form = new DataDrivenForm();
                    form.AttributeSubset = attributes;
                    form.DataDrivenInfo = info;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.AcceptEnabled = true;
                    if (form.ShowDialog()== System.Windows.Forms.DialogResult.OK)
                    {
                        // Called directly after the modal dialog returns OK; OnFormClosed checks
                        // DialogResult again and then creates the record.
                        OnFormClosed(form, new FormClosedEventArgs(CloseReason.UserClosing));
                    }
                }
                else
                {
                    Create(info);
                }
                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                msg = ex.Message;
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Needs a Prospect model and a client given as either a descriptor or a full record.
        /// </summary>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            return (DDMdlCache.Instance.GetModel("Prospect") != null &&
                (obj is IClientInfoDescriptor || obj is IClientInfo));
        }

        private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            DataDrivenForm form = sender as DataDrivenForm;
            form.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(OnFormClosed);
            if (form.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            Create(form.DataDrivenInfo);
        }

        private void Create(IDataDrivenInfo info)
        {
            // Passed by ref, so the following steps work with whatever record the session leaves
            // in info after saving.
            bool result = EntityUtil.Instance.Session.Create(ref info);
            if (result)
            {
                // The CREATE notification goes out before the post-create hooks run, so listeners
                // see the record even if a hook later fails.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.ModelId, NotificationType.CREATE, info));

                bool postCreateResult = DDHooksHelper.RunPostCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
                if (!postCreateResult)
                {                    
                    // A post-create hook failure is only reported; the saved record stays.
                    MessageBox.Show(string.Format("Failed to post create the {0}.", info.Model.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain,info.Model.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                MessageBox.Show("Failed to create the Prospect.", string.Format("{0} - Create Error", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
