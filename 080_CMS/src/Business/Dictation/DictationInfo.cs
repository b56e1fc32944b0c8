using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc;

namespace CMS.Business.Dictation
{
    /// <summary>
    /// DictationInfo
    /// </summary>
    [Serializable()]
    public class DictationInfo : InfoBase
    {
        // INVALID id
        public static int INVALID_DICTATION_ID = -1;

        // members
        private IUserInfo creator = new UserInfo();
        private IUserInfo user = new UserInfo();
        private ICaseInfoDescriptor caseDes = null;
        private IDocumentInfo documentInfo = new DocumentInfo(null, true);
        private DictationPriority priority = DictationPriority.Low;
        private DictationStatus status = DictationStatus.InProgress;
        private DateTime created = DateTimeUtil.CurrentUtcTime;
        private long length = 0;
        private string fileType = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationInfo"/> class.
        /// </summary>
        public DictationInfo() : base(0, "") 
        {
            // Initialize security info
            creator.ID = -1;
            // The default user and document are marked with invalid IDs rather than left at zero.
            User.ID = -1;
            Document.ID = DocumentHelper.INVALID_DOCUMENT_ID;

            // Auto-completion related
            AutoCompleteReferenceModelId = "oe.case";
            // -1 means that no generated document is linked yet.
            AutoCompleteGeneratedDocumentId = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationInfo"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        public DictationInfo(int id, string name) : base(id, name) 
        {
            // Auto-completion related
            AutoCompleteReferenceModelId = "oe.case";
            // This overload leaves creator, user and document at their field defaults and does not
            // apply the -1 markers used by the parameterless constructor.
            AutoCompleteGeneratedDocumentId = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationInfo"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="creator">The creator.</param>
        /// <param name="user">The user.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="status">The status.</param>
        /// <param name="created">The created.</param>
        public DictationInfo(int id, string name, IUserInfo creator, IUserInfo user, DictationPriority priority,
            DictationStatus status, DateTime created) : this(id, name) 
        {
            Creator = creator;
            User = user;
            Priority = priority;
            Status = status;
            // The setter converts the value to UTC, so Created is always held in UTC whatever kind
            // of DateTime the caller passes in.
            Created = created;

            // Gets the filename/path of the dictation
            string filename = GetDictationFilename(this);
            // Length and FileType are read from disk only in this constructor. If the ID has no
            // folder, or the folder holds other than one file, they keep their defaults of 0 and
            // the empty string.
            if (filename != null)
            {
                FileInfo fileInfo = new FileInfo(filename);
                Length = DictationSize.GetDictationLength(fileInfo);
                // GetExtension keeps the leading dot, so a file "note.mp3" gives ".mp3".
                FileType = Path.GetExtension(filename);
            }
        }

        /// <summary>
        /// Gets the model id.
        /// </summary>
        /// <value>The model id.</value>
        public override string ModelId
        {
            get
            {
                return "oe.dictation";
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets the dictation filename: the single file in the dictation's archive folder.
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <returns>The file path, or null if the folder is missing or does not hold exactly one file</returns>
        public static string GetDictationFilename(DictationInfo dictationInfo)
        {
            // The path uses "\" directly, so it assumes Windows path separators. The folder is
            // named by the dictation ID alone.
            string dictationPath = ServerDocumentHelper.PrimaryArchive + "Dictations\\" + dictationInfo.ID;

            if (!Directory.Exists(dictationPath))
            {
                return null;
            }

            string[] files = Directory.GetFiles(dictationPath);
            // Zero files and several files are treated alike and return null. GetFiles lists only
            // files, so subfolders do not count.
            if (files.Length != 1)
            {
                return null;
            }

            // With exactly one file present, the order GetFiles returns does not matter.
            return files[0];
        }

        /// <summary>
        /// Gets or sets the creator.
        /// </summary>
        /// <value>The creator.</value>
        public IUserInfo Creator
        {
            get
            {
                return creator;
            }
            set
            {
                creator = value;
            }
        }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        /// <value>The user.</value>
        public IUserInfo User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        /// <summary>
        /// Gets or sets the case descriptor.
        /// </summary>
        /// <value>The case descriptor.</value>
        public ICaseInfoDescriptor CaseDescriptor
        {
            get
            {
                return caseDes;
            }
            set
            {
                caseDes = value;
            }
        }

        /// <summary>
        /// Gets or sets the document info.
        /// </summary>
        /// <value>The document info.</value>
        public IDocumentInfo Document
        {
            get
            {
                return documentInfo;
            }
            set
            {
                documentInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public DictationPriority Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public DictationStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        /// <value>The created.</value>
        public DateTime Created
        {
            get
            {
                return created;
            }
            set
            {
                // Every stored value is normalised to UTC, matching the UTC default given by the
                // field initializer.
                created = DateTimeUtil.ToUtcDT(value);
            }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        public long Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>The type of the file.</value>
        public string FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                fileType = value;
            }
        }

        #region Document auto-completion attributes
        // used to indicate the model id to be looked up for autocompletion
        private string _autoCompleteReferenceModelId = string.Empty;

        // used to indicate the associated case/client
        private string _autoCompleteReference = string.Empty;

        // used to indicate the identifier of the document to be auto-completed
        private int _autoCompleteDocumentId = -1; 

        // used to link to the generated document
        private int _autoCompleteGeneratedDocumentId = -1;

        public string AutoCompleteReferenceModelId
        {
            get { return _autoCompleteReferenceModelId; }
            set { _autoCompleteReferenceModelId = value; }
        }

        public string AutoCompleteReference
        {
            get { return _autoCompleteReference; }
            set { _autoCompleteReference = value; }
        }

        public int AutoCompleteDocumentId
        {
            get { return _autoCompleteDocumentId; }
            set { _autoCompleteDocumentId = value; }
        }

        public int AutoCompleteGeneratedDocumentId
        {
            get { return _autoCompleteGeneratedDocumentId; }
            set { _autoCompleteGeneratedDocumentId = value; }
        }
        #endregion

        /// <summary>
        /// as a string
        /// </summary>
        /// <returns></returns>
        override public string ToString()
        {
            return Name;
        }


    } // class

    /// <summary>
    /// DictationIterator
    /// </summary>
    public class DictationIterator : IteratorBase 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictationIterator"/> class.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public DictationIterator(ArrayList objects) : base(objects)
        {
        }
    }

    /// <summary>
    /// DictationException
    /// </summary>
    [Serializable()]
    public class DictationException : ApplicationException, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictationException"/> class.
        /// </summary>
        public DictationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationException"/> class.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public DictationException(string msg) : base(msg) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationException"/> class.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="inner">The inner.</param>
        public DictationException(string msg, Exception inner) : base(msg, inner) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public DictationException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationException"/> class.
        /// </summary>
        /// <param name="e">The e.</param>
        public DictationException(Exception e) : base(e.ToString(), e)
        {
        }

        /// <summary>
        /// Sets the serialization info with information about the exception.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // This type adds no fields, so the base data is all that is written. The serialization
            // constructor reads it back the same way.
            base.GetObjectData(info, context);
        }
    }
    /// <summary>
    /// DictationMgmtSession
    /// </summary>
    public class DictationMgmtSession : AMgmtSession
    {
        // data sessions
        private Data.Dictation.DictationDataSession innerDataSession = null;
        private Data.Dictation.DictationHistoryDataSession innerHistoryDataSession = null;

        // Connections to sessions
        private Notification.NotificationMgmtSession notificationConnection = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationMgmtSession"/> class.
        /// </summary>
        public DictationMgmtSession ()
        {
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return "DictationMgmtSession";
            }
        }

        /// <summary>
        /// Componenet Startup Level 1
        /// This is where all references to other Session components should happen.
        /// Any Sessions referenced should be added to the member variable
        /// declarations (see above).
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            // Business methods use this data session directly, so they must not run before phase
            // 1.
            innerDataSession = Data.Dictation.DictationDataSession.Instance;
            return true;
        }

        /// <summary>
        /// Componenet Startup Level 2
        /// This is where all component initialise should happen and
        /// connections to other Sessions components referenced.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            // The history store and the notification connection are set only here. Create, update
            // and delete calls made before phase 2 would find them null.
            innerHistoryDataSession = Data.Dictation.DictationHistoryDataSession.Instance;
            // The cast fails if the resolver returns a session of another type under this name.
            notificationConnection = (Notification.NotificationMgmtSession)SessionResolver.Resolve(
                typeof(Notification.NotificationMgmtSession), "NotificationMgmtSession");
            return true;
        }

        #region Business Methods
        /// <summary>
        /// Creates a new dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation info object representing the dictation to be created</param>
        /// <param name="dictationName">Unique name of dictation</param>
        /// <param name="ftContext">The dictation to be uploaded</param>
        /// <param name="userInfo">The user info of the user performing the action</param>
        public void CreateDictation(ref DictationInfo dictationInfo, string dictationName, Doc.Transfer.IFileTransferContext ftContext,
            IUserInfo userInfo)
        {
            // ensure valid arguments
            if (dictationInfo == null)
            {
                CMSLogger.Logger.Error("A Null dictationInfo was passed");
                throw new DictationException("A valid dictation descriptor was not supplied");
            }

            if (ftContext == null)
            {
                CMSLogger.Logger.Error("A Null dictation document was passed");
                throw new DictationException("A valid dictation was not supplied");
            }

            // The order of the steps matters. Hooks run first, so a hook that throws stops
            // creation before anything is stored. The upload is checked before Create, so no
            // record is made for a missing file. The path is built only after Create, because the
            // folder is named from dictationInfo.ID, which Create receives by ref.
            try
            {
                //
                // There are various hooks for CRUD
                // Run pre-createHooks Here
                DictationHooksHelper.Instance.RunPreCreateHooks(dictationInfo, userInfo);

                // check that the dictation exists
                if (!FileSystemLayer.FileExists(ftContext.UniqueName))
                {
                    // ftContext.UniqueName is the temporary location of the upload. It is moved,
                    // not copied, into the archive below.
                    throw new CMSException("Create dictation failed as dictation was not transferred to server");
                }

                // call data session to create a new dictation
                innerDataSession.Create(ref dictationInfo);

                //delete if audio file exists with that name
                string dictationFilename = MakeDictationFilename(dictationInfo, dictationName);
                // GetDictationFilename only finds a dictation whose folder holds exactly one file.
                // Removing a same-named leftover keeps the move from failing. A leftover under a
                // different name would still make the lookup return null.
                FileSystemLayer.DeleteIfExists(dictationFilename);

                // ensure folder exists
                FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(dictationFilename));

                // now move the uploaded file to the new dictation path
                FileSystemLayer.MoveFile(ftContext.UniqueName, dictationFilename);

                // Create initial history record
                DictationHistoryInfo history = new DictationHistoryInfo();
                // The ID is read after Create and the move, so the history row points at the newly
                // stored dictation.
                history.DictationID = dictationInfo.ID;
                history.Operation = OperationType.Assigned;
                history.Timestamp = DateTimeUtil.CurrentUtcTime;
                history.Message = string.Format("Assigned To {0}",
                    (dictationInfo.User != null ? dictationInfo.User.FriendlyName : string.Empty));
                history.User = userInfo;
                innerHistoryDataSession.Create(history);
                
                // fire the notification
                Notification.ObjectEventArgs args = new Notification.ObjectEventArgs(
                    Notification.NotificationClass.DICTATION, Notification.NotificationType.CREATE,
                    dictationInfo, userInfo.ID);
                // The notification is fired before the post-create hooks, so listeners can see the
                // dictation before those hooks have run.
                notificationConnection.Fire(args);

                // There are various hooks for CRUD
                // Run post-createHooks Here
                DictationHooksHelper.Instance.RunPostCreateHooks(dictationInfo, userInfo);
            }
            catch (Exception e)
            {
                // Every failure, including a throwing hook, is logged and rethrown as a
                // DictationException that wraps the original.
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        } // void

        /// <summary>
        /// Update dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <param name="userInfo">The user info.</param>
        public void ReassignDictation(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // update the dictation
            string message = string.Format("Re-assigned to {0}", dictationInfo.User.FriendlyName);
            // dictationInfo.User must already hold the new assignee and must not be null. The
            // message is formatted before the update, outside any try, so a null User throws a
            // NullReferenceException here rather than a DictationException.
            UpdateDictation(ref dictationInfo, userInfo, message);

            // fire the notification
            Notification.ObjectEventArgs args = new Notification.ObjectEventArgs(
                Notification.NotificationClass.DICTATIONREASSIGN,
                Notification.NotificationType.UPDATE, dictationInfo, userInfo.ID);
            // This fires only after UpdateDictation succeeded, so a failed update raises neither
            // notification.
            notificationConnection.Fire(args);
        }

        /// <summary>
        /// Change dictation status
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <param name="userInfo">The user info.</param>
        public void ChangeDictationStatus(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // message
            string message = string.Format("Status changed to {0}", dictationInfo.Status.ToString());

            // update the dictation
            UpdateDictation(ref dictationInfo, userInfo, message);
        }

        /// <summary>
        /// Rename a dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <param name="userInfo">The user info.</param>
        public void RenameDictation(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // message
            string message = string.Format("Renamed to {0}", dictationInfo.Name);

            // update the dictation
            UpdateDictation(ref dictationInfo, userInfo, message);
        }

        /// <summary>
        /// Update a dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation to be updated</param>
        /// <param name="userInfo">The user info of the user performing the action</param>
        public void UpdateDictation(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // No audit text is written for plain updates; only the operation and the user are
            // recorded.
            UpdateDictation(ref dictationInfo, userInfo, string.Empty);
        }

        /// <summary>
        /// Update a dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation to be updated</param>
        /// <param name="userInfo">The user info of the user performing the action</param>
        /// <param name="auditMessage">The audit message.</param>
        private void UpdateDictation(ref DictationInfo dictationInfo, IUserInfo userInfo, string auditMessage)
        {
            // This is shared by the rename, status change, reassign and complete paths. Each one
            // differs only in the audit message and in what the caller has already set on
            // dictationInfo.
            try
            {
                //
                // There are various hooks for CRUD
                // Run pre-updateHooks Here
                DictationHooksHelper.Instance.RunPreUpdateHooks(dictationInfo, userInfo);

                // update the dictation
                innerDataSession.Update(ref dictationInfo);

                // Update history record
                DictationHistoryInfo history = new DictationHistoryInfo();
                history.DictationID = dictationInfo.ID;

                // The operation is chosen from the status after the update, not from what changed.
                // A rename or reassignment of a dictation that is already Complete is also logged
                // as Completed.
                if (dictationInfo.Status == DictationStatus.Complete)
                {
                    history.Operation = OperationType.Completed;
                }
                else
                {
                    history.Operation = OperationType.Modified;
                }
                
                history.Timestamp = DateTimeUtil.CurrentUtcTime;
                history.User = userInfo;
                // An empty message is stored as is; the public overload passes string.Empty.
                history.Message = auditMessage;

                innerHistoryDataSession.Create(history);

                // fire the notification
                Notification.ObjectEventArgs args = new Notification.ObjectEventArgs(
                    Notification.NotificationClass.DICTATION, Notification.NotificationType.UPDATE, 
                    dictationInfo, userInfo.ID);
                // This generic Update notification is fired for every update path.
                // ReassignDictation fires a second, reassign-specific notification afterwards.
                notificationConnection.Fire(args);

                //
                // There are various hooks for CRUD
                // Run post-updateHooks Here
                DictationHooksHelper.Instance.RunPostUpdateHooks(dictationInfo, userInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Complete a dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation to be updated</param>
        /// <param name="userInfo">The user info of the user performing the action</param>
        public void CompleteDictation(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Status is set on the caller's object before saving. If the update fails, the object
            // still reads Complete even though the store was not changed.
            try
            {
                // update the status
                dictationInfo.Status = DictationStatus.Complete;

                // message
                string message = string.Format("Status changed to {0}", dictationInfo.Status.ToString());

                // update the dictation
                UpdateDictation(ref dictationInfo, userInfo, message);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // UpdateDictation already wraps its errors, so a failure here arrives as a
                // DictationException inside another DictationException.
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Delete a dictation
        /// </summary>
        /// <param name="dictationInfo">The dictation to be deleted</param>
        /// <param name="userInfo">The user info of the user performing the action</param>
        public void DeleteDictation(ref DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // The record is deleted before the files. A missing archive folder is not an error, so
            // a dictation without a file can still be deleted.
            try
            {
                //
                // There are various hooks for CRUD
                // Run pre-deleteHooks Here
                DictationHooksHelper.Instance.RunPreDeleteHooks(dictationInfo, userInfo);

                // delete the dictation
                innerDataSession.Delete(ref dictationInfo);

                // delete dictation on disk
                CleanDictationArchive(dictationInfo);

                // Create initial history record
                DictationHistoryInfo history = new DictationHistoryInfo();
                // The ID is read after Delete, so the Deleted history row refers to a dictation
                // that no longer exists in the store.
                history.DictationID = dictationInfo.ID;
                history.Operation = OperationType.Deleted;
                history.Timestamp = DateTimeUtil.CurrentUtcTime;
                history.User = userInfo;
                // Deletions carry no audit text.
                history.Message = string.Empty;

                innerHistoryDataSession.Create(history);

                // fire the notification
                Notification.ObjectEventArgs args = new Notification.ObjectEventArgs(
                    Notification.NotificationClass.DICTATION, Notification.NotificationType.DELETE,
                    dictationInfo, userInfo.ID);
                // The full deleted info object travels with the notification, since it can no
                // longer be loaded by ID.
                notificationConnection.Fire(args);

                //
                // There are various hooks for CRUD
                // Run post-deleteHooks Here
                DictationHooksHelper.Instance.RunPostDeleteHooks(dictationInfo, userInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);            
            }
        }

        /// <summary>
        /// Check if the dictation exists
        /// </summary>
        /// <param name="dictationInfo">The dictation to check existence</param>
        /// <returns>True if dictation exists else false</returns>
        public bool Contains(DictationInfo dictationInfo)
        {
            // A dictation counts as present only if the store has the row and its archive folder
            // holds exactly one file. A null argument fails on ID and surfaces as a
            // DictationException.
            try
            {
                // look in the database if dictation exists
                if (GetDictationByID(dictationInfo.ID) == null)
                {
                    return false;
                }

                // look for the file
                if (GetDictationMp3Document(dictationInfo) == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Looks up the specified dictation Id
        /// </summary>
        /// <param name="dictationInfo">The dictation to retrieve</param>
        /// <returns>Dictation MP3 Document if the dictation is found else null</returns>
        public string GetDictationMp3Document(DictationInfo dictationInfo)
        {
            // Despite the name, this returns the full path of the recording. It returns null when
            // the folder is missing or holds zero or several files.
            try
            {
                // get the dictation
                return DictationInfo.GetDictationFilename(dictationInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets the dictation by ID.
        /// </summary>
        /// <param name="dictationID">The dictation ID.</param>
        /// <returns>Dictation Info instance if found else null</returns>
        public DictationInfo GetDictationByID(int dictationID)
        {
            try
            {
                return innerDataSession.FindByPrimaryKey(dictationID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets the dictations for creator.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <returns>Iterator containing the dictations or null</returns>
        public DictationIterator GetDictationsForCreator(IUserInfo creator)
        {
            try
            {
                // A new iterator is always returned, never null, despite the summary above. A null
                // creator fails on ID and surfaces as a DictationException.
                return new DictationIterator(innerDataSession.FindByCreatorID(creator.ID));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets all completed dictations.
        /// </summary>
        /// <returns>Iterator containing the completed dictations or null</returns>
        public DictationIterator GetAllCompletedDictations(IUserInfo userInfo)
        {
            try
            {
                // This follows the same rule: a null user fails here and is wrapped, and an
                // iterator is always returned otherwise.
                return new DictationIterator(innerDataSession.FindCompletedByUserID(userInfo.ID));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets all completed dictations.
        /// </summary>
        /// <param name="cutOffDate"></param>
        /// <returns></returns>
        public DictationIterator GetAllCompletedDictationsOlderThan(DateTime cutOffDate)
        {
            try
            {
                // The cut-off is passed through unconverted, while dictation dates are held in UTC
                // by the Created setter.
                return new DictationIterator(innerDataSession.GetAllCompletedDictationsOlderThan(cutOffDate));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets the dictations for the requested user.
        /// </summary>
        /// <param name="userInfo">The user info object.</param>
        /// <returns></returns>
        public DictationIterator GetDictationsForUser(IUserInfo userInfo)
        {
            try
            {
                return new DictationIterator(innerDataSession.FindByUserID(userInfo.ID));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Gets all dictations.
        /// </summary>
        /// <returns>Iterator containing all the dictations or null</returns>
        public DictationIterator GetAllDictations()
        {
            try
            {
                // This loads every dictation in one call.
                return new DictationIterator(innerDataSession.FindAll());
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Cleans the dictation archive.
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        private void CleanDictationArchive(DictationInfo dictationInfo)
        {
            // build path
            string dictationArchivePath = ServerDocumentHelper.PrimaryArchive + "Dictations\\" + dictationInfo.ID;

            // if this path does not exist, do nothing
            if (!Directory.Exists(dictationArchivePath))
            {
                // A missing folder is treated as already clean, so deletion does not fail for
                // dictations without a file.
                return;
            }

            // to delete a directory, all need to be deleted
            string[] files = Directory.GetFiles(dictationArchivePath);

            // go through this list and delete
            foreach (string file in files)
            {
                // Strip ReadOnly attribute so the file can be deleted.
                File.SetAttributes(file, FileAttributes.Normal);

                // Clearing the attributes first avoids the UnauthorizedAccessException that
                // File.Delete raises on read-only files.
                File.Delete(file);
            }
            // This non-recursive Delete removes only an empty folder. Any subfolder left inside
            // makes it throw an IOException, which reaches DeleteDictation's catch.
            Directory.Delete(dictationArchivePath);
        }

        /// <summary>
        /// Get dictation document file name
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <returns>the dictation document file name got from dictationInfo, or null if not found</returns>
        public string GetDictationMp3DocumentFilename(DictationInfo dictationInfo)
        {
            // This returns only the last path segment. For example, "...\Dictations\12\note.mp3"
            // gives "note.mp3". If there were no backslash, LastIndexOf gives -1 and the whole
            // string is returned.
            try
            {
                // build file name
                string filename = DictationInfo.GetDictationFilename(dictationInfo);

                // if it doesn't exist, return
                if (filename == null)
                {
                    // Null is returned under the same conditions as GetDictationFilename.
                    return null;
                }

                //Now, get the file name only
                int index = filename.LastIndexOf("\\");

                // return the file name
                return filename.Substring(index + 1, (filename.Length - (index + 1)));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }

        /// <summary>
        /// Make dictation document file name, based on dictationinfo and name given
        /// </summary>
        /// <param name="dictationInfo">The dictation info.</param>
        /// <param name="name">The name.</param>
        /// <returns>File path of form {archive}Dictations\{dictationinfo.id}\{name}</returns>
        public string MakeDictationFilename(DictationInfo dictationInfo, string name)
        {
            try
            {
                // PrimaryArchive is concatenated directly with "Dictations\", so it must already
                // end with a separator. This must build the same folder that GetDictationFilename
                // and CleanDictationArchive build.
                string dictationFolder = string.Format("{0}{1}{2}", ServerDocumentHelper.PrimaryArchive, "Dictations\\", dictationInfo.ID);
                string filename = string.Format("{0}\\{1}", dictationFolder, name);

                // the file has to stay inside the dictation's own folder
                string fullFolder = Path.GetFullPath(dictationFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    + Path.DirectorySeparatorChar;
                // The folder is resolved and given exactly one trailing separator before
                // comparing. Without that separator, dictation 12 would accept a name such as
                // "..\123\a.mp3", because "...\Dictations\123\a.mp3" also starts with
                // "...\Dictations\12".
                string fullFilename = Path.GetFullPath(filename);
                // The length test rejects names that resolve to the folder itself, such as an
                // empty name or ".", so the result is always a file strictly inside the folder.
                // The comparison ignores case to match Windows path rules, so "..\12\x" and
                // "..\12\X" are judged alike.
                if (fullFilename.Length <= fullFolder.Length ||
                    !fullFilename.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
                {
                    // The catch below also wraps this exception, so callers receive a
                    // DictationException whose inner exception is this one. Names that GetFullPath
                    // cannot resolve throw there and are wrapped the same way.
                    throw new DictationException("Invalid dictation name");
                }

                return filename;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new DictationException(e);
            }
        }
        #endregion
    } // class

    /// <summary>
    /// Singleton helper class that takes care of dictation CRUD hooks.
    /// </summary>
    public class DictationHooksHelper
    {
        // hooks raw cache
        Dictionary<string, IDictationCRUDHook> hooksCache = new Dictionary<string, IDictationCRUDHook>(StringComparer.OrdinalIgnoreCase);

        // instance
        static DictationHooksHelper instance;

        /// <summary>
        /// Gets the helper instance.
        /// </summary>
        /// <value>The instance.</value>
        public static DictationHooksHelper Instance
        {
            get
            {
                // The helper is built lazily on first use, and plugin discovery runs only once
                // after a successful build. Later plugins are not picked up.
                if (instance == null)
                {
                    instance = new DictationHooksHelper();
                }

                return instance;
            }
        }

        /// <summary>
        /// PRIVATE constructor. 
        /// </summary>
        /// PRIVATE: No construction allowed.
        DictationHooksHelper()
        {
            // This replaces the dictionary from the field initializer. Keys therefore use the
            // default, case-sensitive comparer instead of OrdinalIgnoreCase.
            hooksCache = new Dictionary<string, IDictationCRUDHook>();

            // check all referencing assemblies
            Plugin.PluginManager manager = new Plugin.PluginManager();

            // interfacing
            manager.InterfacePlugin = true;

            // just plugins aimed at us
            manager.PluginType = typeof(IDictationCRUDHook);

            // go find
            ArrayList list = manager.GetPlugins();

            // add these
            foreach (object o in list)
            {
                // Hooks are keyed by full type name. A second plugin of the same type makes Add
                // throw, so the constructor fails, instance stays null, and the next call to
                // Instance tries again.
                hooksCache.Add(o.GetType().FullName, o as IDictationCRUDHook);
            }
        }


        /// <summary>
        /// Hooks run in the order the dictionary enumerates its values, which is not a defined
        /// order. No hook should depend on another having run first. The first hook that returns
        /// false stops the rest, and an empty cache returns true.
        /// </summary>
        public bool RunPreCreateHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PreCreateHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    // A bare throw keeps the hook's original stack trace. The management session
                    // then wraps the exception in a DictationException.
                    throw;
                }
            }

            return true;
        }

        public bool RunPostCreateHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PostCreateHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    throw;
                }
            }

            return true;
        }

        /// <summary>
        /// This follows the same rules as the create hooks: the first false ends the run, and a
        /// throw is logged and propagated.
        /// </summary>
        public bool RunPreUpdateHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PreUpdateHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    throw;
                }
            }

            return true;
        }

        public bool RunPostUpdateHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PostUpdateHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    throw;
                }
            }

            return true;
        }

        /// <summary>
        /// If a pre-delete hook throws, the dictation, its files and its history are left
        /// untouched.
        /// </summary>
        public bool RunPreDeleteHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PreDeleteHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    throw;
                }
            }

            return true;
        }

        public bool RunPostDeleteHooks(DictationInfo dictationInfo, IUserInfo userInfo)
        {
            // Go through hooks cache. constructor _has_ to have created this
            foreach (IDictationCRUDHook hook in hooksCache.Values)
            {
                try
                {
                    bool result = hook.PostDeleteHook(dictationInfo, userInfo);
                    if (result == false)
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    throw;
                }
            }

            return true;
        }

    }

    /// <summary>
    /// Infrastructure class for dictation history
    /// </summary>
    /// 
    [Serializable()]
    public class DictationHistoryInfo : InfoBase
    {
        public override string ModelId
        {
            get
            {
                return "oe.dictationhistory";
            }
        }

        /// <summary>
        /// Dictation Id
        /// </summary>
        public int DictationID { get; set; }

        /// <summary>
        /// The user who performed this operation
        /// </summary>
        public IUserInfo User
        {
            get
            {
                return userInfo;
            }
            set
            {
                userInfo = value;
            }

        }

        /// <summary>
        /// The operation performed on the dictation
        /// </summary>
        public OperationType Operation
        {
            get
            {
                return operation;
            }
            set
            {
                operation = value;
            }
        }

        /// <summary>
        /// Timestamp this operation was performed
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                return timestamp;
            }
            set
            {
                // All history timestamps pass through this setter and are held in UTC, so the
                // comparer below compares like with like.
                timestamp = DateTimeUtil.ToUtcDT(value);
            }
        }

        /// <summary>
        /// Message user might want to post in the activity log
        /// </summary>
        public string Message { get; set; }

        // Private instance variables.
        DictationInfo dictationInfo = new DictationInfo();
        IUserInfo userInfo = new UserInfo();
        OperationType operation = OperationType.Assigned;
        DateTime timestamp = DateTimeUtil.CurrentUtcTime;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DictationHistoryInfo()
            : base(0, "")
        {
            // Set the timestampt to the server time
            Timestamp = DateTimeUtil.CurrentUtcTime;
        }

        /// <summary>
        /// Overloaded Constructor: Accepts an OperationType
        /// </summary>
        /// <param name="operation">The operation to log</param>
        public DictationHistoryInfo(OperationType operation)
            : base(0, "")
        {
            // Operation otherwise defaults to Assigned.
            Operation = operation;

            // Set the timestamp to the server time
            Timestamp = DateTimeUtil.CurrentUtcTime;
        }

        /// <summary>
        /// Overloaded constructor: Accepts the operation performed and the timestamp at which it was performed
        /// </summary>
        /// <param name="operation">Operation performed</param>
        /// <param name="timestamp">Timestamp at which it was performed</param>
        public DictationHistoryInfo(OperationType operation, DateTime timestamp)
            : base(0, "")
        {
            Operation = operation;
            // A caller-supplied timestamp is converted to UTC by the setter; other constructors
            // stamp the current server time instead.
            Timestamp = timestamp;
        }

        /// <summary>
        /// Audit item as a string
        /// </summary>
        /// <returns>Audit item as a string</returns>
        override public string ToString()
        {
            System.Text.StringBuilder info = new System.Text.StringBuilder();
            info.Append(Operation.ToString());
            info.Append(" by ");
            // User must not be null. The default is an empty UserInfo, so FriendlyName is read
            // from that if no user was set.
            info.Append(User.FriendlyName);
            info.Append(" on ");
            // The stored UTC time is converted to local time only for display. The date uses the
            // invariant long-date pattern, so the output does not change with server culture.
            info.Append(DateTimeUtil.ToLocalDt(Timestamp).ToString("D", System.Globalization.DateTimeFormatInfo.InvariantInfo));
            info.Append(" at ");
            // TimeSpan formatting gives hh:mm:ss and appends fractional seconds when they are not
            // zero.
            info.Append(DateTimeUtil.ToLocalDt(Timestamp).TimeOfDay.ToString());
            return info.ToString();
        }

    } // class

    /// <summary>
    /// Class that helps manage the dictation history
    /// </summary>
    public class DictationHistoryMgmtSession : AMgmtSession
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DictationHistoryMgmtSession()
        {
        }

        /// <summary>
        /// Unique name for mgmt sess.
        /// </summary>
        public override string Name
        {
            get
            {
                return "DictationHistoryMgmtSession";
            }
        }

        /// <summary>
        /// Componenet Startup Level 1
        /// This is where components initialise and reference all other components
        /// they will use.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            return true;
        }

        /// <summary>
        /// Saves the history record to the data store
        /// </summary>
        /// <param name="historyInfo">History record to save</param>
        public void SaveDictationHistory(DictationHistoryInfo historyInfo)
        {
            // Check that the input is not null
            if (historyInfo == null)
            {
                // A null record is only logged as a warning, not thrown.
                CMSLogger.Logger.Warn("DictationHistoryMgmtSession: An invalid History object was passed");
                return;
            }

            try
            {
                Data.Dictation.DictationHistoryDataSession.Instance.Create(historyInfo);
            }
            catch (Exception e)
            {
                // Store errors are logged and swallowed, so callers cannot tell whether the record
                // was saved.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Gets the history based on the dictation id
        /// </summary>
        /// <param name="dictationId">Dictation Id for which to retrive the history</param>
        /// <returns>History of the dictation</returns>
        public List<DictationHistoryInfo> GetDictationHistory(int dictationId)
        {
            // Retrieve history for the dictation from the db
            return Data.Dictation.DictationHistoryDataSession.Instance.FindByDictationID(dictationId);
        }

        /// <summary>
        /// Gets the history associated with the specified user
        /// </summary>
        /// <param name="userInfo">User for whom to retrieve history</param>
        /// <returns>history of dictations touched by this user</returns>
        public DictationHistoryIterator GetDictationHistory(IUserInfo userInfo)
        {
            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("DictationHistoryMgmtSession: The User reference is null.");
                // Null means either that no user was given or, below, that the lookup failed.
                // Callers must check for null rather than expect an empty iterator.
                return null;
            }

            // The list is sorted oldest first. ArrayList.Sort is not stable, so entries with equal
            // timestamps may come back in any order.
            try
            {
                // Retrieve history for user from the db
                System.Collections.ArrayList items = Data.Dictation.DictationHistoryDataSession.Instance.FindByUserID(userInfo.ID);

                // Sort this list by date
                items.Sort(new DictationHistoryComparer());

                return new DictationHistoryIterator(items);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null; 
            }
        }

        /// <summary>
        /// Gets the history associated with the specified user within the date range
        /// </summary>
        /// <param name="userInfo">User for whom to retrieve history</param>
        /// <param name="from">Date from</param>
        /// <param name="to">Date to</param>
        /// <returns>history of dictations touched by this user within the daterange</returns>
        public DictationHistoryIterator GetDictationHistory(IUserInfo userInfo, DateTime from, DateTime to)
        {
            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("DictationHistoryMgmtSession: The User reference is null.");
                return null;
            }

            try
            {
                // Retrieve history for user from the db
                System.Collections.ArrayList items = Data.Dictation.DictationHistoryDataSession.Instance.FindByUserID(
                    userInfo.ID, from, to);

                // Sort this list by date
                items.Sort(new DictationHistoryComparer());

                return new DictationHistoryIterator(items);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null; 
            }
        }

    }

    /// <summary>
    /// Utility class that compares two DictationHistoryInfo objects.
    /// Orders the objects in ascending order of timestamp
    /// </summary>
    public class DictationHistoryComparer : IComparer
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DictationHistoryComparer()
        {
        }

        /// <summary>
        /// Compares two DictationHistoryInfo objects.
        /// </summary>
        /// <param name="a">Occurrence1</param>
        /// <param name="b">Occurrence2</param>
        /// <returns>Returns 1 if first occurrence is greater else -1. 0 if both are same</returns>
        public int Compare(Object a, Object b)
        {
            // The list must hold only DictationHistoryInfo items. Any other element becomes null
            // here and throws at the comparison.
            DictationHistoryInfo info1 = a as DictationHistoryInfo;
            DictationHistoryInfo info2 = b as DictationHistoryInfo;

            // This returns the sign of the timestamp comparison and puts earlier entries first.
            int result = info1.Timestamp.CompareTo(info2.Timestamp);
            return result;
        }

    }

    /// <summary>
    /// DictationHistoryIterator
    /// </summary>
    public class DictationHistoryIterator : IteratorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictationHistoryIterator"/> class.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public DictationHistoryIterator(ArrayList objects)
            : base(objects)
        {
        }
    }
} // namespace
