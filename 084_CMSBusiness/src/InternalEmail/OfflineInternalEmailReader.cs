using System;
using System.Collections;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Text;

using CMS.Business.Util; 
using CMS.Config;
using CMS.Business.Case;
using CMS.Ui;

namespace CMS.Business.InternalEmail
{
	/// <summary>
	/// OfflineInternalEmailReader gets the list of internal emails from an offline
    /// directory and spits out an Array List of InternalEmailData objects
	/// </summary>
	public class OfflineInternalEmailReader
	{
        /// <summary>
        /// Gets an instance of the reader
        /// </summary>
        public static OfflineInternalEmailReader Instance
        {
            get { return _instance; }
        }

        public OfflineInternalEmailReader() { }

        /// <summary>
        /// Read engine
        /// </summary>
        /// <returns>ArrayList containing InternalEmailData objects</returns>
        public ArrayList Read()
        {
            // Null means the folder or file is absent, which yields an empty list, not an error.
            string offlineFilename = GetOfflineFilename();
            
            if(offlineFilename==null || offlineFilename.Length==0)
                return new ArrayList();
                        
            //Set up the reader on internalemails.xml 
            XmlTextReader reader = new XmlTextReader(offlineFilename);
            // No resolver, so external entities and DTDs in the file are not fetched.
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.None;
            ArrayList internalEmails = new ArrayList();

            //Begin reading and populating the internal emails
            while(reader.Read())
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    // The InternalEmails root and any other element fall to default and are logged
                    // as errors; only InternalEmail elements are read.
                    switch(reader.Name)
                    {
                        case "InternalEmail":
                            ReadInternalEmail(ref reader, internalEmails);
                            break;
                        
                        default:
                            CMSLogger.Logger.Error("Doing nothing [" + reader.Name + "]");
                            break;
                    }
                }
            }

            // Not reached if parsing throws, so the file stays open until collected.
            reader.Close();
            return internalEmails;
        }

        /// <summary>
        /// Extracts the information inside an Internal Email node 
        /// </summary>
        /// <param name="reader">xml reader</param>
        /// <param name="internalEmails">Array List of internal emails</param>
        private void ReadInternalEmail(ref XmlTextReader reader, ArrayList internalEmails)
        {
            //Don't add deleted emails
            string folder = reader[OfflineReaderConstants.FOLDER];
            if("Inbox".CompareTo(folder)!=0)
                return;

            InternalEmailData data = new InternalEmailData();
            data.ClientName = reader[OfflineReaderConstants.CLIENT_NAME];
            data.CaseName = reader[OfflineReaderConstants.CASE_NAME];
            // A missing id attribute converts to 0, a non-numeric one throws and aborts the whole
            // Read.
            data.ClientID = Convert.ToInt32(reader[OfflineReaderConstants.CLIENT_ID]);
            data.CaseID = Convert.ToInt32(reader[OfflineReaderConstants.CASE_ID]);
            
            data.DocumentName = reader[OfflineReaderConstants.DOCUMENT_NAME];
            data.DocumentID = Convert.ToInt32(reader[OfflineReaderConstants.DOCUMENT_ID]);
            data.DocumentVersion = Convert.ToInt32(reader[OfflineReaderConstants.DOCUMENT_VERSION]);
            
            // Day is stored as a decimal from DateTimeUtil.ToDecimal; without it the construction
            // time is kept.
            string day = reader[OfflineReaderConstants.DAY];
            if(day!=null)
                data.Day = DateTimeUtil.ToDateTime(Convert.ToDecimal(day));

            data.Folder = reader[OfflineReaderConstants.FOLDER];
            data.Memo = reader[OfflineReaderConstants.MEMO];
            
            internalEmails.Add(data);
        }

        /// <summary>
        /// Computes the physical path to the internal emails xml file
        /// </summary>
        /// <returns>Physical path to internal emails xml file</returns>
        private string GetOfflineFilename()
        {
            StringBuilder strBuff = new StringBuilder();

            strBuff.Append(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            // The work area root setting is used as given, so it must not end with a backslash.
            strBuff.Append("\\InternalEmail\\");
            if(!Directory.Exists(strBuff.ToString()))
                return null;
            strBuff.Append("internalemails.xml");
            
            if(!File.Exists(strBuff.ToString()))
                return null;

            return strBuff.ToString();
        }

        private static OfflineInternalEmailReader _instance = new OfflineInternalEmailReader();
	}
}
