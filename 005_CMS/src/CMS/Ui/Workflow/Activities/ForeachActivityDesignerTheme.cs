/*
 * Theme for the loop designer: no drop shadow, connectors that end in an arrow, black text, a
 * fixed grey solid border two pixels wide, and a forward-diagonal background gradient from
 * WhiteSmoke to Thistle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class ForeachActivityDesignerTheme : CompositeDesignerTheme
    {
        public ForeachActivityDesignerTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.ShowDropShadow = false;
            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.ArrowAnchor;
            this.ForeColor = Color.Black;
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
            this.BorderPen.Width = 2;
            this.BorderStyle = DashStyle.Solid;
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.Thistle;
        }
    }
}
