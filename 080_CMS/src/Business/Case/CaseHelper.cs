/*
 * Deletes every document that the document-management session returns for a case, and when
 * deletion is set it first makes the given user the owner of each document. It returns without
 * doing anything if the case is null, if its ID is InfoBase.INVALID_ID, or if no document session
 * can be resolved.
 */
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using Document = CMS.Business.Doc.IDocumentInfo;

namespace CMS.Business.Case
{
	public class CaseHelper
	{
		public CaseHelper()
		{
		}

		public static void CleanArchive(CaseInfo caseInfo, IUserInfo userInfo, bool deletion = false)
		{
			if(caseInfo == null || caseInfo.ID == InfoBase.INVALID_ID)
			{
				return;
			}

			IDocumentMgmtSession docConn = (IDocumentMgmtSession)SessionResolver.Resolve(typeof(IDocumentMgmtSession), DocumentMgmtSessionName.NAME);
			if(docConn == null)
			{
				return;
			}

			// Only the case ID comes from caseInfo; every other descriptor argument is a constant.
			var clientDescriptor = new CaseInfoDescriptor(string.Empty, caseInfo.ID, -1, string.Empty, string.Empty, false); 

			List<Document> docList = docConn.GetDocuments(clientDescriptor);
			for(int i = 0; i < docList.Count; i++)
			{
				IDocumentInfo doc = docList[i];
				// userInfo is read only when deletion is true, so a null user passes when deletion
				// is false.
				if(deletion) doc.Owner = userInfo.ID;
				docConn.Delete(doc);
			}
		}
	}
}
