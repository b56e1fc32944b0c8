/*
 * Snap-in titled "Add new Risk" that creates an unusual activity record for an open case or
 * client. IsSupported accepts only case or client objects that are not closed. Invoke reads an ID
 * from the object and, when that ID is valid, passes the object to AddNewAction. AddNewAction
 * prefills a new record from the client or case, shows it in an editable form, and saves it
 * through the AML session unless the form is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.SnapIn;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Config;
using CMS.Business.Case;
using CMS.Ui.Util;

using IxmeVex.AML.Jalravel.Interface;

namespace IxmeVex.AML.Jalravel.Client
{
    public class RiskSnapIn : ISnapIn
    {
        public string Product
        {
            get { return "Tools"; }
        }

        public string Title
        {
            get { return "Add new Risk"; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// msg is always empty; the result is true when no valid ID is found or the action
        /// completes, and false only when an exception was logged.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                int id = InfoBase.INVALID_ID;
                if (obj is IDDInfoDescriptor)
                {
                    id = (obj as IDDInfoDescriptor).ID;
                }
                else if (obj is IInfo)
                {
                    id = (obj as IInfo).ID;
                }
                if (id == InfoBase.INVALID_ID)
                {
                    return true;
                }

                // The as cast gives null when obj is an IInfo that is not a descriptor, and
                // AddNewAction then prefills nothing.
                AddNewAction(obj as IDDInfoDescriptor);
                msg = string.Empty;

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                msg = string.Empty;
                return false;
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            if (obj is ICaseInfoDescriptor)
            {
                return !(obj as ICaseInfoDescriptor).Closed;
            }
            else if (obj is ICaseInfo)
            {
                return !(obj as ICaseInfo).Closed;
            }
            else if (obj is IClientInfoDescriptor)
            {
                return !(obj as IClientInfoDescriptor).Closed;
            }

            return false;
        }


        /// <summary>
        /// Each AMLMgmtSession access resolves the session again: once to create the blank record
        /// and once to save it.
        /// </summary>
        public static void AddNewAction(IDDInfoDescriptor infoDescriptor)
        {
            
            IDataDrivenInfo ddiRisk = AMLMgmtSession.CreateUnusualActivityInfo();

            if (infoDescriptor is IClientInfoDescriptor)
            {
                var itype = infoDescriptor as IClientInfoDescriptor;
                ddiRisk.AttributePairs["client"].Value = itype.Name;
                ddiRisk.AttributePairs["activity"].Value = "Client";
                ddiRisk.AttributePairs["objecttype"].Value = UnusualObjectTypeEnums.Client;
                ddiRisk.AttributePairs["objectid"].Value = itype.ID;
            }
            else if (infoDescriptor is ICaseInfoDescriptor)
            {
                var itype = infoDescriptor as ICaseInfoDescriptor;
                // Only the client's Name attribute is requested, since the record needs only the
                // client name.
                var client = BusinessAdapter.Instance.Client.GetClientByID(itype.ClientId, new List<string>() { "Name" });
                ddiRisk.AttributePairs["client"].Value = client.AttributePairs["Name"].Value.ToString();
                ddiRisk.AttributePairs["details"].Value = "Matter " + itype.Name;
                ddiRisk.AttributePairs["activity"].Value = "Matter";
                ddiRisk.AttributePairs["objecttype"].Value = 0;
                ddiRisk.AttributePairs["objectid"].Value = itype.ID;
            }

            var form1 = new DataDrivenForm();
            form1.DisplayOnly = false;
            form1.DataDrivenInfo = ddiRisk;
            form1.Text = ddiRisk.Model.ModelName;
            form1.AcceptText = "Save";
            // The config key cms.ddform.warnonclose, default false, decides whether closing the
            // form warns.
            form1.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            // Only a Cancel result aborts; any other dialog result saves the record as the form
            // holds it.
            if (form1.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            var newddi = form1.DataDrivenInfo;
            AMLMgmtSession.CreateUnusualActivityInfo(newddi);
        }

        #region helper properties

        private static IAMLMgmtSession AMLMgmtSession
        {
            get
            {
                return SessionResolver.Resolve(typeof(IAMLMgmtSession), "AMLMgmtSession") as IAMLMgmtSession;
            }
        }
        #endregion



    }
}
