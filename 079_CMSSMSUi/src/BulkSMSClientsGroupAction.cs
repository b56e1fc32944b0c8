/*
 * Runs a client search page by page, gathers each distinct client descriptor it returns, turns
 * them into SMS recipients through SMSNumberExtracter, and opens a modal SendSMSForm with a
 * NeonSendSMSController attached. IsSupported and Invoke apply the same test to the incoming
 * object, so the action only goes ahead for search details that carry non-empty search text.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.GroupAction;
using System.Windows.Forms;

using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Configuration;
using CMS.Ui.Util;

using CMS.SMS.Shared;
using CMS.SMS.Shared.Neon;
using CMS.SMS.Ui.Neon;

using CMS.Business.User;

namespace CMS.SMS.Ui
{
    public class BulkSMSClientsGroupAction : IGroupAction
    {
        #region IGroupAction Members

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

        /// <summary>
        /// Returns false with an empty message when obj is not usable search details; otherwise it
        /// returns true once the dialog closes, whatever happened inside it.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            msg = string.Empty;

            ISearchDetails searchDetails = obj as ISearchDetails;
            if (searchDetails == null || string.IsNullOrEmpty(searchDetails.SearchText))
            {
                return false;
            }

            // These writes land on the caller's search object, so its user, start position and
            // page size stay changed after the call.
            searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
            searchDetails.StartPosition = 1;
            // Total acts as the page size: with 1000, pages start at 1, 1001, 2001 and so on,
            // until a page comes back empty.
            searchDetails.Total = 1000;

            IList<IDDInfoDescriptor> clients = new List<IDDInfoDescriptor>();
            IList<ISearchResult> searchResults;
            while ((searchResults = SearchMgmtSessionSingleton.Session.Search(searchDetails, false).Results)
                 .Count > 0)
            {
                foreach (ISearchResult searchResult in searchResults)
                {
                    if (searchResult.InfoDes != null)
                    {
                        IDDInfoDescriptor client = searchResult.InfoDes;
                        // Contains uses the descriptor's own equality, so a client that turns up
                        // on several pages has its numbers extracted only once.
                        if (!clients.Contains(client))
                        {
                            clients.Add(client);
                        }
                    }
                }
                searchDetails.StartPosition += searchDetails.Total;
            }

            IClientHistoryMgmtSession clientSession =
                    SessionResolver.Resolve<IClientHistoryMgmtSession>("ClientHistoryMgmtSession");
            IRemoteConfiguration configSession = (IRemoteConfiguration)
                SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);

            SMSNumberExtracter smsNumberExtracter = new SMSNumberExtracter(ClientMgmtSession.Session);
            ISMSMgmtSession smsMgmtSession = SessionResolver.Resolve<ISMSMgmtSession>("SMSMgmtSession");

            List<SMSRecipient> recipients = new List<SMSRecipient>();
            foreach (IDDInfoDescriptor client in clients)
            {
                recipients.AddRange(smsNumberExtracter.ExtractPhoneNumbers(client));
            }

            ISMSSender sender = new NeonSMSSender();

            SendSMSForm view = new SendSMSForm(smsNumberExtracter);
            view.StartPosition = FormStartPosition.CenterScreen;

            ISendSMSController sendSMSController 
                = new NeonSendSMSController(view, smsMgmtSession, sender, recipients, CMSLogger.Logger, clientSession);
            // This later assignment is the one in effect when ShowDialog runs.
            view.StartPosition = FormStartPosition.CenterParent;

            // ShowDialog blocks until the form closes, so Invoke returns only afterwards.
            view.ShowDialog();

            return true;
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            try
            {
                ISearchDetails searchDetails = obj as ISearchDetails;
                if (searchDetails == null || string.IsNullOrEmpty(searchDetails.SearchText))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the check is logged and treated as unsupported.
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public string Product
        {
            get { return string.Empty; }
        }

        public string Title
        {
            get { return "Group Clients SMS"; }
        }
        #endregion
    }
}
