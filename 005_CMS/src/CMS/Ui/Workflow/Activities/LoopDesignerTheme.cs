/*
 * Appearance for LoopDesigner: no drop shadow, connectors ending in arrows, a 2-pixel solid border
 * coloured from an HTML hex string, black text, and a diagonal gradient from white smoke to steel
 * blue.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    internal sealed class LoopDesignerTheme : CompositeDesignerTheme
    {
        #region Constructors

        public LoopDesignerTheme(WorkflowTheme theme) : base(theme) 
        {
            ShowDropShadow = false;
            ConnectorStartCap = LineAnchor.None;
            ConnectorEndCap = LineAnchor.ArrowAnchor;

            this.ForeColor = Color.Black;

            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
            this.BorderPen.Width = 2;
            this.BorderStyle = DashStyle.Solid;

            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.SteelBlue;
        }

        #endregion
    }
}
