/*
 * Declares the operations on undertakings: checks by case or document, adding, updating and
 * deleting undertaking documents, and lookups, filters and a not-complied-with count by info ID
 * and model ID.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Undertaking.Shared
{
	public interface IUndertakingMgmtSession
	{
		bool IsUndertakingHeld(int caseId);
		bool IsUndertakingCompliedWith(int documentId);
		bool ContainsUndertaking(int documentId);        
		/// <summary>
		/// The info is passed by reference so that an implementation can replace the caller's
		/// object.
		/// </summary>
		bool AddDocumentToUndertaking(ref IDataDrivenInfo info, IUserInfo userInfo);
		bool UpdateUndertaking(IDataDrivenInfo info, IUserInfo userInfo);
		IUndertakingDescriptor UpdateUndertakingdescriptor(IDataDrivenInfo info, IUserInfo userInfo);
		bool DeleteUndertakingDocument(IDataDrivenInfo info, IUserInfo userInfo);	
		IDataDrivenInfo GetUndertaking(int documentId);
		List<IUndertakingDescriptor> GetUndertakings();
		List<IUndertakingDescriptor> FilterOnStatus(string status);
		List<IUndertakingDescriptor> GetUndertakings(int infoId, string modelId);
		IUndertakingDescriptor GetUndertaking(int infoId, int docInfoId, string modelId);
		Int32 GetNotCompliedWithCount(int infoId, string modelId);
	}
}
