/*
 * Represents one open workflow document as a tab page. It holds the loader, design surface and
 * view that WorkflowDesignerControl assigns, and moves its event handlers whenever those are
 * reassigned. Setting Document downloads the file and sets its read-only attribute to match
 * ownership. The caption shows the file name, with "(Read-Only)" for pages the user cannot edit or
 * a trailing "*" while changes are unsaved. Loader change and save events drive IsDirty, and a
 * double-click on a single selected activity is raised as ActivityDoubleClicked.
 */
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Util;
using DevExpress.XtraTab;
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using tab = DevExpress.XtraTab;
using Stream = System.IO.Stream;

namespace CMS.Ui.Workflow.Designer
{
    public class WorkflowTabPage : XtraTabPage
    {
        #region Events

        public delegate void ActivityEventHandler(IActivityInfo activityInfo);
        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of any serialization of
        /// the page.
        /// </summary>
        [field: NonSerialized]
        public event ActivityEventHandler ActivityDoubleClicked;

        #endregion

        #region Properties

        /// <summary>
        /// The setter moves the WorkflowChanged and WorkflowSaved subscriptions from the old loader
        /// to the new one, so assigning null detaches the page completely.
        /// </summary>
        public WorkflowLoader WorkflowLoader
        {
            get { return workflowLoader; }
            set
            {
                if (workflowLoader != null)
                {
                    workflowLoader.WorkflowChanged -= this.OnWorkflowChanged;
                    workflowLoader.WorkflowSaved -= this.OnWorkflowSaved;
                }

                workflowLoader = value;

                if (workflowLoader != null)
                {
                    workflowLoader.WorkflowChanged += this.OnWorkflowChanged;
                    workflowLoader.WorkflowSaved += this.OnWorkflowSaved;
                }
            }
        }

        public DesignSurface DesignSurface
        {
            get { return designSurface; }
            set { designSurface = value; }
        }

        /// <summary>
        /// Moves the DoubleClick subscription in the same way, so a discarded view no longer raises
        /// activity events for this page.
        /// </summary>
        public WorkflowView WorkflowView
        {
            get { return workflowView; }
            set
            {
                if (workflowView != null)
                {
                    workflowView.DoubleClick -= this.OnDoubleClick;
                }

                workflowView = value;

                if (workflowView != null)
                {
                    workflowView.DoubleClick += this.OnDoubleClick;
                }
            }
        }

        /// <summary>
        /// Computed on every call from the document and the current user's ID, not stored.
        /// </summary>
        public string Xoml
        {
            get
            {
                return DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);
            }
        }

        /// <summary>
        /// Writable only when the user owns the document and VerifyDocumentIsOnCurrentMachine
        /// accepts the owner machine. The check is recomputed on every call.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return ((documentInfo.Owner != Authentication.Instance.LoggedOnUser.ID) || (!FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine)));
            }
        }

        /// <summary>
        /// Downloads the document and uses the returned path. For a non-owner the file is made
        /// read-only, for the owner on the owning machine the flag is cleared, and for the owner
        /// elsewhere it is left unchanged. The caption is then set from ReadOnly.
        /// </summary>
        public IDocumentInfo Document
        {
            get { return documentInfo; }
            set
            {
                documentInfo = value;
                string test = DocumentController.DownloadDocument(documentInfo, null);

                // Ensure readonly attribute is correctly set if logged on user is not the owner
                if (documentInfo.Owner != Authentication.Instance.LoggedOnUser.ID && (File.GetAttributes(test) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    File.SetAttributes(test, FileAttributes.ReadOnly);
                else if (documentInfo.Owner == Authentication.Instance.LoggedOnUser.ID && FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
                {
                    // Ensure no readonly attribute is set if the logged on user is the owner                    
                    if ((File.GetAttributes(test) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // A failure to clear the flag is only logged, and the page still opens.
                        try { File.SetAttributes(test, FileAttributes.Normal); }
                        catch (Exception e) { CMSLogger.Logger.Error(e); }
                    }
                }


                // Example: a document named "Approval.xoml" that is read-only for this user is
                // captioned "Approval (Read-Only)".
                this.Text = ReadOnly ? string.Format("{0} (Read-Only)", Path.GetFileNameWithoutExtension(documentInfo.Name)) : Path.GetFileNameWithoutExtension(documentInfo.Name);

            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        #endregion

        #region Members

        WorkflowLoader workflowLoader = null;
        DesignSurface designSurface = null;
        WorkflowView workflowView = null;
        IDocumentInfo documentInfo = null;
        /// <summary>
        /// This public field backs IsDirty and can also be written directly.
        /// </summary>
        public bool isDirty = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Going through the Document setter means that constructing a page downloads the file.
        /// </summary>
        public WorkflowTabPage(IDocumentInfo documentInfo)
        {
            this.Document = documentInfo;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises ActivityDoubleClicked only when a loader and a subscriber exist, exactly one
        /// component is selected in the loader's service host, and that component is an
        /// IActivityInfo.
        /// </summary>
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            if (this.WorkflowLoader == null)
                return;

            if (this.ActivityDoubleClicked == null)
                return;

            ISelectionService selection = this.WorkflowLoader.ServiceHost.GetService(typeof(ISelectionService)) as ISelectionService;

            if (selection.SelectionCount != 1)
                return;

            IActivityInfo activityInfo = selection.PrimarySelection as IActivityInfo;

            if (activityInfo == null)
                return;

            this.ActivityDoubleClicked(activityInfo);
        }

        /// <summary>
        /// Read-only pages ignore both loader events, so their caption keeps "(Read-Only)" and
        /// IsDirty stays false.
        /// </summary>
        private void OnWorkflowSaved(object sender, System.EventArgs e)
        {
            if (this.ReadOnly == true)
                return;

            this.Text = Path.GetFileNameWithoutExtension(documentInfo.Name);
            this.IsDirty = false;
        }

        private void OnWorkflowChanged(object sender, System.EventArgs e)
        {
            if (this.ReadOnly == true)
                return;

            // Example: "Approval.xoml" becomes "Approval*" until the next WorkflowSaved event.
            this.Text = string.Format("{0}*", Path.GetFileNameWithoutExtension(documentInfo.Name));
            this.IsDirty = true;
        }
        #endregion
    }
}
