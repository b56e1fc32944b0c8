namespace CMS.Ui.Forms.Document
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc.Folder;
    using CMS.Business.Notification;
    using CMS.Business.Doc;
    using CMS.Ui.Notification;
    using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;
    using CMS.Business.Util;
    using CMS.Business.Security.Shared;
    using CMS.Business.Security;

    /// <summary>
    /// Represents a custom event sink based on the internal event system that is designed to respond to document view events.
    /// </summary>
    public class DocumentEventSink : UiEventSink
    {
        #region publics

            /// <summary>
            /// Gets or sets the active parent folder description based.
            /// </summary>
            /// <value>The folder des.</value>
            public IDDInfoDescriptor InfoDes
            {
                get { return this.desc; }
                set { this.desc = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [use invoke].
            /// </summary>
            /// <value><c>true</c> if [use invoke]; otherwise, <c>false</c>.</value>
            public bool UseInvoke
            {
                get { return this.useInvoke; }
                set { this.useInvoke = value; }
            }
        #endregion

        #region privates
        /// <summary>
        /// List of the registered cookies
        /// </summary>
        private List<int> cookies = new List<int>();

        /// <summary>
        /// Stored response control
        /// </summary>
        private IDocumentEventControl control = null;

        /// <summary>
        /// Indicates if we can use Invoking or not.
        /// </summary>
        private bool useInvoke = true;

        /// <summary>
        /// The current folder description.
        /// </summary>
        private IDDInfoDescriptor desc = null;
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentEventSink"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="desc">The description.</param>
        /// <param name="context">The synchronization context.</param>
        /// <param name="useInvoke">If set to <c>true</c>, use invoke.</param>
        public DocumentEventSink(IDocumentEventControl control, IDDInfoDescriptor desc, SynchronizationContext context, bool useInvoke = true)
            : base(context)
        {
            // The control may be null; OnUiEvent then ignores every event instead of failing.
            this.control = control;
            this.desc = desc;
            this.useInvoke = useInvoke;

            // Register this instance with the notification manager.
            this.cookies.Add(NotificationMgmtSessionSingleton.Session.Register(this, NotificationClass.DOCUMENT.ToString(), NotificationType.ALL));

            // Register this instance with the notification manager, for folders.
            this.cookies.Add(NotificationMgmtSessionSingleton.Session.Register(this, NotificationClass.FOLDER.ToString(), NotificationType.ALL));

            // Register for changes in the model of the required info.
            IDataDrivenModel templateModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            
            // The document model is registered separately only when its name differs from the
            // Document class name, case-insensitively, so the same class is never registered
            // twice.
            if (String.Compare(templateModel.ModelName, NotificationClass.DOCUMENT.ToString(), true) != 0)
                this.cookies.Add(NotificationMgmtSessionSingleton.Session.Register(this, templateModel.ModelName, NotificationType.ALL));
        }
        #endregion

        #region publics

        /// <summary>
        /// Stops notifications from being sent to this sink.
        /// </summary>
        public void Stop()
        {
            // Un-register any existing registered cookies
            foreach (int cookie in this.cookies)
                NotificationMgmtSessionSingleton.Session.Unregister(cookie);
        }
        #endregion

        #region internal events

        /// <summary>
        /// Called when a document event occurs.
        /// </summary>
        /// <param name="e">The event arguments</param>
        public override void OnUiEvent(global::CMS.Business.Notification.ObjectEventArgs e)
        {
            // Null events are logged and dropped rather than thrown, because this runs inside the
            // notification dispatch.
            if (e == null)
            {
                CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
                return;
            }

            // This object can no longer respond internal events
            if (this.control == null || !this.control.IsHandleCreated)
            {
                // Invoking on a control without a handle would throw, so events arriving before
                // the handle exists or after it is destroyed are discarded.
                CMSLogger.Logger.Warn("Cannot process document explorer event as the window handle for the form has not been created");
                return;
            }

            // Any failure while handling one event is logged so that it does not propagate back
            // into the notification manager.
            try
            {
                // Events that are applicable to documents
                if (e.EventObject is IDocumentInfo || e.EventObject is IDocumentInfoDescriptor)
                {
                    // Descriptors are resolved to a full document through the session; a full
                    // document info is used as it stands.
                    IDocumentInfo doc = (e.EventObject is IDDInfoDescriptor) ? 
                        DocumentMgmtSessionSingleton.MasterSession.GetDocument((e.EventObject as IDDInfoDescriptor).ID) : e.EventObject as IDocumentInfo; 

                    // Check that the document exists
                    if (doc == null || doc.InfoID == -1)
                        return;

                    // Check that we are not dealing with a different folder, only if required
                    if (e.EventType == NotificationType.CREATE)
                    {
                        // Additions are shown only when the document's InfoID matches the current
                        // record; with no descriptor set, every addition is accepted.
                        if (this.desc != null && this.desc.ID != doc.InfoID) 
                            return;

                        this.Invoke(new ThreadSafeDocumentMethod(this.control.AddDocument), new object[] { doc});
                    }

                    // Deletions and changes are not filtered by record, so the control has to
                    // ignore items it does not hold.
                    if (e.EventType == NotificationType.DELETE)
                        this.Invoke(new ThreadSafeDocumentMethod(this.control.RemoveDocument), new object[] { doc } );
                    else if (e.EventType == NotificationType.UPDATE)
                        this.Invoke(new ThreadSafeDocumentMethod(this.control.UpdateDocument), new object[] { doc });

                    // Documents are handled completely here, so an event object that is both a
                    // document and a folder never reaches the folder branch.
                    return;
                }

                // Events that are applicable to folders
                if (e.EventObject is IFolderInfo)
                {
                    IFolderInfo folderInfo = e.EventObject as IFolderInfo;

                    // Check that we are not dealing with a different folder, only if required
                    if (e.EventType == NotificationType.CREATE)
                    {
                        // A parent-folder info carries its record id; other folders need a lookup
                        // through the folder session to find it.
                        int infoId = (folderInfo is IParentFolderInfo) ? (folderInfo as IParentFolderInfo).ParentInfoId
                            : DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderInfo.ID);

                        // Unlike documents, folder additions are dropped when no descriptor is
                        // set, since a matching record id is required.
                        if (this.desc != null && infoId == this.desc.ID)
                            this.Invoke(new ThreadSafeFolderMethod(this.control.AddFolder), new object[] { folderInfo });
                    }

                    if (e.EventType == NotificationType.DELETE)
                        this.Invoke(new ThreadSafeFolderMethod(this.control.RemoveFolder), new object[] { folderInfo });
                    else if (e.EventType == NotificationType.UPDATE)
                        this.Invoke(new ThreadSafeFolderMethod(this.control.UpdateFolder), new object[] { folderInfo });
                }
            }
            catch (Exception exp)
            {
                // The event key identifies the failed event in the log.
                CMSLogger.Logger.Error(String.Format("Firing Internal Event [{0}]", e.EventKey), exp);
            }
        }


        /// <summary>
        /// Helper method to fire invoke methods.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="args">The args.</param>
        private void Invoke(Delegate method, params object[] args)
        {
            try
            {
                // Marshals to the UI thread only when needed and allowed; otherwise the delegate
                // runs on the calling thread, so with useInvoke off the control must tolerate
                // calls from a worker thread.
                if (this.useInvoke && this.control.InvokeRequired)
                    this.control.Invoke(method, args);
                else
                    method.DynamicInvoke(args);
            }
            catch (Exception exp)
            {
                // Errors from the control's handler are logged here, so they never reach the outer
                // catch in OnUiEvent.
                CMSLogger.Logger.Error(exp);
            }
        }

        #endregion
    }
}
