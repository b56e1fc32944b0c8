/*
 * Checks a BatchPrecedentActivityV2 at design time. Null or wrongly typed input throws; otherwise
 * the base validator's errors are collected first. When the activity has a parent, one error is
 * added for each broken rule about how template documents are chosen, how the recipient is chosen
 * (broadcast, automatic, user name or user attribute), and whether unprompted creation is allowed
 * with the current document management session.
 */
using System;



using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class BatchPrecedentActivityValidatorV2 : ActivityValidator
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

            BatchPrecedentActivityV2 activity = obj as BatchPrecedentActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // The base errors are gathered first, so every rule error below is appended to them
            // rather than replacing them.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // The rules run only for an activity that has a parent. A parentless activity returns
            // just the base errors.
            if (activity.Parent != null)
            {
                // Check that either the template or collection type have been defined on a NewDocument Activity.
                if (string.IsNullOrEmpty(activity.Collection) && (activity.PrecedentDocuments == null || activity.PrecedentDocuments.Templates == null || activity.PrecedentDocuments.Templates.Length == 0))
                {
                    errors.Add(new ValidationError(string.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", activity.Title), 0));
                }
                // Templates and Collection are mutually exclusive. This fires when Collection is
                // non-empty and at least one template is given. A null PrecedentDocuments, a null
                // Templates or an empty array all count as no templates, both here and in the
                // check above.
                if (!string.IsNullOrEmpty(activity.Collection) && activity.PrecedentDocuments != null && activity.PrecedentDocuments.Templates != null && activity.PrecedentDocuments.Templates.Length != 0)
                {
                    errors.Add(new ValidationError(string.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", activity.Title), 0));
                }

                // Broadcast conflicts with each of Automatic, a user attribute and a user name,
                // and each conflict adds its own error. A broadcast activity with all three set
                // therefore yields three errors.
                if ((activity.Broadcast) && (activity.Automatic))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }

                if ((activity.Broadcast) && (activity.UserAttribute != null) && (!string.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }

                if ((activity.Broadcast) && (!string.IsNullOrEmpty(activity.UserName)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                // A user attribute counts as set only when UserAttribute is non-null and its
                // Attribute string is non-empty, the same test used in the broadcast check above.
                if ((!string.IsNullOrEmpty(activity.UserName)) && (activity.UserAttribute != null) && (!string.IsNullOrEmpty(activity.UserAttribute.Attribute)))
                {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }

                // The session is resolved only when Prompt is false, because && short-circuits.
                // The error depends on whether the "DocumentMgmtSession" session reports a custom
                // document management system at validation time.
                if ((!activity.Prompt) && SessionResolver.Resolve<ICustomDMS>("DocumentMgmtSession").UseCustomDMS())
                {
                    errors.Add(new ValidationError(string.Format("{0} - Unprompted creation cannot be used with a custom document management integration.", activity.Title), 0));
                }
            }

            // An empty collection means the activity passed. Each error is added with error number
            // 0.
            return errors;
        }
    }
}
