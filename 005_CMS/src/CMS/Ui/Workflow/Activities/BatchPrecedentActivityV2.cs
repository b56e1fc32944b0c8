/*
 * Creates a batch of documents from templates for the object that a workflow instance works on.
 * The templates come from the designer-chosen PrecedentDocuments, or, when Collection is set, from
 * a runtime collection stored for the instance. When the activity resumes after users are
 * resolved, it substitutes text into its title and description, tracks the request and finds a
 * document store. Then it either creates the documents at once through CreateTemplates (Prompt
 * false) or issues one request per referred user and waits. DocumentsCreatedConfirmed later stores
 * the created document IDs under OutputCollection. Import and Export move the templates to and
 * from a path unless Collection is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Data.Workflow;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// These attributes connect the activity to its toolbox item, validator and designer; the
    /// runtime behaviour is in ContinueAfterUserResolve and the methods it calls.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem)), ActivityValidator(typeof(BatchPrecedentActivityValidatorV2)), Designer(typeof(PrecedentDesigner))]
    public class BatchPrecedentActivityV2 : AActivityV2
    {
        /// <summary>
        /// Backing store for the explicit template list; Precedents and Export read it and Import
        /// replaces it.
        /// </summary>
        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments", typeof(TemplateAttributeCollection), typeof(BatchPrecedentActivityV2));
        /// <summary>
        /// The status stored here is passed unchanged into each CreatePrecedentActivityRequestInfo.
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(BatchPrecedentActivityV2));
        /// <summary>
        /// Registered without metadata; the Mandatory getter turns a null stored value into true.
        /// </summary>
        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(BatchPrecedentActivityV2));
        /// <summary>
        /// A non-empty name here replaces PrecedentDocuments as the source of template IDs at
        /// runtime and turns Import and Export into no-ops.
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(BatchPrecedentActivityV2));
        /// <summary>
        /// Name of the runtime collection that receives the IDs of the created documents, both on
        /// the direct path and in DocumentsCreatedConfirmed.
        /// </summary>
        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(string), typeof(BatchPrecedentActivityV2));
        /// <summary>
        /// A backslash-separated folder path that CreateTemplates resolves against the source
        /// object's folder tree.
        /// </summary>
        public static DependencyProperty FolderProperty = DependencyProperty.Register("Folder", typeof(string), typeof(BatchPrecedentActivityV2));

        /// <summary>
        /// Defaults to true; when false, ContinueAfterUserResolveSafe creates the documents
        /// immediately instead of issuing requests.
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(BatchPrecedentActivityV2),
            new PropertyMetadata(true) );

        /// <summary>
        /// Registered without metadata, but InitializeComponent sets it to true; when false,
        /// CreateTemplates drops tags that have no replacement value.
        /// </summary>
        public static DependencyProperty ReplaceUnmatchedProperty = DependencyProperty.Register("ReplaceUnmatched", typeof(bool), typeof(BatchPrecedentActivityV2));

        /// <summary>
        /// Defaults to true and is only forwarded into each request.
        /// </summary>
        public static DependencyProperty CheckedOutProperty = DependencyProperty.Register("CheckedOut", typeof(bool), typeof(BatchPrecedentActivityV2),
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true and is only forwarded into each request.
        /// </summary>
        public static DependencyProperty OpenProperty = DependencyProperty.Register("Open", typeof(bool),
            typeof (BatchPrecedentActivityV2),
            new PropertyMetadata(true));

        #region Initialization

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public BatchPrecedentActivityV2()
        {
            // The order matters: InitializeText runs second and overwrites Title and toolboxName
            // with "New Documents"; swapping the calls would leave them as "New Document".
            InitializeComponent();
            InitializeText();
        }

        /// <summary>
        /// To Support the initialize text needs. 
        /// </summary>
        private void InitializeText()
        {
            // The description and the toolbox name share the same text.
            Description = toolboxName = "New Documents";
            Title = "New Documents";

            // Shows PrecedentDocuments in the property grid under the label "Templates".
            propertyDisplayNames.Add("PrecedentDocuments", "Templates");
        }


        /// <summary>
        /// Sets the starting values; Mandatory, CheckedOut and Open are not set here and rely on
        /// their metadata or on their getters' null handling.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "New Document";
            Status = new DocumentStatusAttribute(-1, string.Empty);
            Folder = string.Empty;
            Prompt = true;
            ReplaceUnmatched = true;
        }

        #endregion


        #region Storage

        /// <summary>
        /// Content serialization writes the template collection itself into the workflow
        /// definition; the editor lets the designer pick templates.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information"), Browsable(true), Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            // Returns the stored collection object itself, so setting members on it changes what
            // the activity holds.
            get { return ((TemplateAttributeCollection)(base.GetValue(PrecedentDocumentsProperty))); }
            set
            {
                base.SetValue(PrecedentDocumentsProperty, value);
            }
        }


        /// <summary>
        /// Edited with DocumentStatusTypeEditor and forwarded into each request.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information"), Browsable(true), Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get { return ((DocumentStatusAttribute)(base.GetValue(StatusProperty))); }
            set
            {
                base.SetValue(StatusProperty, value);
            }
        }

        #region Optional Reference to a Template-Carrying Collection


        /// <summary>
        /// Only passed into the requests; it does not affect the direct path taken when Prompt is
        /// false.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information"), Browsable(true), Description("This indicates whether or not it is mandatory to create all documents.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Mandatory
        {
            get
            {
                // A null stored value is read as true.
                var mandatory = GetValue(MandatoryProperty);
                return mandatory == null ? true : (bool)mandatory;
            }
            set
            {
                base.SetValue(MandatoryProperty, value);
            }
        }


        /// <summary>
        /// Checked in ContinueAfterUserResolveSafe before any request is issued.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Automation"), Browsable(true), Description("This indicates whether or not a user will be prompted before the document is generated.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(true)]
        public bool Prompt
        {
            get
            {
                // A null stored value is read as true, matching the registered default.
                var prompt = GetValue(PromptProperty);
                return prompt == null ? true : (bool)prompt;
            }
            set
            {
                base.SetValue(PromptProperty, value);
            }
        }


        /// <summary>
        /// Read once in ContinueAfterUserResolveSafe and passed into CreateTemplates as
        /// replaceUnmatched.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Automation"), Browsable(true), Description("This indicates whether any tags that do not have a value will be left in the document.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ReplaceUnmatched
        {
            get
            {
                // A null stored value is read as true.
                var replaceUnmatched = GetValue(ReplaceUnmatchedProperty);
                return replaceUnmatched == null ? true : (bool)replaceUnmatched;
            }
            set
            {
                base.SetValue(ReplaceUnmatchedProperty, value);
            }
        }

        /// <summary>
        /// Forwarded into each request to set the checked state of the generated documents.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Automation"), Browsable(true), Description("This determines the Checked status of the document once generated.")]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool CheckedOut
        {
            get
            {
                var checkedOut = GetValue(CheckedOutProperty);
                // A null stored value is read as true.
                return checkedOut == null ? true : (bool)checkedOut;
            }
            set
            {
                SetValue(CheckedOutProperty, value);
            }
        }

        /// <summary>
        /// Forwarded into each request to say whether the document should be opened.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Automation"), Browsable(true), 
        Description("This determines the document should be opened after creation.")]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Open
        {
            get
            {
                var open = GetValue(OpenProperty);
                // A null stored value is read as true.
                return open == null ? true : (bool)open;
            }
            set
            {
                SetValue(OpenProperty, value);
            }
        }

        /// <summary>
        /// The name is looked up per workflow instance in NewDocumentCollectionPersistence.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information"), Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string Collection
        {
            get
            {
                var collection = GetValue(CollectionProperty);
                // Null becomes an empty string, so callers only need string.IsNullOrEmpty to tell
                // whether a collection is in use.
                return collection == null ? string.Empty : Convert.ToString(collection);
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// Builds a new list of template IDs on each read, in the order of
        /// PrecedentDocuments.Templates and keeping any duplicates.
        /// </summary>
        private List<int> Precedents
        {
            get
            {
                var precedentIds = new List<int>();
                foreach (var template in PrecedentDocuments.Templates)
                {
                    precedentIds.Add(template.TemplateID);
                }
                return precedentIds;
            }
        }

        /// <summary>
        /// When blank, requests are confirmed without the DocumentsCreatedConfirmed handler and no
        /// IDs are stored.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information"), Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string OutputCollection
        {
            get
            {
                var outputCollection = GetValue(OutputCollectionProperty);
                // Null becomes an empty string; callers test it with IsNullOrWhiteSpace.
                return outputCollection == null ? string.Empty : Convert.ToString(outputCollection);
            }
            set
            {
                SetValue(OutputCollectionProperty, value);
            }
        }

        /// <summary>
        /// Split on backslashes in CreateTemplates, where each segment is matched
        /// case-insensitively one level deeper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information"), Browsable(true), Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this "
            + "name does not exist then it will be defaulted to the first folder available.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string Folder
        {
            get
            {
                var folder = GetValue(FolderProperty);
                // Null becomes an empty string, which CreateTemplates treats as a request for the
                // first root folder.
                return folder == null ? string.Empty : Convert.ToString(folder);
            }
            set
            {
                SetValue(FolderProperty, value);
            }
        }

        #endregion

        #endregion


        #region Properties

        /// <summary>
        /// Groups the activity under "Documents" in the activity library.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Documents"; }
        }


        /// <summary>
        /// Adds the BatchPrecedentActivity type to the list that the base class reports.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                var ancestry = base.Ancestry;
                ancestry.Add(typeof (BatchPrecedentActivity));
                return ancestry;
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Runs the base import first and stops if it fails. When Collection is set nothing more is
        /// needed. Otherwise it imports each template found under ImportPath(path) and replaces
        /// PrecedentDocuments with the new IDs and names, in the order returned.
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // Don't need to do anything if the Collection is being used
            if (!string.IsNullOrEmpty(Collection))
            {
                return true;
            }

            // An empty result still succeeds and leaves PrecedentDocuments as an empty collection.
            var templates = DataManagement.GetTemplates(ImportPath(path));
            var templateAttributes = new List<TemplateAttribute>();

            foreach (var t in templates)
            {
                // Placeholders that ImportTemplate overwrites through its ref parameters.
                var importedTemplateId = -1;
                var importedTemplateName = String.Empty;

                // The first failed import logs and returns false before PrecedentDocuments is
                // assigned, so the existing templates stay as they were.
                if (!DataManagement.ImportTemplate(t, ref importedTemplateId, ref importedTemplateName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", t);
                    return false;
                }

                var templateAttribute = new TemplateAttribute();

                templateAttribute.TemplateID = importedTemplateId;
                templateAttribute.TemplateName = importedTemplateName;

                templateAttributes.Add(templateAttribute);
            }

            // Templates is then set through the getter; this works because the getter returns the
            // same collection object that was just stored.
            PrecedentDocuments = new TemplateAttributeCollection();
            PrecedentDocuments.Templates = templateAttributes.ToArray();

            return true;
        }



        /// <summary>
        /// Runs the base export first, skips the work when Collection is set, and writes each
        /// template that can still be found into a subfolder named after the activity.
        /// </summary>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            // Nothing to export if we are using a Collection
            if (!string.IsNullOrEmpty(Collection))
            {
                return true;
            }

            // For example, path "out" and Name "batch1" give "out\batch1".
            string destinationPath = string.Format("{0}\\{1}",path,Name);

            foreach (var template in PrecedentDocuments.Templates)
            {
                // Looks up each template as a document by its ID, with INVALID_ID for the other
                // descriptor IDs.
                var document = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, template.TemplateID,
                    InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty), null, false);

                // Templates that can no longer be found are skipped and do not make the export
                // fail.
                if (document != null)
                {
                    DataManagement.ExportTemplate(destinationPath, document);
                }
            }

            return true;
        }


        /// <summary>
        /// This determines whether the activity will be enabled in the Acticity Library
        /// or not.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Passes true as the fallback, so the activity is enabled unless the setting says
                // otherwise.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.batchprecedent.activity", true);
            }
        }

 

        /// <summary>
        /// Any exception from the main logic is logged and the activity closes, so the exception
        /// does not propagate to the workflow runtime.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Checks the referred users, the instance and the document store, and closes the activity
        /// if any is missing. It then resolves the template IDs and either creates the documents
        /// directly or issues requests and reports Executing while users respond.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            var usersBeingReferred = Users;
            
            // Must have contacted someone.
            if (usersBeingReferred == null || usersBeingReferred.Count == 0)
            {
                // Without referred users there is nobody to create or be asked for documents, so
                // the activity ends.
                return ActivityExecutionStatus.Closed;
            }

            var wid = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (wid == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Title must stay at index 0 and Description at index 1; both are read back by
            // position after substitution.
            var replacementStrings = new List<string>() { Title, Description };

            // Check if the SourceObject has a parent source object...
            if (wid.ParentInstanceId != Guid.Empty)
            {
                var parentWID = WorkflowInstanceDataManager.Instance.GetInstance(wid.ParentInstanceId);

                // If we have a primary source object use it if not we might need to go to the parent with a fix all.
                // Currently we don't have a test condition for it and it may be easier ot assume the obvious.
                if( parentWID.SourceObject != null)
                {
                    // For a child instance, the parent's source object is passed as extra context
                    // for the substitution when it exists.
                    replacementStrings = DocumentLibraryUtil.Instance.TextSubstitution(
                        wid.SourceObject,
                        replacementStrings,
                        parentWID.SourceObject,
                        null);
                }
                else
                {
                    replacementStrings = DocumentLibraryUtil.Instance.TextSubstitution(
                        wid.SourceObject,
                        replacementStrings,
                        null,
                        null);
                }
            }
            else
            {
                replacementStrings = DocumentLibraryUtil.Instance.TextSubstitution(
                    wid.SourceObject,
                    replacementStrings,
                    null,
                    null);
            }

            // TextSubstitution is expected to return the strings in the same order they were
            // given.
            var activityTitle = replacementStrings[0];
            var activityDescription = replacementStrings[1];

            // Track here because Reporting cannot set the userinfo.
            if (broadcastId == -1)
            {
                TrackData(new UserActionTrackData(usersBeingReferred[0], Name, activityTitle,
                    string.Format("Requesting multiple document production for '{0}'", usersBeingReferred[0].FriendlyName)));
            }
            else
            {
                TrackData(new UserActionTrackData(wid.InstanceOwner, Name, activityTitle,
                    string.Format("Broadcasting request for multiple document production for '{0}' to '{1}' users.", activityTitle,
                                  User)));
            }

            // Identify the Document Store 
            var documentStore = SourceObjectBroker.Broker.ObtainArchiveSourceObject(wid.SourceObject,
                                                                                    wid.InstanceId);

            // Without a document store no request can be built, so the failure is tracked and the
            // activity closes.
            if (documentStore == null)
            {
                TrackData(new UserActionTrackData(wid.InstanceOwner, Name, activityTitle,
                                                  string.Format(
                                                      "It was not possible to determine a Document Store for '{0}'.",
                                                      wid.SourceObject.Name)));

                return ActivityExecutionStatus.Closed;
            }


            // The Precedent documents
            var templatesToBeCreated = string.IsNullOrEmpty(Collection)
                                           ? Precedents
                                           : NewDocumentCollectionPersistence.Instance.Find(wid.InstanceId, Collection);

            // The IDs come from Precedents when Collection is empty, or from the instance's stored
            // collection otherwise; an empty result is tracked and ends the activity.
            if (templatesToBeCreated.Count == 0)
            {
                TrackData(new UserActionTrackData(wid.InstanceOwner, Name, activityTitle,
                                                  string.Format(
                                                      "It was not possible to find the template documents for '{0}'.",
                                                      wid.SourceObject.Name)));

                return ActivityExecutionStatus.Closed;
            }

            // When Prompt is false, the documents are created directly with the first referred
            // user as their creator. If this throws, the error is logged and control falls through
            // to the request loop, so the users are still asked.
            if (!Prompt)
            {
                try
                {
                    var documents = CreateTemplates(wid, templatesToBeCreated, ReplaceUnmatched, usersBeingReferred[0], Folder);
                    // A blank OutputCollection or an empty result skips saving; each created
                    // document ID is saved under the collection name for this instance.
                    if (!string.IsNullOrWhiteSpace(OutputCollection) && documents.Count > 0)
                    {
                        foreach (var document in documents)
                        {
                            NewDocumentCollectionPersistence.Instance.Save(wid.InstanceId, OutputCollection, document.ID);
                        }
                    }
                    return ActivityExecutionStatus.Closed;
                }
                catch (Exception exception)
                {
                    CMSLogger.Logger.Error(exception);
                    // Go back to creating a request
                }
            }

            // Issues one request per referred user, each with a fresh ID. A failure to issue a
            // request closes the activity at once; requests issued earlier in the loop stay as
            // they are.
            foreach (var user in usersBeingReferred)
            {
                var requestId = UidGenerater.Instance.Next;

                var activityRequest = new CreatePrecedentActivityRequestInfo(requestId, activityTitle, WorkflowInstanceId, documentStore,
                    Broadcast, broadcastId, user, templatesToBeCreated, Status, Mandatory, Folder,CheckedOut,Open);

                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequest, activityDescription))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // The DocumentsCreatedConfirmed handler is only attached when there is an output
                // collection to fill.
                var status = string.IsNullOrWhiteSpace(OutputCollection) ? ConfirmRequest(context, activityRequest)
                    : ConfirmRequest(context, activityRequest, DocumentsCreatedConfirmed);
                // Any status other than Executing is returned immediately and the remaining users
                // get no request.
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // All requests are out and waiting for confirmation.
            return ActivityExecutionStatus.Executing;
        }


        /// <summary>
        /// Resolves the target folder and the document store, builds the tag values for the source
        /// object, and then adds one document per template. Each document is named from its tags
        /// and a CREATE notification is fired for it. A template that is missing or fails is
        /// skipped, so the returned list may be shorter than templateIds. The list is empty when no
        /// folder or store is found.
        /// </summary>
        private List<IDocumentInfo> CreateTemplates(WorkflowInstanceData wid, List<int> templateIds, bool replaceUnmatched, IUserInfo userInfo, string folder)
        {
            var precedentsCreated = new List<IDocumentInfo>();

            IFolderInfo destinationFolderInfo = null;

            int sourceObjectID = wid.SourceObject.ID;

            // For a child workflow, the parent instance supplies the document store and the owner
            // of the added documents.
            var rootWID = wid.ParentInstanceId != Guid.Empty ?
                WorkflowInstanceDataManager.Instance.GetInstance(wid.ParentInstanceId) : wid;

            // Folders are looked up under the parent's case or client, if it is one; otherwise
            // they are looked up under this instance's own source object.
            if (rootWID.SourceObject is CaseInfoDescriptor || rootWID.SourceObject is ClientInfoDescriptor)
            {
                sourceObjectID = rootWID.SourceObject.ID;
            }

            // For example, "Letters\Outgoing" gives ["Letters","Outgoing"], and an empty Folder
            // gives no segments, so the loop below does not run.
            var folderPaths = folder.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            var rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(sourceObjectID);
            var defaultFolder = rootFolders.FirstOrDefault();

            // Matches one segment per level, going down into a folder's subfolders after each
            // match. It stops at the first miss, so the deepest matched folder is kept: with root
            // folders [A,B] and Folder "B\X", where B holds only Y, the result is B.
            for (int i = 0; i < folderPaths.Length; i++)
            {
                folder = folderPaths[i];
                if (!CheckFoldersForMatch(folder, ref destinationFolderInfo, rootFolders))
                {
                    break;
                }
                rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(destinationFolderInfo.ID);
            }

            // Since CheckFoldersForMatch falls back to the first folder at the top level, this is
            // null only when there are no segments or no root folders. An unmatched name such as
            // "Z" with roots [A,B] therefore gives A, not a new folder.
            if (destinationFolderInfo == null)
            {
                // An existing first folder is used when Folder is blank or the last segment tried
                // is blank.
                if (defaultFolder != null && (!folderPaths.Any() || string.IsNullOrWhiteSpace(folder)))
                {
                    // Use the first default folder.
                    destinationFolderInfo = defaultFolder;
                }
                else
                {
                    try
                    {
                        // Creates a root folder named after the first existing root folder, or
                        // "Documents" when there is none or that name is blank.
                        destinationFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(sourceObjectID, defaultFolder != null && !string.IsNullOrWhiteSpace(defaultFolder.Name) ? defaultFolder.Name : "Documents", false);
                    }
                    catch (Exception exc)
                    {
                        // Use the first default folder.
                        destinationFolderInfo = defaultFolder;
                        CMSLogger.Logger.Error(exc);
                    }
                }
            }

            // With no folder to put documents in, nothing is created.
            if (destinationFolderInfo == null)
            {
                return precedentsCreated;
            }

            // Identify the Document Store 

            var documentStore = SourceObjectBroker.Broker.Obtain(rootWID.SourceObject);

            // The store is taken from the root instance's source object; without it, nothing is
            // created.
            if (documentStore == null)
            {
                return precedentsCreated;
            }

            // Obtain the TextReplacementList for this Source Object

            TextReplacementObject textReplacementObject = TextReplacementUtil.GetTextReplacementObject(documentStore); ;

            // When a child instance works on a different object from its parent, the replacement
            // values are narrowed to the child's source object.
            if (rootWID.InstanceId != wid.InstanceId && rootWID.SourceObject.ID != wid.SourceObject.ID)
            {
                textReplacementObject = textReplacementObject.SubTextReplacementObject(InfoLite.Instance(wid.SourceObject.ID,
                    wid.SourceObject.ModelId, wid.SourceObject.Name), true);
            }

            // Create the Templates

            foreach (var templateId in templateIds)
            {
                // A template that cannot be found is skipped without logging.
                var templateDocument = DocumentMgmtSessionSingleton.MasterSession.GetDocument(templateId, null);
                if (templateDocument == null)
                {
                    continue;
                }

                // When the template has exactly one child whose name without extension is "Tags"
                // (compared case-insensitively, so "tags.docx" matches), the tags are read from
                // that child. The template document itself is still the one that is added.
                var innerTemplateDocument = DocumentMgmtSessionSingleton.MasterSession.GetDocument(templateId, null);
                var children = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(innerTemplateDocument.ID, false);
                if (children.Count == 1 && string.Compare(FileSystemLayer.GetFileNameWithoutExtension(children[0].Name), "Tags", true) == 0)
                {
                    innerTemplateDocument = children[0];
                }

                // Obtain the tags for this Template

                var tags = DocumentLibraryUtil.Instance.Assembly.GetTags(new List<IDocumentInfo>() { innerTemplateDocument });

                // Without a replacement object, the tags keep whatever values GetTags gave them.
                if (textReplacementObject != null)
                {
                    // Replacement values are looked up by tag name.
                    var tagsToBeReplaced = textReplacementObject.SimpleOrFirst;

                    var tagsToRemove = new List<ITag>();

                    // Match the tags with the Text Replacement

                    foreach (var tag in tags)
                    {
                        if (tagsToBeReplaced.ContainsKey(tag.Name))
                        {
                            tag.Value = tagsToBeReplaced[tag.Name].Value;
                        }
                        else if (!replaceUnmatched)
                        {
                            // Removal is deferred until after the loop, because removing from the
                            // list while enumerating it would throw.
                            tagsToRemove.Add(tag);
                        }
                    }

                    foreach (var tagToRemove in tagsToRemove)
                    {
                        tags.Remove(tagToRemove);
                    }
                }

                // Save the Template in the Document Store

                try
                {
                    // Renames the fetched template object in place before it is added as the new
                    // document.
                    var document = GetValidDocumentName(templateDocument, tags);

                    // The second ID is the client ID when the root object is a data-driven case,
                    // and the root object's own ID otherwise.
                    var newDocument = DocumentLibraryUtil.Instance.Assembly.AddDocument(document,
                                                                     rootWID.SourceObject.ID, (rootWID.SourceObject as IDataDrivenCaseInfo) != null ?
                                                                     ((rootWID.SourceObject as IDataDrivenCaseInfo).ClientId) : rootWID.SourceObject.ID,
                                                                     new FolderInfoDescriptor(destinationFolderInfo),
                                                                     tags, userInfo.ID);

                    // Fires a CREATE notification for the new document under its model name, for
                    // the user creating the batch.
                    NotificationMgmtSessionSingleton.Session.Fire(
                        new ObjectEventArgs(
                            newDocument.Model.ModelName,
                            NotificationType.CREATE,
                            newDocument,
                            userInfo.ID,
                            true));

                    precedentsCreated.Add(newDocument);
                }
                catch (Exception document)
                {
                    // A failure for one template is logged and the loop goes on to the next one.
                    CMSLogger.Logger.Error(document);
                }
            }

            return precedentsCreated;
        }

        /// <summary>
        /// Returns true only when a folder in searchFolders has the given name, compared
        /// case-insensitively, and makes that folder the destination. If destinationFolderInfo
        /// starts as null, it is first set to the first folder in the list and stays there on a
        /// miss. A blank name stops right there and returns false, which selects the first folder.
        /// </summary>
        private static bool CheckFoldersForMatch(string folder, ref IFolderInfo destinationFolderInfo, List<IFolderInfo> searchFolders)
        {
            bool folderMatches = false;
            foreach (var rootFolder in searchFolders)
            {
                if (destinationFolderInfo == null)
                {
                    // Use the first default folder.
                    destinationFolderInfo = rootFolder;

                    // Case where we have been asked to put things in the first/root folder.
                    if (string.IsNullOrWhiteSpace(folder))
                    {
                        break;
                    }
                }

                // For example, "letters" matches a folder named "Letters".
                if (string.Compare(rootFolder.Name, folder, true) == 0)
                {
                    folderMatches = true;
                    destinationFolderInfo = rootFolder;
                    break;
                }
            }
            return folderMatches;
        }

        /// <summary>
        /// Gets a valid document name from a document name that could contain invalid characters
        /// </summary>
        /// <param name="document">document which to modify. This document will contain valid characters after execution</param>
        /// <param name="tags">tag list for replacing any hard-tags found in the document name </param>
        /// <returns>the document that got passed in with modifications</returns>
        private IDocumentInfo GetValidDocumentName(IDocumentInfo document, List<ITag> tags)
        {
            // With no tags, the name is returned untouched and DocumentHelper.GetValidDocumentName
            // is not applied to it.
            if (tags != null && tags.Count > 0)
            {
                // The title part is stripped by DocumentNameWithoutTitle before the placeholders
                // are substituted.
                var updatedName = DoNameTextSubstitution(DocumentHelper.DocumentNameWithoutTitle(document.Name), tags);
                document.Name = updatedName;
            }

            return document;
        }

        /// <summary>
        /// Replaces each "-tagname-" placeholder with that tag's value and then passes the result
        /// through DocumentHelper.GetValidDocumentName. For example, "Letter -ref-.docx" with tag
        /// ref = "42" becomes "Letter 42.docx". An empty name skips substitution but is still
        /// validated.
        /// </summary>
        private string DoNameTextSubstitution(string name, List<ITag> tags)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (var tag in tags)
                {
                    // Only simple primitive tags without ":" are replaced; those containing ":" 
                    // usually mean that they're out of context. The documentid tag is never replaced.
                    if (!((tag is PrimitiveTag) && tag.Data.IndexOf(SpecialTagConstants.COLON) == -1)
                        || System.Collections.CaseInsensitiveComparer.Default.Compare(tag.Name, @"documentid") == 0)
                    {
                        continue;
                    }

                    string tagKey = string.Format("-{0}-", tag.Name);
                    // Replacement is ordinal and case-sensitive and covers every occurrence; a
                    // null tag value removes the placeholder.
                    name = name.Replace(tagKey, tag.Value);
                }
            }

            return DocumentHelper.GetValidDocumentName(name);
        }

        /// <summary>
        /// Queue handler attached by ConfirmRequest when OutputCollection is set. It detaches
        /// itself, takes the child request and removes the queue, tracks the confirmation and saves
        /// the created document IDs under OutputCollection. Every path ends by closing the
        /// activity.
        /// </summary>
        private void DocumentsCreatedConfirmed(object sender, QueueEventArgs e)
        {
            // The workflow runtime raises this event with the execution context as the sender.
            var context = sender as ActivityExecutionContext;
            var queue = GetQueue(context, e.QueueName);

            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Detaching before dequeuing keeps the handler from running again for this queue.
            queue.QueueItemAvailable -= DocumentsCreatedConfirmed;

            var childActivityRequest = queue.Dequeue() as IActivityRequestInfo;

            // The queue is removed before the checks below, so it is gone even when the activity
            // closes early.
            RemoveQueue(context, e.QueueName);

            if (childActivityRequest == null)
            {
                context.CloseActivity();
                return;
            }

            // The confirming user falls back to the instance owner when no user is recorded for
            // the request or the recorded user cannot be found.
            var userID = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
            var userInfo = userID == InfoBase.INVALID_ID ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId) 
                : UserMgmtSingleton.Session.GetUserByID(userID);

            if (userID != InfoBase.INVALID_ID && userInfo == null)
            {
                userInfo = WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId);
            }

            TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("Request Confirmed.")));

            var user = AssignedUser;

            // Without an assigned user, the activity closes without saving anything to the output
            // collection.
            if (user == null || user.ID == UserInfo.EmptyUser.ID)
            {
                context.CloseActivity();
                return;
            }

            var wid = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (wid == null)
            {
                context.CloseActivity();
                return;
            }

            // Only a List of IDocumentInfo is saved; any other result type, or an empty list,
            // stores nothing.
            var documentsCreated = childActivityRequest.Result as List<IDocumentInfo>;
            if (documentsCreated != null && documentsCreated.Count > 0)
            {
                foreach (var document in documentsCreated)
                {
                    NewDocumentCollectionPersistence.Instance.Save(wid.InstanceId, OutputCollection, document.ID);
                }
            }

            RemoveQueue(context, e.QueueName);

            context.CloseActivity();
        }

        #endregion
    }
}
