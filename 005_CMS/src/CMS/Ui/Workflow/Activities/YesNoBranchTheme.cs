/*
 * Sets the design-time look of the Yes/No branch designer: a drop shadow and a light-gray dashed
 * border. Connectors have no cap at either end, unlike the While theme, which ends its connectors
 * with an arrow.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoBranchTheme

	/// <summary>
	/// Theme the Yes/No branch activity
	/// </summary>
	public class YesNoBranchTheme : CompositeDesignerTheme
	{
		///<see href="System.Workflow.ComponentModel.Design.CompositeDesignerTheme" />
		#region Public

		public YesNoBranchTheme(WorkflowTheme theme) : base(theme)
		{
			ShowDropShadow = true;
			BorderColor = System.Drawing.Color.LightGray;
			// With no caps on either end, the connectors between branches are drawn as plain
			// lines.
			ConnectorStartCap = LineAnchor.None;
			ConnectorEndCap = LineAnchor.None;
			BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
		} // YesNoBranchTheme
		#endregion
	} // YesNoBranchTheme

	#endregion
}
