/*
 * Design-time support for SpeechwriteActivity. The validator rejects null or wrong-typed input and
 * then applies only the base activity rules. The designer gets its look from a theme attribute,
 * and the theme fills the shape with a diagonal gradient from WhiteSmoke to RoyalBlue inside a
 * grey border.
 */
using System;

using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Workflow;

namespace CMS.Ralvebex.Shared
{
    internal sealed class SpeechwriteActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Null arguments and objects that are not a SpeechwriteActivity throw instead of being
        /// reported as errors. Anything else gets the base validator's errors unchanged, with no
        /// rules of its own added.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (obj == null)
                throw new ArgumentNullException("obj");

            SpeechwriteActivity activity = obj as SpeechwriteActivity;

            if (activity == null)
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");

            ValidationErrorCollection errors = base.Validate(manager, obj);

            return errors;
        }
    }

    /// <summary>
    /// The body is empty; its only effect is to apply SpeechwriteActivityTheme through the
    /// attribute.
    /// </summary>
    [ActivityDesignerThemeAttribute(typeof(SpeechwriteActivityTheme))]
    public class SpeechwriteActivityDesigner : AActivityDesigner
    {
    }

    public class SpeechwriteActivityTheme : ActivityDesignerTheme
    {
        public SpeechwriteActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.RoyalBlue;
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
