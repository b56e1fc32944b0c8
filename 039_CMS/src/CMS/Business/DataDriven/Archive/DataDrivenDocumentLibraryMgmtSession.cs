/*
 * Declares the contract for managing document libraries as data-driven records. A user creates,
 * updates and deletes them. They can be found by key, by name or all together. The contract also
 * reads and writes tag layouts for each document and exposes a linked workflow session.
 * IDocumentLibraryInfo adds library flags and owners to the shared data-driven record, and the
 * descriptor adds only the feature flag.
 */
using System;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Doc;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven.Archive
{
  
    public interface IDataDrivenDocumentLibraryMgmtSession
    {
        Boolean Ping();

        IDocumentLibraryInfo MakeDocumentLibraryInstance();
        /// <summary>
        /// The info is passed by ref so the implementation can replace the caller's reference.
        /// </summary>
        Boolean Create(ref IDocumentLibraryInfo documentLibraryInfo, IUserInfo userInfo);
        Boolean Delete(Int32 documentLibraryId, IUserInfo userInfo);
        Boolean Update(IDocumentLibraryInfo documentLibraryInfo, IUserInfo userInfo);

        IDocumentInfo FindLibraryDocumentByPath(string path);
        
        List<byte[]> FindDocumentTagLayouts(List<int> documentIds);

        bool SetDocumentTagLayout(int documentId, byte[] layout);
        IDocumentLibraryInfo FindByPrimaryKey(Int32 infoId);
        List<IDocumentLibraryInfo> FindByName(String name);
        List<IDocumentLibraryInfo> FindAll();

        List<IDocumentLibraryInfoDescriptor> FindAllDescriptors();

        Int32[] GetLibraryIds();

        IWorkflowLinkMgmtSession WorkFlowSession { get; }
    }

    public interface IDocumentLibraryInfo : IDataDrivenInfo
    {
        bool HasTags { get; set; }

        bool IsPublic { get; set; }

        bool IsFeature { get; set; }

        List<UserRoleInfo> Owners { get; set; }
    }

    public interface IDocumentLibraryInfoDescriptor : IDDInfoDescriptor
    {
        bool IsFeature { get; }
    }
}
