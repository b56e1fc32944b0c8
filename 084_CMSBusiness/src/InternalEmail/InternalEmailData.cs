/*
 * Carries one offline internal email record as the reader rebuilds it from XML attributes, so the
 * whole record travels as one object instead of many parameters.
 */
using System;

using CMS.Business.Util;

namespace CMS.Business.InternalEmail
{
    /// <summary>
    /// This class encapsulates the data read from file.  It helps eliminate
    /// the need to pass as many params to deserialize methods for internal emails
    /// </summary>
    public class InternalEmailData
    {
        public InternalEmailData()
        {
        }

        public string ClientName
        {
            get { return clientName; }
            set { clientName = value; }
        }

        public string CaseName
        {
            get { return caseName; }
            set { caseName = value; }
        }

        public int ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }

        public int CaseID
        {
            get { return caseID; }
            set { caseID = value; }
        }

        public string DocumentName
        {
            get { return documentName; }
            set { documentName = value; }
        }

        public int DocumentID
        {
            get { return documentID; }
            set { documentID = value; }
        }

        public DateTime Day
        {
            get { return day; }
            // Every stored date is normalised to UTC through DateTimeUtil.ToUtcDT, whatever kind
            // of date the caller passes.
            set { day = DateTimeUtil.ToUtcDT(value); }
        }

        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        public string Memo
        {
            get { return memo; }
            set { memo = value; }
        }

        public int DocumentVersion
        {
            get { return documentVersion; }
            set { documentVersion = value; }
        }

        //Private stuff
        string clientName = string.Empty;
        /// <summary>
        /// Strings start empty, but the reader assigns attribute values straight in, so a missing
        /// attribute leaves null.
        /// </summary>
        string caseName = string.Empty;
        /// <summary>
        /// The -1 defaults mark ids that were never set, but the reader assigns them with
        /// Convert.ToInt32, which turns a missing attribute into 0, not -1.
        /// </summary>
        int clientID = -1;
        int caseID = -1;

        string documentName = string.Empty;
        int documentID = -1;
        /// <summary>
        /// Defaults to the time of construction, and the reader overwrites it only when a Day
        /// attribute is present.
        /// </summary>
        DateTime day = DateTime.UtcNow;
        string folder = string.Empty;
        string memo = string.Empty;
        int documentVersion = -1;
    }
}
