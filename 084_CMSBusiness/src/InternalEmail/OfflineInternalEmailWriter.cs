using System;
using System.Collections;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Text;

using CMS.Business.Util; 
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Ui;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;


namespace CMS.Business.InternalEmail
{
	/// <summary>
	/// Encapsulates functionality for writing offline internalemails.xml 
	/// </summary>
	public class OfflineInternalEmailWriter
	{
        /// <summary>
        /// Gets an instance of the writer
        /// </summary>
        public static OfflineInternalEmailWriter Instance
        {
            get { return _instance; }
        }
        
        InternalEmailMgmtSession _internalEmailMgmtSession = null;
        CaseMgmtSession _caseMgmtSession = null;
        UserMgmtSession _userMgmtSession = null;

        /// <summary>
        /// Private: use Instance. Sessions are resolved once, when the type is first used.
        /// </summary>
        OfflineInternalEmailWriter() 
        {
            _internalEmailMgmtSession = (InternalEmailMgmtSession)SessionResolver.Resolve(typeof(InternalEmailMgmtSession), "InternalEmailMgmtSession");
            _caseMgmtSession =  (CaseMgmtSession)SessionResolver.Resolve(typeof(CaseMgmtSession), "CaseMgmtSession");
            _userMgmtSession = (UserMgmtSession)SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession");
        }

        /// <summary>
        /// Write engine for internal emails
        /// </summary>
        public void Refresh(IUserInfo userInfo)
        {
            //Get the list of internal emails in the inbox for user
            InternalEmailIterator iter = _internalEmailMgmtSession.FindEmailsSentToUserInFolder(InternalEmailInfo.INBOX_FOLDER_NAME, userInfo);
            ArrayList internalEmails = iter.GetNext(100);
            ArrayList internalEmailInfos = new ArrayList();
            while(internalEmails.Count != 0)
            {
                internalEmailInfos.AddRange(internalEmails);
                internalEmails = iter.GetNext(100);
            }
            // The iterator is released before any file work so it is not held during downloads.
            iter.Release();
            iter = null;

            //Set the up the writer internalemails.xml
            string offlineFilename = GetOfflineFilename();
            // UTF-16 output; the reader detects the encoding from the byte order mark.
            XmlTextWriter writer = new XmlTextWriter(offlineFilename, Encoding.Unicode);
            
            try
            {
                //Write cool readable xml
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartElement("InternalEmails");
                            
                //Loop and write all the internal emails
                foreach(InternalEmailInfo internalEmail in internalEmailInfos) 
                {
                    WriteInternalEmail(internalEmail, ref writer);
                }
                    
                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
            }
	    }

        /// <summary>
        /// Sub write engine looks up associated case information and retrieves the
        /// associated documents.
        /// </summary>
        /// <param name="internalEmail">internal email for the current case</param>
        /// <param name="writer">xml writer</param>
        private void WriteInternalEmail(InternalEmailInfo internalEmail, ref XmlTextWriter writer)
        {           
            //Skip if the document doesn't exist
            IDocumentInfo document = DocumentMgmtSessionSingleton.SiteSession.GetDocument(internalEmail.Document.ID);
            if(document == null)
                return;
            
            //Add case information
            ICaseInfo caseInfo = _caseMgmtSession.GetCaseByCaseID(internalEmail.Document.InfoID); 
            if(caseInfo==null) //No case?? skip
                return;
            
            //Write the internal email data
            writer.WriteStartElement("InternalEmail");
            // ClientName is not written, so the reader's ClientName comes back null.
            writer.WriteAttributeString(OfflineReaderConstants.CASE_NAME, caseInfo.Name);
            writer.WriteAttributeString(OfflineReaderConstants.CLIENT_ID, caseInfo.ClientId.ToString());
            writer.WriteAttributeString(OfflineReaderConstants.CASE_ID, caseInfo.ID.ToString());
            writer.WriteAttributeString(OfflineReaderConstants.DOCUMENT_NAME, document.Name);
            writer.WriteAttributeString(OfflineReaderConstants.DOCUMENT_ID, document.ID.ToString());
            writer.WriteAttributeString(OfflineReaderConstants.DAY, DateTimeUtil.ToDecimal(internalEmail.Day).ToString());
            writer.WriteAttributeString(OfflineReaderConstants.FOLDER, internalEmail.Folder);
            writer.WriteAttributeString(OfflineReaderConstants.MEMO, internalEmail.Memo);
            writer.WriteAttributeString(OfflineReaderConstants.DOCUMENT_VERSION, internalEmail.Document.Version.ToString());
            writer.WriteEndElement();
            
            //Download attachment
            DocumentController.DownloadDocument(document, null);
        }

        /// <summary>
        /// Computes the physical path to the internal emails xml file
        /// </summary>
        /// <returns>Physical path to internal emails xml file</returns>
        private string GetOfflineFilename()
        {
            StringBuilder strBuff = new StringBuilder();

            strBuff.Append(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            //Sanity
            strBuff.Append("\\InternalEmail\\");
            // Created here so the writer can open the file.
            if(!Directory.Exists(strBuff.ToString()))
                Directory.CreateDirectory(strBuff.ToString());

            //File 
            strBuff.Append("internalemails.xml");
            //Just delete it
            if(File.Exists(strBuff.ToString()))
                File.Delete(strBuff.ToString());

            return strBuff.ToString();
        }

        private static OfflineInternalEmailWriter _instance = new OfflineInternalEmailWriter();
	}
}
