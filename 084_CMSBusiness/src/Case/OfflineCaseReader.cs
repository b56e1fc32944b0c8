/*
 * Parses an offline client XML file back into an OfflineData object, walking the elements in
 * document order and passing each one by name to a helper. The helpers share the result object and
 * the case read last. A Client element must come before any Case, because each case takes its
 * client ID from data.Client. Category and Document elements are attached to the most recent case,
 * so they must follow it. An error inside a helper is logged and reading goes on, while an error
 * outside the helpers makes Read return null.
 */
using System;
using System.Xml;

using CMS.Config;
using CMS.Ui;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Case;
using CMS.Business.Archive;
using CMS.Business.Relations;

namespace CMS.Business.Case
{
    /// <summary>
    /// Represents a reader for offline case data exchange document.
    /// </summary>
    public class OfflineCaseReader
    {
        /// <summary>
        /// Shared instance created by the static initializer; the reader keeps no fields, so each
        /// Read call works only with its own locals.
        /// </summary>
        public static OfflineCaseReader Instance
        {
            get
            {
                return _instance;
            }

        }

        /// <summary>
        /// Read the offline file passed.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public OfflineData Read(string filename)
        {
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(filename);
                // With DTDs prohibited, a file containing a DTD makes the reader throw, so Read
                // returns null; skipping whitespace keeps the writer's indentation out of the
                // loop.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                OfflineData retVal = new OfflineData();
                // Stays null until a Case element is met, so a Category or Document that comes
                // before any Case fails inside its helper and is only logged.
                CaseInfo caseInfo = null;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        // Only start elements are dispatched; end tags and other node types fall
                        // through.
                        case XmlNodeType.Element:
                            switch (reader.Name)
                            {
                                case "Client" :
                                    ReadClient(ref reader, ref retVal);
                                    break;

                                case "Case":
                                    ReadCase(ref reader, ref retVal, out caseInfo);
                                    break;

                                case "Category":
                                    ReadCategory(ref reader, ref retVal, caseInfo);
                                    break;

                                case "Document":
                                    ReadDocument(ref reader, ref retVal, caseInfo);
                                    break;

                                case "CaseData" :
                                    ReadCaseData(ref reader, ref caseInfo);
                                    break;

                                default :
                                    CMSLogger.Logger.Error("Doing nothing [" + reader.Name + "]");
                                    break;
                            }
                            break;
                    }
                }
                reader.Close();
                return retVal;
            }
            catch (Exception e)
            {
                // Close is wrapped so that an error while closing, including reader still being
                // null because the constructor failed, does not replace the original exception
                // that is logged next.
                try
                {
                    reader.Close();
                }
                catch (Exception )
                {
                }

                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        public OfflineCaseReader() { }

        // ###############################
        // Private helper functions
        // ###############################

        private void ReadClient(ref XmlTextReader reader, ref OfflineData data)
        {
            // Remains -1 in the log message when the ID cannot be read.
            int infoId = -1;
            try
            {
                
                // Read the attributes and data
                OfflineClientDataDrivenModel client = new OfflineClientDataDrivenModel();
                // The model gets a single ID role and attribute so that FromXML has a slot to
                // fill; the ID is then parsed from that slot's string value, so a non-numeric
                // value throws and leaves data.Client unset.
                client.AttributeRoles.Add("ID", "ID");
                DummyDataDrivenAttributeModel attribute = new DummyDataDrivenAttributeModel();
                attribute.Name = "ID";
                client.AttributeModels.Add(attribute);
                IClientInfo clientInfo = new ClientInfo(client, true, false);
                (clientInfo as ClientInfo).FromXML(reader);
                clientInfo.ID = infoId = int.Parse(clientInfo[client.AttributeRoles["ID"]].Value as string);
                data.Client = clientInfo;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(String.Format("Failed to read offline client with id {0}", infoId), e);
            }
        }

        private void ReadCase(ref XmlTextReader reader, ref OfflineData data, out CaseInfo caseInfo)
        {
            int infoId = -1;
            try
            {
                string caseCategory = reader["CaseCategory"]; ;
                string caseInstance = reader["CaseInstance"];

                caseInfo = new GenericCaseInfo();
                caseInfo.FromXML(reader);
                infoId = caseInfo.ID;
                // Links the case to the client read earlier; this throws when no Client element
                // came before the Case.
                caseInfo.ClientId = data.Client.ID;
                data.AddCase(caseInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(String.Format("Failed to read offline case with id {0}", infoId), e);
                // The out parameter must be assigned on every path; this fallback object is not
                // added to data.
                caseInfo = new GenericCaseInfo();
            }
        }
            
        /// <summary>
        /// Nothing is consumed, so the reader stays on the CaseData start tag and its content is
        /// still visited by the loop in Read.
        /// </summary>
        private void ReadCaseData(ref XmlTextReader reader, ref CaseInfo caseInfo)
        {
            //do nothing since we really don't need this info here.
        }

        private void ReadCategory(ref XmlTextReader reader, ref OfflineData data, CaseInfo caseInfo)
        {
            string categoryName = string.Empty;
            try
            {
                categoryName = reader["CategoryName"];
                // Registers the category under the current case with an empty list, which
                // AddDocument needs later; a category name repeated within one case makes
                // Dictionary.Add throw, which is logged here.
                data.AddCategory(caseInfo, categoryName);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(String.Format("Failed to read offline category with name {0}", categoryName), e);
            }
        }

        private void ReadDocument(ref XmlTextReader reader, ref OfflineData data, CaseInfo caseInfo)
        {
            string documentName = string.Empty ;
            int infoId = -1 ;

            try
            {
                documentName = reader[OfflineReaderConstants.DOCUMENT_NAME];
                // int.Parse throws on a missing or non-numeric ID, while Convert.ToInt32 below
                // turns a missing owner or version into 0.
                infoId = int.Parse (reader[OfflineReaderConstants.DOCUMENT_ID]);
                string documentCategory = reader[OfflineReaderConstants.DOCUMENT_CATEGORY];
                int caseId = caseInfo.ID;
                int clientId = caseInfo.ClientId;

                // OfflineCaseWriter writes these dates as local times with the same DATE_FORMAT
                // provider, so they are parsed with it and converted back to UTC.
                DateTime createDate = DateTimeUtil.AsUtcDt(DateTime.Parse(reader[OfflineReaderConstants.DOCUMENT_CREATED], DateTimeUtil.DATE_FORMAT));
                DateTime modifyDate = DateTimeUtil.AsUtcDt(DateTime.Parse(reader[OfflineReaderConstants.DOCUMENT_MODIFIED], DateTimeUtil.DATE_FORMAT));
                int docOwner = Convert.ToInt32(reader[OfflineReaderConstants.DOCUMENT_OWNER]);
                int docVersion;
                // The latest document comes out of the Latest Revision tag
                docVersion = Convert.ToInt32(reader[OfflineReaderConstants.DOCUMENT_VERSION]);

                // Fields the offline file does not carry are filled with fixed placeholders such
                // as -1, 0 and empty strings; the final true marks the document as offline.
                IDocumentInfo documentInfo = new DocumentInfo(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT),
                                    infoId,
                                    0, // pending id
                                    -1, // pending type
                                    documentName,
                                    clientId,
                                    caseId,
                                    -1, // pending activity
                                    createDate,
                                    modifyDate,
                                    docOwner,
                                    -1, //creatorUserId
                                    -1, //readOnlyUserId
                                    string.Empty, // default constr modifier
                                    -1, // folder id
                                    string.Empty, // category path
                                    docVersion,
                                    0, // folderId for a shortcut, 0 by default
                                    null, // acl
                                    true // indicates that this document is offline 
                                    );

                // Fails and is logged when the category was not declared by an earlier Category
                // element of this case.
                data.AddDocument(caseInfo, documentInfo, documentCategory);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(
                    String.Format("Failed to read offline document with name {0} and id {1}", documentName, infoId), e);
            }
        }

        // ################################
        // Private member variables
        // ################################

        /// <summary>
        /// The one and only instance of the reader.
        /// </summary>
        private static OfflineCaseReader _instance = new OfflineCaseReader();
    }
}
