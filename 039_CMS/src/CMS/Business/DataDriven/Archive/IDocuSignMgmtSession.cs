/*
 * Declares the DocuSign integration contract. Connection settings are exposed as properties, and
 * the configuration can be loaded and saved. Documents can be sent to recipients for signing, and
 * the private API key and consent state can be managed.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven.Archive
{
    public interface IDocuSignMgmtSession
    {
        Boolean DocuSignEnabled { get; set; }
        string AccountId { get; set; }
        string AppIntegrationKey { get; set; }
        string UserApiKey { get; set; }
        string UserMailAddress { get; set; }
        string RedirectUrl { get; set; }
        string BaseURI { get; set; }
        /// <summary>
        /// Returns every setting through ref parameters in one call, including a test-mode flag
        /// that has no matching property.
        /// </summary>
        void GetDocuSignConfiguration(ref bool enabled, ref string accountID, ref string integrationId, ref string apiUserName, ref string senderMail, ref string redirectUrl, ref bool docusignTestMode, ref string baseURI);
        void SaveDocuSignConfiguration(Dictionary<string, string> docuSignSettings);
        void LoadDocuSignConfiguration();
        void SendToDocuSign(Int32[] documentIDs, List<string> names, List<string> emails, List<Nullable<Int32>> order, int LoggedOnUserID, List<string> ccNames, List<string> ccEmails);
        void UpdateDocuSignPrivateAPIKey(string APIKey);
        Boolean HasConsent();
        Boolean EmptyPrivateAPIKey();
        Dictionary<String, DateTime> GetLastDocuSignPrivateRSAKey();
    }

}
