/*
 * Holds one client's offline content as a nested map from case to category name to document list,
 * and builds the paths of the client's offline XML file and of its dirty marker. The reader fills
 * the map in document order through AddCase, AddCategory and AddDocument, so a case must be added
 * before its categories and a category before its documents. The writer and the updater walk
 * ClientCases with the same nesting. Both path builders use one naming scheme, so a client's
 * marker differs from its offline file only by the Dirty folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using CMS.Config;
using CMS.Business;
using CMS.Ui;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.Archive;
using CMS.Business.Relations;
using CMS.Business.Security.Shared;


namespace CMS.Business.Case
{
    /// <summary>
    /// Represents the entire offline data for a particular client.
    /// </summary>
    public class OfflineData
    {
        /// <summary>
        /// return the name of the offline data corresponding to this client
        /// </summary>
        /// <param name="clientInfo"></param>
        /// <returns></returns>
        public static string GetFilename(IClientInfo clientInfo)
        {
            // The configured root is created before the name is built, so the returned path can be
            // written to directly.
            Directory.CreateDirectory(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            StringBuilder retVal = new StringBuilder();
            // The root is concatenated with no separator, so the setting must end with one; for
            // root C:\Off\, ID 42 and name Acme this yields C:\Off\(42)Acme.xml, and the ID prefix
            // keeps two clients whose validated names match in separate files.
            retVal.Append(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            retVal.Append("(");
            retVal.Append(clientInfo.ID);
            retVal.Append(")");
            retVal.Append(OfflineArchiveHelper.Instance.ValidateDocumentName(clientInfo.Name));
            retVal.Append(".xml");
            return retVal.ToString();
        }

        /// <summary>
        /// return the name of the offline dirty data corresponding to this client
        /// </summary>
        /// <param name="clientInfo"></param>
        /// <returns></returns>
        public static string GetDirtyFilename(IClientInfo clientInfo)
        {
            if (!Directory.Exists(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]))
            {
                Directory.CreateDirectory(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            }
            StringBuilder retVal = new StringBuilder();
            retVal.Append(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);
            // The marker uses the same file name under the root followed by \Dirty\;
            // OfflineCaseUpdater finds the matching offline file by removing that segment.
            retVal.Append(@"\Dirty\");
            Directory.CreateDirectory(retVal.ToString());
            retVal.Append("(");
            retVal.Append(clientInfo.ID);
            retVal.Append(")");
            retVal.Append(OfflineArchiveHelper.Instance.ValidateDocumentName(clientInfo.Name));
            retVal.Append(".xml");
            return retVal.ToString();
        }

        /// <summary>
        /// The client this offline data corresoponds to.
        /// </summary>
        public IClientInfo Client
        {
            get
            {
                return _clientInfo;
            }
            set
            {
                _clientInfo = value;
            }
        }

        /// <summary>
        /// Case caches for this client.
        /// </summary>
        public Dictionary<CaseInfo, Dictionary<string, List<IDocumentInfo>>> ClientCases
        {
            get
            {
                return _clientCases;
            }
            // Replacing the map discards every case added so far.
            set
            {
                _clientCases = value;
            }
        }


        /// <summary>
        /// cache the case info
        /// </summary>
        /// <param name="caseInfo"></param>
        public void AddCase(CaseInfo caseInfo)
        {
            // Dictionary.Add throws ArgumentException when the same case is added twice; ReadCase
            // catches and logs it.
            _clientCases.Add(caseInfo, new Dictionary<string, List<IDocumentInfo>>());
        }

        /// <summary>
        /// cachr the case category
        /// </summary>
        /// <param name="caseInfo"></param>
        /// <param name="category"></param>
        public void AddCategory(CaseInfo caseInfo, string category)
        {
            // The indexer throws KeyNotFoundException for a case that was never added, so the null
            // check only covers a case stored with a null map.
            Dictionary<string, List<IDocumentInfo>> categoryDictionary = _clientCases[caseInfo];
            if (categoryDictionary == null)
            {
                CMSLogger.Logger.Error("Case not cached");
                return;
            }
            // A category name already present in this case makes Add throw.
            categoryDictionary.Add(category, new List<IDocumentInfo>());
        }

        /// <summary>
        /// Searches every category of the case for a document whose name matches, ignoring case
        /// under the current culture; the first match ends both loops.
        /// </summary>
        public bool ContainsDocument(CaseInfo caseInfo, IDocumentInfo documentInfo)
        {
            Dictionary<string, List<IDocumentInfo>> categoryDictionary = _clientCases[caseInfo];
            if (categoryDictionary == null)
            {
                CMSLogger.Logger.Error("Case not cached");
                return false;
            }
            bool found = false;
            foreach (string category in categoryDictionary.Keys)
            {
                List<IDocumentInfo> documents = categoryDictionary[category];
                // A null list ends the search with false, even if a later category holds the
                // document.
                if (documents == null)
                {
                    CMSLogger.Logger.Error("Corrupt document cache");
                    return false;
                }
                foreach (IDocumentInfo document in documents)
                {
                    if (System.Collections.CaseInsensitiveComparer.Default.Compare(document.Name,  documentInfo.Name) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// cache the document info
        /// </summary>
        /// <param name="caseInfo"></param>
        /// <param name="documentInfo"></param>
        /// <param name="documentCategory"></param>
        public void AddDocument(CaseInfo caseInfo, IDocumentInfo documentInfo, string documentCategory)
        {
            Dictionary<string, List<IDocumentInfo>> categoryDictionary = _clientCases[caseInfo];
            if (categoryDictionary == null)
            {
                CMSLogger.Logger.Error("Case not cached");
                return;
            }
            // The category must have been added through AddCategory; a name that was never added
            // makes the indexer throw before the null check is reached.
            List<IDocumentInfo> documentList = categoryDictionary[documentCategory];
            if (documentList == null)
            {
                CMSLogger.Logger.Error("Case Category not cached");
                return;
            }
            documentList.Add(documentInfo);

        }
        /// <summary>
        /// Unlike ContainsDocument, names are compared case-sensitively here, so a name that
        /// differs only in case is not removed.
        /// </summary>
        public void RemoveDocument(CaseInfo caseInfo, IDocumentInfo documentInfo)
        {
            Dictionary<string, List<IDocumentInfo>> categoryDictionary = _clientCases[caseInfo];
            if (categoryDictionary == null)
            {
                CMSLogger.Logger.Error("Case not cached");
                return;
            }
            // Every category of the case is searched, and the first document with a matching
            // name is removed.
            foreach (List<IDocumentInfo> documentList in categoryDictionary.Values)
            {
                if (documentList == null)
                {
                    CMSLogger.Logger.Error("Case Category not cached");
                    return;
                }
                foreach (IDocumentInfo document in documentList)
                {
                    if (document.Name.Equals(documentInfo.Name))
                    {
                        // Removing inside the foreach works only because the method returns right
                        // away; going on with the loop would make the enumerator throw.
                        documentList.Remove(document);
                        return;
                    }
                }
            }

        }

        // ################################
        // Private member variables
        // ################################

        /// <summary>
        /// The client this offline data corresponds to.
        /// </summary>
        private IClientInfo _clientInfo = null;

        /// <summary>
        /// Clients Cases and documents.
        /// </summary>
        private Dictionary<CaseInfo, Dictionary<string, List<IDocumentInfo>>> _clientCases = new Dictionary<CaseInfo, Dictionary<string, List<IDocumentInfo>>>();

        private string _documentCategory = string.Empty;

    }
}
