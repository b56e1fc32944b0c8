namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Workflow.ComponentModel.Compiler;

    /// <summary>
    /// Design-time checks for EmailActivity; only adds errors when the activity sits inside a
    /// workflow, so a standalone instance in the toolbox passes.
    /// </summary>
    public class EmailActivityValidator : ActivityValidator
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
            // Any other activity type is a wiring mistake, so it throws rather than returning an
            // error.
            EmailActivity emailActivity = obj as EmailActivity;
            if (emailActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the EmailActivity", "obj");
            }
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // Top-level instances (no parent) skip the checks, which stops the toolbox item from
            // reporting errors before it is placed.
            if (emailActivity.Parent != null)
            {
                //validate that the subject is populated
                if (string.IsNullOrEmpty(emailActivity.Subject))
                {
                    errors.Add(new ValidationError(string.Format("{0} - An Email Activity must define a Subject.", emailActivity.Title), 0));
                }
                //validate that if the no prompt attribute is selected, that the attribute is also specified
                if (!emailActivity.Prompt)
                {
                    //if no prompt option was selected then the email address attribute is required
                    if (emailActivity.EmailAddress == null || string.IsNullOrEmpty(emailActivity.EmailAddress.Attribute))
                    {
                        errors.Add(new ValidationError(string.Format("{0} - A no prompt Email must contain an attribute in order to send the email.", emailActivity.Title), 0));
                    }
                    //ensure that no prompt creation is only supported by the native DMS
                    if (CMS.Business.Util.SessionResolver.Resolve<CMS.Business.Doc.ICustomDMS>("DocumentMgmtSession").UseCustomDMS())
                    {
                        // Sending without a prompt needs the native document store, so a custom
                        // integration is rejected whenever Prompt is off.
                        errors.Add(new ValidationError(string.Format("{0} - Unprompted creation cannot be used with a custom document management integration.", emailActivity.Title), 0));
                    }
                }
            }
            return errors;
        }
    }
}
