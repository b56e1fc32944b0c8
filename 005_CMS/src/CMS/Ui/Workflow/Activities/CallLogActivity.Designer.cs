using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class CallLogActivityValidator : ActivityValidator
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

            CallLogActivity activity = obj as CallLogActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj"); ;
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                if (String.IsNullOrEmpty(activity.Subject))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A CallLog must define a Subject.", activity.Title), 0));
                }
                else
                {
                    if (activity.Subject.Length > 100)
                    {
                        errors.Add(new ValidationError(String.Format("{0} - A CallLog Activity must define a Subject of less than 100 characters.", activity.Title), 0));
                    }
                }
            }

            return errors;
        }
    }

    [ActivityDesignerTheme(typeof(CallLogActivityTheme))]
    public class CallLogActivityDesigner : AActivityDesigner
    {
        public CallLogActivityDesigner()
            : base()
        {
        }
    }

    public class CallLogActivityTheme : ActivityDesignerTheme
    {
        public CallLogActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            BackColorStart = System.Drawing.Color.WhiteSmoke;
            BackColorEnd = System.Drawing.Color.RoyalBlue;
            BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
