/*
 * Creates and edits data-driven records through modal dialogs and copies linked values from a
 * parent record into a child. The model-based NewAction makes a cached instance and runs the
 * pre-create hooks. It then hands the instance to the ref overload, which shows the form, checks
 * clients for duplicates, saves, raises a create notification and runs the post-create hooks.
 * OpenAction edits a deep copy and replaces the caller's reference only after the update succeeds.
 * AutoPopulate wraps its attribute copying in BeginUpdate/EndUpdate on both records.
 */
#region Using directives

using System;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Hooks;
using CMS.Ui.Notification;
using CMS.Ui.Util;

#endregion

namespace CMS.Ui.DataDriven.Forms
{
    public class EntityActions
    {
        /// <summary>
        /// Key looked up in an attribute model's own attribute table; its value names the parent
        /// attribute to copy from.
        /// </summary>
        private static readonly string AUTOPOPULATE = "autopopulate";

        /// <summary>
        /// Returns null when the model is null, when no instance can be made, when a pre-create
        /// hook fails, or when the dialog is cancelled or the save fails; otherwise it returns the
        /// saved instance.
        /// </summary>
        public static IDataDrivenInfo NewAction(IDataDrivenModel model, string acceptText = "Save")
        {
            if (model == null) { return null; }
            IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(model, true);
            if (info == null) { return null; }
            // The pre-create hooks run before any dialog is shown, so a failing hook stops
            // creation before the user edits anything.
            bool afterConstructionResult = DDHooksHelper.RunPreCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
            if (!afterConstructionResult)
            {
                MessageBox.Show(string.Format("Failed to pre create the {0}.", model.ModelName),
                    string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, model.ModelName),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            // The ref overload may replace info with the object returned by the create call, so
            // the value returned here is the saved instance.
            return EntityActions.NewAction(ref info, acceptText) ? info : null;
        }

        public static bool NewAction(ref IDataDrivenInfo entityInfo, string acceptText = "Save")
        {
            // A fresh ConfigSessionKey is made for each dialog.
            var ddForm = new DataDrivenForm();
            ddForm.ConfigSessionKey = Guid.NewGuid();
            ddForm.DataDrivenInfo = entityInfo;
            ddForm.StartPosition = FormStartPosition.CenterParent;
            ddForm.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            ddForm.AcceptText = acceptText;
            if (ddForm.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // The form may hand back a different object from the one passed in, so the caller's
            // reference is refreshed before saving.
            entityInfo = ddForm.DataDrivenInfo;
            bool createOk = true;
            IClientInfo client = entityInfo as IClientInfo;
            bool afterCreateResult = false;
            if (client != null)
            {
                if (CheckForExistingClient(client)) //checks if client with same name or reference already exists and asks the user if they want to continue
                {
                    return false;
                }

                // CreateClient takes the client by ref and may replace it, so entityInfo is
                // reassigned to keep the caller's reference on the stored client.
                createOk = ClientMgmtSessionSingleton.Session.CreateClient(ref client, Authentication.Instance.LoggedOnUser);
                entityInfo = client;
                Guid clientUniqueId = EntityUtil.ParseClientUniqueId(client);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_CLIENT, NotificationType.CREATE, new ClientInfoDescriptor(client, clientUniqueId)));
            }
            else
            {
                // Records that are not clients go through the generic entity session, and their
                // notification uses the model name as its class.
                createOk = EntityUtil.Instance.Session.Create(ref entityInfo);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(entityInfo.Model.ModelName, NotificationType.CREATE, new DataDrivenEntityInfoDescriptor(entityInfo)));
            }
            if (!createOk)
            {
                MessageBox.Show(string.Format("Failed to create the {0}.", entityInfo.Model.ModelName),
                    string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, entityInfo.Model.ModelName),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // Post-create hooks run only after a successful create, and a hook failure only shows
            // a message.
            afterCreateResult = DDHooksHelper.RunPostCreateHooks(entityInfo, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
            if (!afterCreateResult) //currently just warns if there is an error and doesn't stop NewAction from returning true
            {
                MessageBox.Show(string.Format("Failed to post create the {0}.", entityInfo.Model.ModelName),
                    string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, entityInfo.Model.ModelName),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the user answers No to a duplicate prompt, which tells NewAction
        /// to stop. The name check runs first; answering Yes there goes on to the reference check,
        /// so a record matching on both can prompt twice. If neither lookup finds anything, the
        /// method returns false without asking.
        /// </summary>
        private static bool CheckForExistingClient(Business.Client.IClientInfo clientInfo)
        {
            var existingClients = Client.MenuItems.ClientUiController.GetExistingClientsByName(clientInfo);
            if (existingClients != null && existingClients.TotalResults > 0)
            {
                if (MessageBox.Show("A Client by the name of '" + clientInfo.Name + "' has already been created. Are you sure the client you are creating is a new one?",
                        DomainManager.Instance.Domain + " - Create Client",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    return true;
                }
            }

            existingClients = Client.MenuItems.ClientUiController.GetExistingClientsByReference(clientInfo);
            if (existingClients != null && existingClients.TotalResults > 0)
            {
                if (MessageBox.Show("A Client with the reference '" + clientInfo.Reference + "' has already been created. Are you sure the client you are creating is a new one?",
                        DomainManager.Instance.Domain + " - Create Client",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool OpenAction(ref IDataDrivenInfo entityInfo, string acceptText = "Save")
        {
            // The form edits a deep copy, so cancelling or a failed update leaves the caller's
            // object exactly as it was.
            var ddForm = new CMS.Ui.Forms.DataDrivenInfoForm();
            ddForm.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(entityInfo);
            ddForm.AcceptText = acceptText;
            ddForm.StartPosition = FormStartPosition.CenterScreen;
            ddForm.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            if (ddForm.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            IDataDrivenInfo newDD = ddForm.DataDrivenInfo;
            if (!EntityUtil.Instance.Session.Update(ref newDD))
            {
                MessageBox.Show(string.Format("It was not possible to update {0} at this time.", entityInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // The caller's reference is replaced only after Update succeeds, with the object
            // Update may have changed.
            entityInfo = newDD;
            return true;
        }

        /// <summary>
        /// Returns the updated object, or the original when the dialog is cancelled or the update
        /// fails.
        /// </summary>
        public static IDataDrivenInfo OpenAction(IDataDrivenInfo entityInfo, string acceptText = "Save")
        {
            OpenAction(ref entityInfo, acceptText);
            return entityInfo;
        }

        /// <summary>
        /// Records of any other type are not wrapped in BeginUpdate/EndUpdate. Only attributes of
        /// info whose model has a non-empty autopopulate entry are changed. For example, if that
        /// entry holds "X" and parent has an attribute found under "X", its value is copied into
        /// the child attribute. If no attribute is found under that name, the child keeps its
        /// value.
        /// </summary>
        public static IDataDrivenInfo AutoPopulate(IDataDrivenInfo info, IDataDrivenInfo parent)
        {
            IDataDrivenInfo[] infos = new IDataDrivenInfo[] { info, parent };
            foreach (var i in infos)
            {
                if (i is DataDrivenCaseInfo)
                {
                    (i as DataDrivenCaseInfo).BeginUpdate();
                }
                else if (i is ADataDrivenInfo)
                {
                    (i as ADataDrivenInfo).BeginUpdate();
                }
            }

            // All copying happens between the BeginUpdate and EndUpdate loops, so both records are
            // in update mode while values change.
            foreach (var attr in info.Attributes)
            {
                if (attr.Model.Attributes.ContainsKey(AUTOPOPULATE) && !string.IsNullOrEmpty(attr.Model.Attributes[AUTOPOPULATE].ToString()))
                {
                    var attribute = EntityUtil.GetAttribute(attr.Model.Attributes[AUTOPOPULATE].ToString(), parent);
                    if (attribute != null)
                    {
                        attr.Value = attribute.Value;
                    }
                }
            }

            foreach (var i in infos)
            {
                if (i is DataDrivenCaseInfo)
                {
                    (i as DataDrivenCaseInfo).EndUpdate();
                }
                else if (i is ADataDrivenInfo)
                {
                    (i as ADataDrivenInfo).EndUpdate();
                }
            }
            return info;
        }
    }
}
