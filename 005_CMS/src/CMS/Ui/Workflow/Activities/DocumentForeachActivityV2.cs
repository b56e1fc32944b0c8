/*
 * Runs a workflow step that copies template documents into a document folder of the workflow's
 * source object, once for each element of a one-to-many collection attribute on that object. The
 * templates come from the Templates property or, when Collection is set, from document ids stored
 * against the workflow instance under that collection name. The validator rejects designs that
 * give both template sources or neither, that enable Broadcast, or that lack an Attribute. At run
 * time, ContinueAfterUserResolve resolves the archive object, the template ids, the list attribute
 * and the target folder, then adds one document per element and template. Every path returns
 * Closed, after tracking a message or logging an error where something is missing. Import and
 * Export move the template documents to or from a path only when Collection is empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Collections.Generic;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    #region Validator

    /// <summary>
    /// Checks the design-time settings of DocumentForeachActivityV2 and refuses to be applied to
    /// any other type.
    /// </summary>
    internal sealed class DocumentForeachActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Null arguments and a wrong activity type throw instead of returning errors. The
        /// activity-specific errors are added to whatever the base validator returns.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (obj == null)
                throw new ArgumentNullException("obj");

            DocumentForeachActivityV2 activity = obj as DocumentForeachActivityV2;

            // ensure that this is being used with a Document For eac activity
            if (activity == null)
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");

            ValidationErrorCollection validationErrorCollection = base.Validate(manager, obj);

            // The activity checks run only when the activity has a parent, so an unparented
            // activity gets only the base errors.
            if (activity.Parent != null)
            {
                // Reports an error when no template source is given. A null Templates, a null
                // array or an empty array all count as no templates, so an empty Collection with a
                // zero-length Templates array fails.
                if (
                    string.IsNullOrEmpty(activity.Collection) &&
                    (activity.Templates == null || activity.Templates.Templates == null || (activity.Templates.Templates != null && activity.Templates.Templates.Length == 0))
                    )
                    validationErrorCollection.Add(new ValidationError(string.Format("{0} - A New Document Foreach Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", activity.Title), 0));

                // Reports an error when both sources are given. Together with the previous check,
                // a valid design has exactly one of Collection and a non-empty Templates.
                if (
                    (!string.IsNullOrEmpty(activity.Collection)) &&
                    activity.Templates != null && activity.Templates.Templates != null && activity.Templates.Templates.Length != 0
                    )
                    validationErrorCollection.Add(new ValidationError(string.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", activity.Title), 0));

                // Broadcast is rejected whenever it is set.
                if (activity.Broadcast)
                    validationErrorCollection.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in with this activity.", activity.Title), 0));


                // Both a null Attribute and an Attribute with an empty name fail.
                if (activity.Attribute == null || string.IsNullOrEmpty(activity.Attribute.Attribute))
                    validationErrorCollection.Add(new ValidationError(string.Format("{0} - An Attribute must be provided to supply the collection to loop over.", activity.Title), 0));
            }

            return validationErrorCollection;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DocumentForeachActivityValidatorV2()
            : base()
        {
        }
    }

    #endregion

    #region Activity

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentForeachActivityValidatorV2))]
    [Designer(typeof(DocumentForeachActivityDesigner))]
    public class DocumentForeachActivityV2 : AActivityV2
    {
        /// <summary>
        /// The explicit template list, stored as a workflow dependency property so it is serialised
        /// with the activity. Its TemplateIDs feed TemplateIds when Collection is empty.
        /// </summary>
        public static DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(TemplateAttributeCollection), typeof(DocumentForeachActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.PrecedentSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information"), Browsable(true), Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection Templates
        {
            get { return (TemplateAttributeCollection)this.GetValue(TemplatesProperty); }
            set { this.SetValue(TemplatesProperty, value); }
        }

        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(DocumentForeachActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.DocumentStatusTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information"), Browsable(true), Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get { return (DocumentStatusAttribute)this.GetValue(StatusProperty); }
            set { this.SetValue(StatusProperty, value); }
        }

        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(DocumentForeachActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        public string Collection
        {
            // Unset reads as an empty string. An empty Collection selects the Templates list in
            // the validator, in Import and Export, and at run time.
            get
            {
                object o = GetValue(CollectionProperty);
                return o != null ? Convert.ToString(o) : string.Empty;
            }

            set { SetValue(CollectionProperty, value); }
        }

 

        /// <summary>
        /// Declared with new, so it hides the inherited OutputCollection and registers its own
        /// dependency property for this activity type.
        /// </summary>
        public new static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(string), typeof(DocumentForeachActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        public new string OutputCollection
        {
            get
            {
                object o = GetValue(OutputCollectionProperty);
                return o != null ? Convert.ToString(o) : string.Empty;
            }

            set { SetValue(OutputCollectionProperty, value); }
        }

        /// <summary>
        /// GetFolder compares this value case-insensitively with the names of the root folders. An
        /// empty or unmatched value falls back to the first root folder.
        /// </summary>
        public static DependencyProperty FolderProperty = DependencyProperty.Register("Folder", typeof(string), typeof(DocumentForeachActivityV2));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this name does not exist then it will be defaulted to the first folder available.")]
        [DefaultValue("")]
        public string Folder
        {
            get
            {
                object o = GetValue(FolderProperty);
                return o != null ? Convert.ToString(o) : string.Empty;
            }

            set { SetValue(FolderProperty, value); }
        }

        /// <summary>
        /// Names the source-object attribute whose value must be a List of
        /// IDataDrivenOneToManyInfo. Each element of that list drives one round of document
        /// creation.
        /// </summary>
        public static DependencyProperty AttributeProperty = DependencyProperty.Register("Attribute", typeof(BranchAttribute), typeof(DocumentForeachActivityV2));
        [Editor(typeof(CMS.Ui.Workflow.Editors.BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information"), Description("This is the attribute of the Source Object that identifies the objects to be assembled")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute Attribute
        {
            get { return (BranchAttribute)this.GetValue(AttributeProperty); }
            set { this.SetValue(AttributeProperty, value); }
        }

        /// <summary>
        /// This is a helper accessor. It assumes that the grouping of the activity is being used to reflect it's bet fit within a category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Documents"; }
        }

        /// <summary>
        /// Runs the base import first and stops on its failure. With Collection set, templates are
        /// found at run time, so nothing is imported. Otherwise every template file that
        /// DataManagement.GetTemplates finds under ImportPath(path) is imported, and Templates is
        /// rebuilt from the returned ids and names.
        /// </summary>
        public override bool Import(string path, CMS.Business.User.IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
                return false;

            // Check to see if have instructed not to import document tempaltes
            if (!string.IsNullOrEmpty(Collection))
                return true;

            List<string> paths = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> attributes = new List<TemplateAttribute>();
            foreach (string twoEpath in paths)
            {
                int templateid = -1;
                string templatename = string.Empty;
                // The first template that fails to import logs an error and returns false.
                // Templates is left as it was, because it is assigned only after the loop.
                if (!DataManagement.ImportTemplate(twoEpath, ref templateid, ref templatename, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", twoEpath);
                    return false;
                }

                TemplateAttribute attribute = new TemplateAttribute();
                attribute.TemplateID = templateid;
                attribute.TemplateName = templatename;
                attributes.Add(attribute);
            }

            // Replaces any earlier list rather than merging with it. If no template files were
            // found, this stores an empty array, which the validator then reports as no templates.
            Templates = new TemplateAttributeCollection();
            Templates.Templates = attributes.ToArray();

            return true;
        }

        /// <summary>
        /// Mirrors Import. It runs the base export, skips templates when Collection is set, and
        /// otherwise writes each template document into a subfolder named after the activity.
        /// </summary>
        public override bool Export(string path, CMS.Business.User.IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
                return false;

            // Check to see if we have instructed not to export document templates
            if (!string.IsNullOrEmpty(Collection))
                return true;

            // Builds the target path; for example, path "exports" and Name "foreach1" give
            // "exports\foreach1".
            string fullpath = string.Format(@"{0}\{1}", path, Name);
            foreach (TemplateAttribute attribute in Templates.Templates)
            {
                // A template id that no longer resolves to a document is skipped without an error,
                // and the export still returns true.
                IDocumentInfo templatedoc = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new CMS.Business.Doc.Impl.DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, attribute.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty));
                if (templatedoc != null)
                    DataManagement.ExportTemplate(fullpath, templatedoc);
            }

            return true;
        }

        public DocumentForeachActivityV2()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Reads the configuration flag and treats a missing setting as enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.documentforeach.activity", true);
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Wraps the real work so that any exception is logged and the activity reports Closed
        /// instead of letting the exception escape.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Works synchronously and issues no user request, so every return, including success, is
        /// Closed. Missing users, a missing instance, archive, templates, list attribute or folder
        /// each end the step early; all but the first two leave a tracked message.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = Users;
            if ((users == null) || (users.Count == 0))
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
                return ActivityExecutionStatus.Closed;

            // Applies text substitution against the source object to the title and description as
            // one list. Index 0 is the title and index 1 the description, and the title labels the
            // tracked messages.
            List<string> textsubst = new List<string>() { Title, Description };
            textsubst = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, textsubst, null, null);
            string title = textsubst[0];
            string description = textsubst[1];

            // obtain the archive - logic is slightly different here since we may not be using the batch document root to stire our docuemnt
            IDDInfoDescriptor archivesourceobject = SourceObjectBroker.Broker.ObtainArchiveSourceObject(data.SourceObject, data.InstanceId);
            // Documents are stored against the archive source object, not directly against
            // data.SourceObject.
            if (archivesourceobject == null)
            {
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, title, string.Format("It was not possible to determine a Document Store for '{0}'.", data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // Interrogate the list of document that we are to use as templates
            List<int> templatesIds = string.IsNullOrEmpty(Collection) ? TemplateIds : NewDocumentCollectionPersistence.Instance.Find(data.InstanceId, Collection);
            // With Collection empty, the ids come from the Templates property in order. Otherwise
            // they are the ids saved for this instance under that name, as
            // DocumentImportActivityV2 does with NewDocumentCollectionPersistence.Save. An empty
            // result ends the step.
            if (templatesIds.Count == 0)
            {
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, title, string.Format("It was not possible to find the template documents for '{0}'.", data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // attempt to obtain the 'masaged' source object with the required attribute included
            IDataDrivenInfo masagedsourceobject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(archivesourceobject, null);

            // Ensure we are dealing with a collection that is associated with this data driven object... it may be a root such as 'Entities' as opposed to this being a one to many or many to many link
            IDataDrivenAttribute listAttribute = (((Attribute != null) ? EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(Attribute.Attribute, masagedsourceobject), masagedsourceobject) : null));
            // The attribute must resolve on the object obtained from the archive, and its value
            // must be the one-to-many list type. A root-level collection or any other value type
            // is tracked and closes the step.
            if ((listAttribute == null) || (!(listAttribute.Value is List<IDataDrivenOneToManyInfo>)))
            {
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, title, string.Format("{0} does not reference a one to many collection of '{1}'.", Attribute.Attribute, data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // Ensure we have all the information that we need to run this activity...
            IFolderInfoDescriptor folder = GetFolder(masagedsourceobject);
            // With no root folders there is nowhere to store documents, so the step ends.
            if (folder == null)
            {
                TrackData(new UserActionTrackData(data.InstanceOwner, this.Name, title, string.Format("{0} does not have any document folders.", data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // The list is read once, when the loop starts, so overwriting listAttribute.Value with
            // a one-element OneToManyCollection does not disturb the iteration. The new collection
            // is keyed by the element's FKID. With three elements and two templates, AddDocument
            // is called six times.
            foreach (IDataDrivenOneToManyInfo element in listAttribute.Value as List<IDataDrivenOneToManyInfo>)
            {
                listAttribute.Value = new OneToManyCollection(element.FKID) { element };

                // roll through the template files and clone them to the destination object
                foreach (int id in templatesIds)
                {
                    // The simple replacement table is rebuilt from masagedsourceobject for every
                    // template of every element, after listAttribute.Value has been set to the
                    // current element.
                    Dictionary<string, TextReplacement> simpleReplacementReq = TextReplacementUtil.GetTextReplacementObject(masagedsourceobject).Simple;

                    // obtain the document
                    IDocumentInfo document = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new CMS.Business.Doc.Impl.DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, id, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty));

                    // get the tags and populates their values...
                    List<ITag> myTags = DocumentLibraryUtil.Instance.Assembly.GetTags(new List<IDocumentInfo>() { document });
                    // Each tag takes the value of the first replacement key equal to its name,
                    // ignoring case. Tags with no matching key keep their value.
                    foreach (ITag newTag in myTags)
                    {
                        foreach (string key in simpleReplacementReq.Keys)
                        {
                            if (string.Compare(newTag.Name, key, true) == 0)
                            {
                                newTag.Value = simpleReplacementReq[key].Value;
                                break;
                            }
                        }
                    }

                    // add this file to the client
                    try
                    {
                        // The first id is the object's own ID. The second is the case's ClientId
                        // when the object is an ICaseInfo, and the object's ID otherwise. The
                        // first resolved user is recorded as the adder. A failure logs and closes
                        // at once, so documents already added for earlier elements or templates
                        // stay in place.
                        DocumentLibraryUtil.Instance.Assembly.AddDocument(document, masagedsourceobject.ID, (masagedsourceobject is ICaseInfo) ? (masagedsourceobject as ICaseInfo).ClientId : masagedsourceobject.ID, folder, myTags, Users[0].ID);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);
                        return ActivityExecutionStatus.Closed;
                    }
                }
            }

            return ActivityExecutionStatus.Closed;
        }


        #endregion

        #region Helper properties and methods

        /// <summary>
        /// Lists the TemplateIDs in the order of the Templates array, duplicates included. Used
        /// only when Collection is empty.
        /// </summary>
        private List<int> TemplateIds
        {
            get
            {
                List<int> ret = new List<int>();
                foreach (TemplateAttribute tmpl in Templates.Templates)
                {
                    ret.Add(tmpl.TemplateID);
                }
                return ret;
            }
        }
 
        /// <summary>
        /// Picks the target folder from the root folders of info.ID. A non-empty Folder is matched
        /// case-insensitively, so "letters" matches "Letters". Otherwise, or when nothing matches,
        /// the first root folder is used, and null means the object has no root folders.
        /// </summary>
        private IFolderInfoDescriptor GetFolder(IInfo info)
        {
            //get the first folder of the archive
            List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(info.ID);
            if (!string.IsNullOrEmpty(Folder))
            {
                foreach (IFolderInfo folder in folders)
                {
                    if (string.Compare(folder.Name, Folder, true) == 0)
                        return new FolderInfoDescriptor(folder);
                }
            }

            return folders.Count != 0 ? new FolderInfoDescriptor(folders[0]) : null;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the default title and toolbox name, a status of -1 with an empty name, and an empty
        /// Folder, so a new activity uses the first root folder.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "New Document Foreach";
            this.Status = new DocumentStatusAttribute(-1, string.Empty);
            Folder = string.Empty;
        }

        #endregion
    }

    #endregion

    #region Designer

    /// <summary>
    /// Gives the activity its designer theme through the attribute; the designer adds nothing to
    /// AActivityDesigner.
    /// </summary>
    [System.Workflow.ComponentModel.Design.ActivityDesignerThemeAttribute(typeof(DocumentForeachActivityTheme))]
    public class DocumentForeachActivityDesigner : AActivityDesigner
    {
    }

    /// <summary>
    /// Draws the activity box with a diagonal gradient from WhiteSmoke to Pink and a gray border.
    /// </summary>
    public class DocumentForeachActivityTheme : ActivityDesignerTheme
    {
        public DocumentForeachActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.Color.Pink;
            this.BorderColor = System.Drawing.Color.Gray;
        }
    }

    #endregion
}
