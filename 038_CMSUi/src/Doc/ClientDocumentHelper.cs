using System;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Doc;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Domain;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Data.Archive;
using System.Linq;

namespace CMS.Ui.Doc
{
    /// <summary>
    /// Contains helper methods for document operations.
    /// </summary>
    public static class ClientDocumentHelper
    {

        #region FileSetId

        /// <summary>
        /// A case descriptor gives its client ID. Any other descriptor gives its own ID.
        /// </summary>
        public static int GetFsId(IDDInfoDescriptor infoDes)
        {
            //a case may be passed directly instead of its parent id, so use the case's client id
            if(infoDes is ICaseInfoDescriptor)
            {
                return (infoDes as ICaseInfoDescriptor).ClientId;
            }
            else
            {
                return infoDes.ID;
            }
        }

        /// <summary>
        /// The descriptor overload is preferred to avoid an extra session call to get the descriptor from the id.
        /// </summary>
        /// <param name="infoId"></param>
        /// <returns></returns>
        public static int GetFsId(int infoId)
        {
            try
            {
                ICaseInfoDescriptor ddinfoDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);

                if (ddinfoDes != null)
                {
                    return ddinfoDes.ClientId;
                }
                else
                {
                    return infoId;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return DocumentDataManager.INVALID_FSID;
            }
        }

        #endregion

        /// <summary>
        /// Gets list of documents which have child documents
        /// </summary>
        /// <param name="docList"></param> - list of documents
        /// <returns>Dictionary of parent documents and their corresponding child documents, key - parent document and value - list of child documents.</returns>
        public static Dictionary<IDocumentInfo, List<IDocumentInfo>> GetParentDocuments(List<IDocumentInfo> docList)
        {
            // Returns only top-level parents. A document that is a child of another listed
            // document is removed as a key, though it stays in its parent's child list.
            try
            {
                if(docList ==null || docList.Count == 0){
                    return new Dictionary<IDocumentInfo, List<IDocumentInfo>>();
                }
                Dictionary<int, IDocumentInfo> docDict = new Dictionary<int, IDocumentInfo>();

                foreach(IDocumentInfo doc in docList){
                    // If an ID appears more than once, the last entry wins.
                    docDict[doc.ID] = doc;
                }

                Dictionary<int, List<IDocumentInfo>> parentChildDictAll = new Dictionary<int, List<IDocumentInfo>>();
                Dictionary<int, List<IDocumentInfo>> parentChildDictOnlyParent = new Dictionary<int, List<IDocumentInfo>>();
                foreach (IDocumentInfo doc in docList)
                {
                    List<IDocumentInfo> childDocs = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(doc.ID, true);

                    // Only a null child list is skipped. An empty list still makes the document an
                    // entry in the result.
                    if (childDocs == null)
                        continue;

                    parentChildDictAll[doc.ID] = childDocs;
                    parentChildDictOnlyParent[doc.ID] = childDocs;
                    
                }

                //for every parent we got the child, we have to check the childs of these childs are in the parentChild dictionary. 
                //If so those child should not be considered as a parent
                foreach (int parentId in parentChildDictAll.Keys)
                {
                    List<IDocumentInfo> childDocs = parentChildDictAll[parentId];
                    if (childDocs == null)
                        continue;

                    foreach (IDocumentInfo childDoc in childDocs)
                    {
                        if (parentChildDictOnlyParent.ContainsKey(childDoc.ID))
                            parentChildDictOnlyParent.Remove(childDoc.ID);
                    }
                }


                Dictionary<IDocumentInfo, List<IDocumentInfo>>  parentChildDict = new Dictionary<IDocumentInfo, List<IDocumentInfo>>();
                foreach(int parentId in parentChildDictOnlyParent.Keys){
                    IDocumentInfo parentDoc = docDict[parentId];
                    List<IDocumentInfo> childInfos = parentChildDictOnlyParent[parentId];

                    parentChildDict[parentDoc] = childInfos;
                    
                }
                return parentChildDict;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Logs and then rethrows. Using "throw e" resets the stack trace.
                throw e;                
            }            
        }        
    }
}
