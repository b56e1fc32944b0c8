/*
 * Design-time checks for the batch email activity. Within a parent workflow it must get templates
 * from exactly one of Collection or PrecedentDocuments and must name a recipient attribute.
 * Unprompted mode is rejected whenever a custom document management integration is active.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Workflow.ComponentModel.Compiler;
    using CMS.Business.Doc;
    using CMS.Business.Util;

    internal sealed class EmailBatchPrecedentActivityValidator : ActivityValidator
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
            EmailBatchPrecedentActivity createPrecedentActivity = obj as EmailBatchPrecedentActivity;
            if (createPrecedentActivity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // Structural checks run only for an activity placed inside a workflow.
            if (createPrecedentActivity.Parent != null)
            {
                // Fails when Collection is empty and no template is listed, counting a null
                // collection or null array as none.
                if (string.IsNullOrEmpty(createPrecedentActivity.Collection) &&
                    (createPrecedentActivity.PrecedentDocuments == null || createPrecedentActivity.PrecedentDocuments.Templates == null || createPrecedentActivity.PrecedentDocuments.Templates.Length == 0)
                    )
                {
                    errors.Add(new ValidationError(string.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", createPrecedentActivity.Title), 0));
                }
                // Fails when both sources are given; for example, a collection name together with
                // one template is rejected.
                if (!string.IsNullOrEmpty(createPrecedentActivity.Collection) &&
                    (createPrecedentActivity.PrecedentDocuments != null && createPrecedentActivity.PrecedentDocuments.Templates != null && createPrecedentActivity.PrecedentDocuments.Templates.Length > 0)
                    )
                {
                    errors.Add(new ValidationError(string.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", createPrecedentActivity.Title), 0));
                }
                if (createPrecedentActivity.EmailAddress == null || string.IsNullOrEmpty(createPrecedentActivity.EmailAddress.Attribute))
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Email must contain an attribute in order to send the email.", createPrecedentActivity.Title), 0));
                }
            }
            // Outside the parent check, so this rule applies even to an activity with no parent.
            if (createPrecedentActivity.Prompt == false &&
                SessionResolver.Resolve<ICustomDMS>("DocumentMgmtSession").UseCustomDMS()
                )
            {
                errors.Add(new ValidationError(string.Format("{0} - Unprompted creation cannot be used with a custom document management integration.", createPrecedentActivity.Title), 0));
            }
            return errors;
        }
    }
}
