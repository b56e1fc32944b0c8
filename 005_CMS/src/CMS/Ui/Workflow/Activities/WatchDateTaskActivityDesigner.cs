/*
 * Supplies the design-time parts of the watch-date task activity. A validator checks its settings
 * once it sits inside a workflow, a designer only attaches a theme, and the theme sets the shape's
 * colours. Invalid settings are added as errors to the base validation result rather than thrown,
 * so each failing check is reported in the same pass.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This class validates the WatchDateTask activity
    /// </summary>
    internal sealed class WatchDateTaskActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Validates the specified activity
        /// </summary>
        /// <param name="manager">Validation manager mananging the actitivty.</param>
        /// <param name="obj">Request specific validation.</param>
        /// <returns>validation errors</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null arguments or an object of another type are usage errors and throw instead of
            // producing validation errors.
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            WatchDateTaskActivity validate = obj as WatchDateTaskActivity;
            if (validate == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            // Checks run only when the activity has a parent. An activity not yet placed in a
            // workflow returns just the base errors.
            if (validate.Parent != null)
            {
                if (string.IsNullOrEmpty(validate.Subject))
                {
                    validationErrors.Add(new ValidationError(
                                             string.Format("{0} - An Auto Task must define a Subject.", validate.Title),
                                             0));
                }
                else if (validate.Subject.Length > 100)
                {
                    // A subject of exactly 100 characters is accepted; 101 characters adds this
                    // error.
                    validationErrors.Add(new ValidationError(
                                                                     string.
                                                                         Format(
                                                                         "{0} - An Auto Task Activity must define a Subject of less than 100 characters.",
                                                                         validate.Title),
                                                                     0));
                }
                // A missing BasedOn and one with an empty attribute name produce the same error.
                if (validate.BasedOn == null || string.IsNullOrEmpty(validate.BasedOn.Attribute))
                {
                    validationErrors.Add(new ValidationError(
                                                                     string.
                                                                         Format(
                                                                         "{0} - An Auto Task Activity must define the date attribute on which it's defined.",
                                                                         validate.Title),
                                                                     0));
                }
                // The match ignores case, so 'ask' or 'ASK' is rejected too. The activity's own
                // default When uses 'Ask', so every newly added instance fails here until an
                // interval is chosen.
                if (string.Compare(validate.When.Unit, "Ask", true) == 0)
                {
                    validationErrors.Add(new ValidationError(
                                                                     string.Format(
                                                                         "{0} - An Auto Task Activity cannot define a 'When' value of 'Ask'",
                                                                         validate.Title),
                                                                     0));
                }
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// Adds no behaviour of its own; it only attaches the theme below through the attribute.
    /// </summary>
    [ActivityDesignerTheme(typeof (WatchDateTaskActivityTheme))]
    public class WatchDateTaskActivityDesigner : AActivityDesigner
    {
    }

    public class WatchDateTaskActivityTheme : ActivityDesignerTheme
    {
        public WatchDateTaskActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Shades the shape diagonally from WhiteSmoke to Green, with a grey border given as an
            // HTML colour.
            BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            BackColorStart = Color.WhiteSmoke;
            BackColorEnd = Color.Green;
            BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
