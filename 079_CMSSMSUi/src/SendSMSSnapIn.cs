/*
 * Opens the send-SMS dialog for a single entity. The entity's numbers are extracted through
 * SMSNumberExtracter, the Neon sender is checked for configuration, and a SendSMSForm is shown
 * modally with a NeonSendSMSController attached. Failures come back to the caller as false plus a
 * user-facing message rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.SnapIn;

using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Configuration;
using CMS.Business.Util;

using CMS.SMS.Shared;
using CMS.SMS.Shared.Neon;
using CMS.SMS.Ui.Neon;

using CMS.Config;
using CMS.Business.User;

namespace CMS.SMS.Ui
{
    public class SendSMSSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public int Group
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return "SMS"; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            IDDInfoDescriptor infoDescriptor = obj as IDDInfoDescriptor;
            // Only data-driven descriptors are handled; anything else is rejected with a message
            // before any session is resolved.
            if (infoDescriptor == null)
            {
                msg = "This entity does not support SMS sending";
                return false;
            }

            try
            {
                IRemoteConfiguration configSession = (IRemoteConfiguration)
                    SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);
                ISMSMgmtSession smsMgmtSession = SessionResolver.Resolve<ISMSMgmtSession>("SMSMgmtSession");

                SMSNumberExtracter smsNumberExtracter = new SMSNumberExtracter(ClientMgmtSession.Session);
                // Recipients are gathered before the configuration check below, and an empty list
                // still opens the dialog.
                List<SMSRecipient> recipients = smsNumberExtracter.ExtractPhoneNumbers(infoDescriptor);

                ISMSSender sender = new NeonSMSSender();
                IClientHistoryMgmtSession clientSession
                    = SessionResolver.Resolve<IClientHistoryMgmtSession>("ClientHistoryMgmtSession");
                // An unconfigured sender stops here, before any window is created.
                if (!sender.IsConfigured)
                {
                    msg = "Your SMS account is not configured. Please contact a member of Technical Support.";
                    return false;
                }

                // The view is held as ISendSMSView and cast back to Form to set its position and
                // show it modally; ShowDialog blocks until the form closes.
                ISendSMSView view = new SendSMSForm(smsNumberExtracter);
                ISendSMSController controler =
                    new NeonSendSMSController(view, smsMgmtSession, sender, recipients, CMSLogger.Logger, clientSession);
                (view as System.Windows.Forms.Form).StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                (view as System.Windows.Forms.Form).ShowDialog();

                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Exceptions are logged and replaced by a generic message for the user.
                msg = "Failed to send SMS";
                return false;
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // Because && binds tighter than ||, the cms.sms.enabled setting (default false) gates
            // only IClientInfoDescriptor; the other listed types are supported whatever the
            // setting says.
            return (
                (CMSConfigurationSettings.GetConfigBoolean("cms.sms.enabled", false)
                && obj is IClientInfoDescriptor)
                || obj is IClientInfo || obj is IContactInfo || obj is IContactInfoDescriptor
                || obj is UserInfoDescriptor || obj is IUserInfo
                || obj is ICaseInfoDescriptor);
        }

        public string Product
        {
            get { return string.Empty; }
        }

        public string Title
        {
            get { return "Send SMS"; }
        }

        #endregion
    }
}
