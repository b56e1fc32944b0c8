/*
 * Defines lightweight serializable descriptors that carry an object's id, model identifier and
 * name, plus an optional access list and summary attributes, without the full object. The abstract
 * base holds these shared values and bases equality and hashing on the id alone. Each subclass
 * either fixes the model identifier, copies it from a source object or leaves it empty. Subclasses
 * add only the few extra values their kind needs, such as a client's closed flag and reference or
 * a case's client id. Several subclasses can be built either from a full info object or from raw
 * values.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc.Folder;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Diary;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Base type for descriptors that are used to serilialize only
    /// id and name for any code of particular type, e.g. Client.
    /// </summary>
    [Serializable]
    public abstract class ADDInfoDescriptor : IDDInfoDescriptor
    {
        public int ID 
        {
            get { return id; }
            set { id = value; }
        }

        public string ModelId 
        {
            get { return ddModelId; }
            set { ddModelId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Only the constructors set the access list, and the three-argument constructor leaves it
        /// null.
        /// </summary>
        public AccessControlList AccessControlList
        {
            get { return acl; }
            private set { acl = value; }
        }

        public Dictionary<string, object> SummaryAttributes
        {
            get { return summaryAttributes; }
            set { summaryAttributes = value; }
        }
        
        private int id = InfoBase.INVALID_ID;
        private string ddModelId = String.Empty;
        private string name = null;
        private AccessControlList acl = null;

        /// <summary>
        /// Keys compare without regard to case, so "Status" and "status" refer to the same summary
        /// entry.
        /// </summary>
        private Dictionary<string, object> summaryAttributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ADDInfoDescriptor(string ddModelId, int id, string name) : this(ddModelId, id, name, null)
        {
        }

        public ADDInfoDescriptor(string ddModelId, int id, string name,  AccessControlList acl)
        {
            this.ddModelId = ddModelId;
            this.id = id;
            this.name = name;
            this.acl = acl;
        }

        /// <summary>
        /// Only ID is compared, so any two descriptors with the same id are equal even if model id,
        /// name or type differ, e.g. a client and a task both with id 7.
        /// </summary>
        public override bool Equals(object obj)
        {
            IDDInfoDescriptor dataInfo = obj as IDDInfoDescriptor;
            if (dataInfo == null) return false;
            return (dataInfo.ID == id);
        }

        /// <summary>
        /// Returns the id itself to stay consistent with Equals, so all descriptors with
        /// InfoBase.INVALID_ID hash and compare alike.
        /// </summary>
        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            // Name Smith and id 42 give "Smith (42)", and a null name gives " (42)".
            return String.Format("{0} ({1})", name, id);
        }
    }

    /// <summary>
    /// Concrete descriptor with no extra values, for any model id the caller supplies; the
    /// no-argument form uses an empty model id, the invalid id and an empty name.
    /// </summary>
    [Serializable]
    public class DummyInfoDescriptor : ADDInfoDescriptor
    {
        public DummyInfoDescriptor() : base(String.Empty, InfoBase.INVALID_ID, String.Empty) {}

        public DummyInfoDescriptor(string ddModelId, int id, string name) : base(ddModelId, id, name) { }
    }

    [Serializable]
    public class ClientInfoDescriptor : ADDInfoDescriptor , IClientInfoDescriptor
    {
        /// <summary>
        /// These defaults remain when the six-argument constructor is used, which sets neither
        /// UniqueId nor anything else beyond its arguments.
        /// </summary>
        public bool Closed { get; set; } = false;
        public int EntityId { get; set; } = InfoBase.INVALID_ID;
        public Guid UniqueId { get; set; } = Guid.Empty;

        /// <summary>
        /// Takes the model id and id from the client, and uses the client's ToString as the
        /// descriptor name rather than a name property.
        /// </summary>
        public ClientInfoDescriptor(IClientInfo clientInfo, Guid uniqueId ) : base(clientInfo.Model.ID, clientInfo.ID, clientInfo.ToString())
        {
            this.Closed = clientInfo.Closed;
            this.Reference = clientInfo.Reference;
            // EntityId holds the id of the entity EntityUtil aggregates for this client, or
            // InfoBase.INVALID_ID when that call returns null.
            IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(clientInfo);
            this.EntityId = entity == null ? InfoBase.INVALID_ID : entity.ID;
            this.UniqueId = uniqueId;
        }

        public ClientInfoDescriptor(string ddModelId, 
                                    int id,
                                    string name, 
                                    int entityId,
                                    string reference,                                     
                                    bool closed) : base(ddModelId, id, name)
        {
            this.EntityId = entityId;
            this.Reference = reference;            
            this.Closed = closed;            
        }

        /// <summary>
        /// Runs the six-argument constructor first, then adds the unique id it leaves at
        /// Guid.Empty.
        /// </summary>
        public ClientInfoDescriptor(string ddModelId,
                                    int id,
                                    string name,
                                    int entityId,
                                    string reference,
                                    bool closed,
                                    Guid uniqueId) : this(ddModelId, id, name, entityId, reference, closed)
        {
            this.UniqueId = uniqueId;
        }

        #region IClientInfoDescriptor Members

        public string Reference { get; set; }
        #endregion
    }

    [Serializable]
    public class CaseInfoDescriptor : ADDInfoDescriptor, ICaseInfoDescriptor
    {
        private int clientId = InfoBase.INVALID_ID;
        private bool closed = false;
        private string _reference = null;

        /// <summary>
        /// The argument must also be a CaseInfo for the client id and an ICaseInfo for the closed
        /// flag, because otherwise the as-cast yields null and the property read throws.
        /// </summary>
        public CaseInfoDescriptor(IDataDrivenCaseInfo caseInfo)
            : base(caseInfo.Model.ID, caseInfo.ID, caseInfo.Name)
        {
            this.clientId = (caseInfo as CaseInfo).ClientId;
            this.closed = (caseInfo as ICaseInfo).Closed;
            this._reference = caseInfo.Reference;
        }

        public CaseInfoDescriptor(string modelID, int caseID, int clientId, string name, string reference, bool closed) : base(modelID, caseID, name)
        {
            this.closed = closed;
            this.clientId = clientId;
            this._reference = reference;
        }

        #region ICaseInfoDescriptor Members

        public bool Closed
        {
            get { return closed; }
            set { closed = value; }
        }

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }       
        
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        #endregion
    }

    [Serializable]
    public class CaseSummaryInfoDescriptor : CaseInfoDescriptor, ICaseSummaryInfoDescriptor
    {
        public CaseSummaryInfoDescriptor(IDataDrivenCaseInfo ddCaseInfo)
            : base(ddCaseInfo)
        {
        }

        public CaseSummaryInfoDescriptor(string modelID, int caseID, int clientId, string name, string reference, bool closed)
            : base(modelID, caseID, clientId, name, reference, closed)
        {
        }

        /// <summary>
        /// Neither constructor fills this list, so it stays null until a caller assigns it.
        /// </summary>
        public List<IDataDrivenAttribute> Attrbiutes { get; set; }
    }

    [Serializable]
    public class FolderInfoDescriptor : ADDInfoDescriptor, IFolderInfoDescriptor
    {
        private int parentFolderId = InfoBase.INVALID_ID;

        /// <summary>
        /// Folders always get an empty model id; the parent id is copied here, while the
        /// id-and-name constructor leaves it at InfoBase.INVALID_ID.
        /// </summary>
        public FolderInfoDescriptor(IFolderInfo folderInfo) : base(String.Empty, folderInfo.ID, folderInfo.Name)
        {
            this.parentFolderId = folderInfo.ParentFolderId;
        }

        public FolderInfoDescriptor(int id, string name) : base(String.Empty, id, name)
        {
        }

        #region IFolderInfoDescriptor Members

        public int ParentFolderId
        {
            get { return parentFolderId; }
            set { parentFolderId = value; }
        }

        #endregion

        /// <summary>
        /// Replaces the base "name (id)" format with the bare name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    [Serializable]
    public class AppointmentInfoDescriptor : ADDInfoDescriptor, IAppointmentInfoDescriptor
    {
        /// <summary>
        /// Only the diary entry's id and name are used, and the model id is fixed.
        /// </summary>
        public AppointmentInfoDescriptor(DiaryEntryInfo appointmentInfo)
            : base("oe.appointment", appointmentInfo.ID, appointmentInfo.Name)
        { }

        public AppointmentInfoDescriptor(int id, string name) : base("oe.appointment", id, name)
        { }
    }

    [Serializable]
    public class TaskInfoDescriptor : ADDInfoDescriptor, ITaskInfoDescriptor
    {
        public TaskInfoDescriptor(DiaryEntryInfo taskInfo)
            : base("oe.task", taskInfo.ID, taskInfo.Name)
        { }

        public TaskInfoDescriptor(int id, string name)
            : base("oe.task", id, name)
        { }
    }

    /// <summary>
    /// This and the next three descriptors take raw values only and differ solely in the fixed
    /// model id they pass to the base.
    /// </summary>
    [Serializable]
    public class InternalEmailInfoDescriptor : ADDInfoDescriptor, IInernalEmailInfoDescriptor
    {

        public InternalEmailInfoDescriptor(int id, string name)
            : base("oe.internalemail", id, name)
        { }
    }

    [Serializable]
    public class ClientHistoryInfoDescriptor : ADDInfoDescriptor, IClientHistoryInfoDescriptor
    {
        public ClientHistoryInfoDescriptor(int id, string name)
            : base("oe.clienthistory", id, name)
        { }
    }

    [Serializable]
    public class CaseHistoryInfoDescriptor : ADDInfoDescriptor, ICaseHistoryInfoDescriptor
    {
        public CaseHistoryInfoDescriptor(int id, string name)
            : base("oe.casehistory", id, name)
        { }
    }

    [Serializable]
    public class CallLogInfoDescriptor : ADDInfoDescriptor, ICallLogInfoDescriptor
    {
        public CallLogInfoDescriptor(int id, string name)
            : base("oe.calllog", id, name)
        { }
    }

    [Serializable]
    public class ActivtyRequestInfoDescriptor : ADDInfoDescriptor, IActivityRequestInfoDescriptor
    {

        /// <summary>
        /// As with folders and users, the model id stays empty and only id and name come from the
        /// request.
        /// </summary>
        public ActivtyRequestInfoDescriptor(IActivityRequestInfo requestInfo)
            : base(String.Empty,requestInfo.ID, requestInfo.Name)
        {

        }

        public ActivtyRequestInfoDescriptor(int id, string name)
            : base(String.Empty, id, name)
        {
            
        }
    }

    [Serializable]
    public class UserInfoDescriptor : ADDInfoDescriptor
    {
        /// <summary>
        /// Keeps just the user's id and name under an empty model id.
        /// </summary>
        public UserInfoDescriptor(IUserInfo userInfo)
            : base(String.Empty, userInfo.ID, userInfo.Name)
        {

        }

        public UserInfoDescriptor(int id, string name)
            : base(String.Empty, id, name)
        {

        }
    }
}
