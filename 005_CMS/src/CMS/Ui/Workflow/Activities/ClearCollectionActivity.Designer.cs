using System;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Business.Doc.Impl;
using CMS.Business.Workflow;
using CMS.Business.Doc;
using CMS.Data.Workflow.Activities;
using CMS.Config;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Editors;
using System.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem)), ActivityValidator(typeof(ClearCollectionActivityValidator)), Designer(typeof(ClearCollectionActivityDesigner))]
    public class ClearCollectionActivity : AActivity
    {
        #region Attributes

        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(String), typeof(ClearCollectionActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), RefreshProperties(RefreshProperties.Repaint), Category("Information"), Browsable(true), Editor(typeof(TextTypeEditor), typeof(UITypeEditor)), Description("This is the name of the Collection."), DefaultValue("")]
        public String Collection
        {
            get
            {
                Object collection = GetValue(CollectionProperty);
                return (collection != null ? Convert.ToString(collection) : String.Empty);
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Collections";
            }
        }
        #endregion

        #region Create/Execute

        public ClearCollectionActivity()
            : base()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.clearcollection.activity", true);
            }
        }

        #region Invocation

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Make sure user information is available
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            return (user == null ? this.RequestUserResolve(context) : this.ContinueAfterUserResolve(context));
        }

        #endregion

        #region Process Collections

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Check that we have user information
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // Load instance data
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            NewDocumentCollectionPersistence.Instance.Delete(data.InstanceId, this.Collection);

            return ActivityExecutionStatus.Closed;
        }
        #endregion

        #endregion

        #region Initialize

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Clear Collection";
        }

        #endregion

    }

    internal sealed class ClearCollectionActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            ClearCollectionActivity activity = obj as ClearCollectionActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a ClearCollectionActivity, obj"); ;
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                if (String.IsNullOrEmpty(activity.Collection))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Please provide the name(s) of the Collection to be cleared", activity.Title), 0));
                }
            }

            return errors;
        }
    }

    [ActivityDesignerTheme(typeof(ClearCollectionActivityTheme))]
    public class ClearCollectionActivityDesigner : AActivityDesigner
    {
        public ClearCollectionActivityDesigner()
            : base()
        {
        }
    }

    public class ClearCollectionActivityTheme : ActivityDesignerTheme
    {
        public ClearCollectionActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            BackColorStart = System.Drawing.Color.WhiteSmoke;
            BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#66DD00");
            BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
