/*
 * Checks the settings of a VelraFensBatchPrecedentActivityV2 at design time. It starts from the
 * base validator's errors and adds one error for each conflicting or missing setting.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class VelraFensBatchPrecedentValidatorV2 : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (null == manager)
            {
                throw new ArgumentNullException("manager");
            }

            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            VelraFensBatchPrecedentActivityV2 act;
            act = obj as VelraFensBatchPrecedentActivityV2;

            // Any other activity type is rejected with an exception instead of a validation error.
            if (null == act)
            {
                throw new ArgumentException("This validator can only be used by a laser forms precedent activity, obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // The placement rules apply only to an activity that sits inside a workflow, that is,
            // one with a parent.
            if (null != act.Parent)
            {
                // Exactly one source of templates is allowed. For example, an empty Collection
                // with no templates gives the first error, and Collection "Docs" with two
                // templates gives the second.
                if (string.IsNullOrEmpty(act.Collection) && ((null == act.PrecedentDocuments || null == act.PrecedentDocuments.Templates) || 0 == act.PrecedentDocuments.Templates.Length))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", act.Title), 0));
                }

                if (!string.IsNullOrEmpty(act.Collection) && (null != act.PrecedentDocuments && null != act.PrecedentDocuments.Templates && 0 != act.PrecedentDocuments.Templates.Length))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", act.Title), 0));
                }

                // Broadcast excludes Automatic, a user attribute and a user name, and a user name
                // excludes a user attribute; each conflict adds its own error.
                if (act.Broadcast && act.Automatic)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", act.Title), 0));
                }

                if (act.Broadcast && null != act.UserAttribute && !string.IsNullOrEmpty(act.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", act.Title), 0));
                }

                if (act.Broadcast && !string.IsNullOrEmpty(act.UserName))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", act.Title), 0));
                }

                if (!string.IsNullOrEmpty(act.UserName) && null != act.UserAttribute && !string.IsNullOrEmpty(act.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", act.Title), 0));
                }
            }

            // This rule is checked even without a parent. It asks the "DocumentMgmtSession" for
            // its ICustomDMS to see whether a custom document management integration is active.
            if (!act.Prompt && SessionResolver.Resolve<ICustomDMS>("DocumentMgmtSession").UseCustomDMS())
            {
                validationErrors.Add(new ValidationError(string.Format("{0} - Unprompted creation cannot be used with a custom document management integration.", act.Title), 0));
            }

            return validationErrors;
        }
    }
}
