/*
 * Workflow activity that asks a client application to open a search window for the matter the
 * workflow runs on. The Safe method resolves users and instance data and substitutes text into the
 * title and description. It then checks that the source is a matter, issues a search request
 * through WorkflowInstanceDataManager and confirms it. Failures and rejected requests close the
 * activity; only a request that was issued takes the status from ConfirmRequest. The designer and
 * theme classes at the end set the activity's look in the designer.
 */
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.EvlaLin.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Interface;
using CMS.Business.Client;
using CMS.Business.DataDriven;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This activity facilitates workflow search with InfoTrack
    /// The activity sends an InfoTrackSearchActivityRequestInfo to the sender which will show an InfoTrack search window in client
    /// </summary>

    /// Activity in workflow.
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(InfoTrackSearchActivityValidator))]
    [Designer(typeof(InfoTrackSearchActivityDesigner))]
    public class InfoTrackSearchActivity : AActivityV2
    {
        #region Static Fields
        /// <summary>
        /// Define the dependency property 
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(System.Boolean), typeof(InfoTrackSearchActivity));
        #endregion

        #region Delegate Implementations
        /// <summary>
        /// This event handler is called when the activity continues after the user has been resolved.
        /// </summary>
        /// <param name="context">type: ActivityExecutionContext</param>
        /// <returns>Return enum ActivityExecutionStatus.</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Exceptions escaping the Safe method are logged as exception objects, and the
            // activity closes.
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
        /// Sends an InfoTrackSearchActivityRequestInfo so an InfoTrack search window can be opened in client.
        /// </summary>
        /// <param name="context">type: ActivityExecutionContext</param>
        /// <returns>Return enum ActivityExecutionStatus.</returns>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                List<IUserInfo> users = Users;
                // users[0] becomes the request's user below, so an empty or missing list has to
                // stop here.
                if (users == null || users.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instanceData == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // The substituted list is read by position: index 0 is the title and index 1 the
                // description.
                List<string> inputs = new List<string> { Title, Description };
                inputs = Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, inputs, null, null);
                string title = inputs[0];
                string description = inputs[1];

                // Only matter sources go on. A rejection is tracked under the instance owner and
                // closes without issuing a request.
                if (!(instanceData.SourceObject is ICaseInfoDescriptor))
                {
                    TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, title, string.Format("InfoTrack searches can only be run on a matter")));
                    return ActivityExecutionStatus.Closed;
                }

                // Each request gets a new id from UidGenerater.Instance.Next. It carries the
                // substituted title, the workflow instance, the source matter, the broadcast
                // settings and the first resolved user.
                IActivityRequestInfo request = new InfoTrackSearchActivityRequestInfo(Business.Util.UidGenerater.Instance.Next, title, WorkflowInstanceId, instanceData.SourceObject, Broadcast, broadcastId, users[0]);

                // IssueRequest also receives the substituted description. A false result leaves no
                // request to wait on, so the activity closes.
                if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description) == false)
                {
                    return ActivityExecutionStatus.Closed;
                }
                // ConfirmRequest decides the final status once a request has been issued.
                return ConfirmRequest(context, request);
            }
            catch (Exception e)
            {
                // Only the message text is logged here, not the exception object as in the outer
                // wrapper.
                CMSLogger.Logger.Error(e.Message);

                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion
        #region overriden methods
        /// <summary>
        /// Billing status type.
        /// </summary>
        /// 
        public enum BillingStatusType
        {
            /// <summary>
            /// Each member has an explicit number, so the values stay fixed if the members are
            /// reordered.
            /// </summary>
            NonBillable = 0,
            Billable = 1,
            WriteOff = 2,
            Billed = 3,
            Drafted = 4
        }
        /// <summary>
        /// Determines whether to prompt before opening the search window.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(false)]
        [Description("Determines whether to automatically open InfoTrack Search window, or wait for user confirmation")]
        [DefaultValue("")]
        public bool Prompt
        {
            // Read-only and constant: the getter returns true without reading PromptProperty, and
            // there is no setter.
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Gets the toolbox category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                // Places the activity under the Search group in the designer toolbox.
                return "Search";
            }
        }

        public override bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        public InfoTrackSearchActivity()
        {
            // The title set here is also the default text for run-time substitution.
            InitializeComponent();
        }
        #endregion
        #region private methods
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "InfoTrack Search";
        }
        #endregion


    }
    #region UI


    /// <summary>
    /// Designer class for the InfoTrack search activity.
    /// </summary>
    [ActivityDesignerTheme(typeof(InfoTrackSearchActivityTheme))]
    public class InfoTrackSearchActivityDesigner : AActivityDesigner
    {

    }

    /// <summary>
    /// Designer theme class.
    /// </summary>
    public class InfoTrackSearchActivityTheme : ActivityDesignerTheme
    {
        public InfoTrackSearchActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // A diagonal gradient between two different colors, with the same border color as the
            // client label theme.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;

            this.BackColorStart = ColorTranslator.FromHtml("#fffa7f");
            this.BackColorEnd = ColorTranslator.FromHtml("#ffc77f");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
    #endregion




}
