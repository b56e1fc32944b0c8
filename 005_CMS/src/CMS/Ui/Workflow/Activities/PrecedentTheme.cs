/*
 * Sets how PrecedentActivity shapes are drawn in the workflow designer, applied through
 * PrecedentDesigner.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Design;
using System.Drawing.Drawing2D;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This class provides the theme for the PrecedentDesigner class.
    /// </summary>
    public class PrecedentTheme : ActivityDesignerTheme
    {
        #region Constructors

        public PrecedentTheme(WorkflowTheme theme) : base(theme)
        {
            // The background is a diagonal gradient from the upper-left to the lower-right corner,
            // from WhiteSmoke to a colour given in HTML hex form.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
            this.BorderColor = Color.Gray;
        }

        #endregion
    }
}
