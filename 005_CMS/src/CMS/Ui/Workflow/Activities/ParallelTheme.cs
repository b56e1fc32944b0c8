using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Design;
using System.Drawing.Drawing2D;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This class provides the theme for the ParallelDesigner class
    /// </summary>
    /// <remarks>
    /// <para>It inherits from the CompositeDesignerTheme class which is the base class 
    /// to use when creating a theme for a ParallelActivity derived activity.</para>
    /// </remarks>
    public class ParallelTheme : CompositeDesignerTheme
    {
        #region Constructors

        public ParallelTheme(WorkflowTheme theme) : base(theme)
        {
            // Dashed light-gray borders without connector caps set the parallel block apart from
            // ordinary sequential steps.
            this.ShowDropShadow = true;

            this.BorderColor = Color.LightGray;

            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.None;

           this.BorderStyle = DashStyle.Dash;
        }

        #endregion

    }
}
