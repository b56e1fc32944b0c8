/*
 * Sets the design-surface look of the permissions activity, selected by the designer's theme
 * attribute.
 */
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CMS.Ui.Workflow.Activities
{
    public class UpdatePermissionsActivityTheme : ActivityDesignerTheme
    {
        #region Constructor

        public UpdatePermissionsActivityTheme(WorkflowTheme theme): base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            // The start and end colours are equal, so the diagonal gradient draws as one flat
            // fill.
            this.BackColorStart = ColorTranslator.FromHtml("#c6ebc6");
            this.BackColorEnd = ColorTranslator.FromHtml("#c6ebc6");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }

        #endregion
    }
}
