/*
 * Gives the branch designer a composite theme with a drop shadow, a dashed light-gray border and
 * connectors drawn without start or end caps.
 */
using System.Drawing;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    public class BranchActivityTheme : CompositeDesignerTheme
    {
        /// <summary>
        /// Each setting overrides what the base constructor sets for the given workflow theme.
        /// </summary>
        public BranchActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.ShowDropShadow = true;

            this.BorderColor = Color.LightGray;
            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.None;
            this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }
    }
}
