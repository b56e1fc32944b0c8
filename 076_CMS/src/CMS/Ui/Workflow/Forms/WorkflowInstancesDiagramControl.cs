/*
 * Builds one tab per non-closed workflow instance of a document, each tab showing that instance's
 * workflow diagram with its tracked progress. Setting InfoDes queries the instances and their
 * tracking records, finds the definition version that matches each instance, downloads it to a
 * file and passes it to LoadWorkflow. LoadWorkflow loads the file into a design surface and puts
 * the resulting WorkflowView into a new tab. It then disables every activity and re-enables and
 * retitles the ones that have tracking records. GetActivityForRecord and DisableActivities walk
 * the activity tree recursively.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.Security.Shared;
using CMS.Business.Security;
using CMS.Business.Workflow.Activities;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using CMS.Ui.Workflow.Designer;
using CMS.Ui.Doc.Controller;

namespace CMS.Ui.Workflow.Forms
{
    public class WorkflowInstancesDiagramControl : System.Windows.Forms.UserControl
    {
        private CMS.Business.DataDriven.IDDInfoDescriptor infoDes = null;
        private Crownwood.DotNetMagic.Controls.TabControl tabControl;
        private System.ComponentModel.IContainer components = null;
        public CMS.Business.DataDriven.IDDInfoDescriptor InfoDes
        {
            get
            {
                return infoDes;
            }
            set
            {
                // Tabs are only added; nothing in this setter removes pages created for an earlier
                // value.
                infoDes = value;

                List<WorkflowInstanceInfo> instances = WorkflowUtil.Instance.Session.GetInstances(infoDes);
                foreach (WorkflowInstanceInfo wii in instances)
                {
                    // Closed (ended or terminated) instances get no tab. Every other state is shown, including
                    // running ones.
                    if (wii.State == WorkflowInstanceState.Closed)
                    {
                        continue;
                    }
                    List<IActivityTrackingRecord> records = WorkflowUtil.Instance.Session.GetTrackingRecords(wii.InstanceId);

                    // The definition is the document named by XomlId, and the first version whose
                    // number equals the instance's Version is used. An instance with no such
                    // version, or whose download yields no filename, gets no tab.
                    List<IDocumentVersionInfo> versions = DocumentMgmtSessionSingleton.MasterSession.GetDocumentVersions(wii.XomlId);
                    IDocumentVersionInfo idvi = null;
                    for (int i = 0; i < versions.Count; i++)
                    {
                        if (versions[i].Version == wii.Version)
                        {
                            idvi = versions[i];
                            break;
                        }
                    }
                    if (idvi == null)
                    {
                        continue;
                    }

                    string filename = DocumentController.DownloadDocument(idvi, null);
                    if (String.IsNullOrEmpty(filename))
                    {
                        continue;
                    }
                    // LoadWorkflow catches and logs its own errors, so a failing instance does not
                    // stop the rest of the loop.
                    LoadWorkflow(wii, filename, records);
                }
            }
        }

        public WorkflowInstancesDiagramControl()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            this.tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
            Controls.Add(this.tabControl);
            this.tabControl.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeDockSides = false;
            this.tabControl.OfficeHeaderBorder = true;
            this.tabControl.ShowDropSelect = true;
            this.tabControl.Size = new System.Drawing.Size(200, 100);
            this.tabControl.TabIndex = 1;

            this.tabControl.BoldSelectedPage = true;
            this.tabControl.ShowArrows = false;
            this.tabControl.ShowClose = false;
            this.tabControl.TextTips = true;
            this.tabControl.Style = CMS.Ui.Forms.LookAndFeel.Style;
        }

        private void LoadWorkflow(WorkflowInstanceInfo wii, string filename, List<IActivityTrackingRecord> records)
        {
            // The early returns below still pass through finally, so layout and cursor are
            // restored on every path.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.SuspendLayout();

                DesignSurface surface = new DesignSurface();
                WorkflowLoader loader = new WorkflowLoader(true);
                loader.Xoml = filename;
                // Loading goes through the design surface so that its IDesignerHost can return the
                // root designer and its view. A missing host, root component or root designer ends
                // the method with no tab added.
                surface.BeginLoad(loader);
                IDesignerHost designerHost = surface.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (designerHost == null || designerHost.RootComponent == null)
                {
                    return;
                }
                IRootDesigner iRootDesigner = designerHost.GetDesigner(
                    designerHost.RootComponent) as IRootDesigner;

                if (iRootDesigner == null)
                {
                    return;
                }
                WorkflowView view = iRootDesigner.GetView(ViewTechnology.Default) as WorkflowView;

                view.AllowDrop = false;

                //erzeuge eine neue Page 
                Crownwood.DotNetMagic.Controls.TabPage irowmTabPage = new Crownwood.DotNetMagic.Controls.TabPage(
                    wii.Name);
                irowmTabPage.Controls.Add(view);

                // schön ordentlich das Tab rein
                this.tabControl.TabPages.Add(irowmTabPage);

                // wir wollen hier das Dock-Verhalten haben
                view.Dock = System.Windows.Forms.DockStyle.Fill;

                // wollen die Tab-Page auch drin haben, so schön
                view.TabIndex = 1;
                view.TabStop = true;
                // schön fitten wie es sich gehört, schließlich
                // wollen unsere lieben User alles sehen 
                view.FitToScreenSize();

                // schön Scrolly ohne Tab, kein Wunder dass ist Microsoft    
                view.HScrollBar.TabStop = false;
                view.VScrollBar.TabStop = false;
                view.AddDesignerMessageFilter(
                    new ReadOnlyDesignerMessageFilter(view));

                // Every activity is disabled first, so that after the loop only activities with at
                // least one tracking record appear enabled.
                DisableActivities(view.RootDesigner.Activity);

                List<Activity> activities = new List<Activity>();
                // names keeps the first title seen for each qualified name, so later records build
                // on the plain title and not on one that is already suffixed. For an activity
                // titled Approve with records Executing then Closed, the title becomes Approve
                // (Executing) and then Approve (Closed), not Approve (Executing) (Closed).
                Hashtable names = new Hashtable();
                foreach (IActivityTrackingRecord record in records)
                {
                    // Matches by activity name through a depth-first search of the loaded tree;
                    // records with no matching activity are ignored.
                    Activity activity = GetActivityForRecord(record, view.RootDesigner.Activity);
                    if (activity != null && !activities.Contains(activity))
                    {
                        IActivityInfo iai = activity as IActivityInfo;
                        // Only activities implementing IActivityInfo are retitled, but every
                        // matched activity is re-enabled.
                        if (iai != null)
                        {
                            string actName = iai.Title;
                            if (names.ContainsKey(activity.QualifiedName))
                            {
                                actName = names[activity.QualifiedName] as string;
                            }
                            else
                            {
                                names[activity.QualifiedName] = actName;
                            }
                            string name = string.Format("{0} ({1})", actName, record.ExecutionStatus.ToString());
                            // Title is set through its dependency property, looked up on the
                            // activity's runtime type.
                            activity.SetValue(DependencyProperty.FromName("Title", activity.GetType()), name);
                        }
                        activity.Enabled = true;
                    }
                }
            }
            catch(Exception ise)
            {
                // Errors are logged and swallowed, and the tab may already have been added before
                // the failure.
                CMSLogger.Logger.Error(ise);
                return;
            }
            finally
            {
                this.ResumeLayout(true);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the activity itself when its Name equals the record's ActivityName
        /// (case-sensitive). Otherwise it returns the first match found among its children in
        /// order, or null.
        /// </summary>
        private Activity GetActivityForRecord(IActivityTrackingRecord record, Activity activity)
        {
            if (activity.Name.Equals(record.ActivityName))
            {
                return activity;
            }
            else if (activity is CompositeActivity)
            {
                CompositeActivity ca = activity as CompositeActivity;
                foreach (Activity result in ca.Activities)
                {
                    Activity temp = GetActivityForRecord(record, result);
                    if (temp != null)
                    {
                        return temp;
                    }

                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets Enabled to false on the given activity and on every descendant.
        /// </summary>
        private void DisableActivities(Activity activity)
        {
            activity.Enabled = false;
            if (activity is CompositeActivity)
            {
                CompositeActivity ca = activity as CompositeActivity;
                foreach (Activity a in ca.Activities)
                {
                    DisableActivities(a);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WorkflowInstanceDiagramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WorkflowInstanceDiagramControl";
            this.Size = new System.Drawing.Size(189, 317);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
