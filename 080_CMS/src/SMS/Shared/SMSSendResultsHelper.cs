/*
 * Turns the provider's reply to a send into per-recipient results and records each sent SMS.
 * GetSentMessageDetails splits the reply into lines and pairs line i with recipient i. A line
 * whose text, after OK: is removed, is all digits counts as a message reference, and any other
 * line counts as an error. AsynchLogSentAndActivity then takes one such result, packed into an
 * object array, logs the SMS and adds an activity entry to the client or case history of the
 * recipient's root record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.DataDriven.Case;
using CMS.Business;

namespace CMS.SMS.Shared
{
    public class SMSSendResultsHelper
    {
        /// <summary>
        /// The exact provider error line, compared ignoring case, that is replaced with a readable
        /// message before it is stored.
        /// </summary>
        const string NeonFailedToSendError = "ERR: An error has occurred (4)";

        IClientHistoryMgmtSession clientHistorySession = null;
        ICaseHistoryMgmtSession caseHistorySession = null;

        ISMSMgmtSession _smsSession = null;


        public SMSSendResultsHelper(IClientHistoryMgmtSession clientHistoryMgmtSession, ISMSMgmtSession smsSession)
        {
            clientHistorySession = clientHistoryMgmtSession;
            // The case history session is resolved by name, whereas the other two sessions are
            // passed in.
            caseHistorySession = CMS.Business.Util.SessionResolver.Resolve<ICaseHistoryMgmtSession>("CaseHistoryMgmtSession");
            _smsSession = smsSession;
        }

        private bool IsAValidNeonId(string id)
        {
            // Every character must pass char.IsNumber; an empty string passes because the loop
            // never runs, so a bare OK: line counts as success.
            foreach (char c in id)
            {
                if (!char.IsNumber(c))
                {
                    return false;
                }
            }
            return true;
        }


        public List<SMSSentMessageDetails> GetSentMessageDetails(List<SMSRecipient> recipients,
                                                                              string neonResultData, IUserInfo userInfo,
                                                                              string message)
        {
            List<SMSSentMessageDetails> sentDetails = new List<SMSSentMessageDetails>();

            // Empty lines are dropped, so results are paired with recipients purely by position
            // among the non-empty lines; extra lines get an empty recipient and null descriptors.
            string[] messageResults = neonResultData.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < messageResults.Length; i++)
            {
                string resultData = messageResults[i];

                // Removes OK: wherever it occurs and then trims, which also strips a trailing
                // carriage return from CRLF replies. For example, OK: 48213 gives 48213 and
                // succeeds, while ERR: An error has occurred (4) fails and is rewritten below.
                string neonRef = resultData.Replace("OK:", string.Empty).Trim();
                bool success = IsAValidNeonId(neonRef);

                string recipient = string.Empty;
                IDDInfoDescriptor infoDes = null;
                IDDInfoDescriptor rootInfo = null;
                string number = string.Empty;
                if (i < recipients.Count)
                {
                    recipient = string.Format("{0} - {1}", recipients[i].RecipientName, recipients[i].Number);
                    infoDes = recipients[i].InfoDescriptor;
                    rootInfo = recipients[i].RootInfo;
                    number = recipients[i].Number;
                }

                bool status = false; // this is local status
                SMSMessage smsMessage = null;
                if (success)
                {
                    status = true;
                    // Success stores the reference with result Unknown, stamped with the current
                    // UTC time and the sending user.
                    smsMessage = new SMSMessage(-1, neonRef, message, recipient, SMSSendingResult.Unknown, userInfo.ID, userInfo.FriendlyName, DateTime.UtcNow);
                }
                else
                {
                    status = false;

                    if (string.Compare(neonRef, NeonFailedToSendError, true) == 0)
                    {
                        neonRef = "There was an error sending the SMS.";
                    }
                    // Failure stores an empty reference and passes the error text in the place
                    // where the success path passes the result value.
                    smsMessage = new SMSMessage(-1, string.Empty, message, recipient, neonRef, userInfo.ID, userInfo.FriendlyName, DateTime.UtcNow);
                }

                sentDetails.Add(new SMSSentMessageDetails(smsMessage, infoDes, number, status, rootInfo));
            }

            return sentDetails;
        }

        /// <summary>
        /// Expects an object array of five items in this order: the SMSMessage, the recipient's
        /// descriptor, the number, the user and the root descriptor. The single object parameter
        /// matches the shape of a thread-pool callback, and every exception is logged and not
        /// rethrown.
        /// </summary>
        public void AsynchLogSentAndActivity(object state)
        {
            try
            {
                object[] parameters = state as object[];
                SMSMessage sms = parameters[0] as SMSMessage;
                IDDInfoDescriptor infoDes = parameters[1] as IDDInfoDescriptor;
                string number = parameters[2] as string;
                IUserInfo user = parameters[3] as IUserInfo;
                IDDInfoDescriptor rootInfo = parameters[4] as IDDInfoDescriptor;

                // The SMS is logged before the activity entry, so a failure after this point
                // leaves the SMS log in place.
                _smsSession.LogSentSMS(sms);

                string message = string.Format("Sent SMS '{0}' to {1}", sms.Message, number);

                string clientModelsID = string.Empty;
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
                {
                    if (model is IDataDrivenClientModel)
                    {
                        clientModelsID = model.ID;
                        break;
                    }
                }
                // The root decides where the activity goes: a root of the client model goes to
                // client history, a case descriptor goes to case history, and any other root gets
                // no activity entry.
                if (string.Compare(rootInfo.ModelId, clientModelsID, true) == 0)
                {
                    LogToClientActivity(rootInfo as IClientInfoDescriptor, message, user);
                }
                else if (rootInfo is ICaseInfoDescriptor)
                {
                    LogToMatterActivity(rootInfo, message, user);
                }
            }
            catch (Exception e)
            {
                //don't want to block the caller 
                CMSLogger.Logger.Error(e);
            }
        }

        private void LogToClientActivity(IClientInfoDescriptor clientDes, string message, IUserInfo userInfo)
        {
            // Client history takes the client ID from the descriptor and only the ID of the user.
            ClientHistoryInfo clientHistoryInfo = new ClientHistoryInfo(message, CMS.Business.Util.DateTimeUtil.CurrentUtcTime);
            clientHistoryInfo.ClientId = clientDes.ID;
            clientHistoryInfo.UserId = userInfo.ID;
            clientHistorySession.AddClientHistory(clientHistoryInfo);
        }

        private void LogToMatterActivity(IDDInfoDescriptor infoDes, string message, IUserInfo userInfo)
        {
            // Case history takes the case ID from the descriptor and the whole user object.
            CaseHistoryInfo caseHistoryInfo = new CaseHistoryInfo(message, CMS.Business.Util.DateTimeUtil.CurrentUtcTime);
            caseHistoryInfo.CaseId = infoDes.ID;
            caseHistoryInfo.User = userInfo;
            caseHistorySession.AddCaseHistory(caseHistoryInfo);
        }
    }
}
