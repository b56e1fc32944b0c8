/*
 * Supplies the design-time pieces for the While activity. The toolbox item builds a new While that
 * already holds one SequenceActivity. The theme, applied through the ActivityDesignerTheme
 * attribute on the designer, sets an arrow-ended, diagonal-gradient look. The designer shows a
 * single view and keeps its header text in step with the activity's Title or Name. It reserves
 * extra space in layout, trims the last connector and paints a loop-back line from the bottom up
 * the left side to the header. It refuses direct insertion and removal of children.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Activity = System.Workflow.ComponentModel.Activity;
using System.Drawing;
using System.Workflow.Activities.Rules;

namespace CMS.Ui.Workflow.Activities
{
	#region WhileActivityToolboxItem

	/// <summary>
	/// Creates a While activity containing a sequence when dropped from the toolbox.
	/// </summary>
	[Serializable]
	internal sealed class WhileActivityToolboxItem : ActivityToolboxItem
	{
		public WhileActivityToolboxItem(Type type) : base(type) {}

		/// <summary>
		/// Deserialization constructor; the saved state is passed straight to the base toolbox
		/// item.
		/// </summary>
		private WhileActivityToolboxItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		protected override System.ComponentModel.IComponent[] CreateComponentsCore(System.ComponentModel.Design.IDesignerHost designerHost)
        {
			WhileActivity activity = new WhileActivity();
			// The While starts with exactly one SequenceActivity child. The designer refuses
			// direct inserts and removals, so this sequence is the child the While keeps.
			activity.Activities.Add(new SequenceActivity());
			return new System.ComponentModel.IComponent[] { activity };
		}
	}

	#endregion

	#region WhileActionDesignTheme

	/// <summary>
	/// Theme the While activity
	/// </summary>
	internal sealed class WhileActivityDesignerTheme : CompositeDesignerTheme
	{

		public WhileActivityDesignerTheme(WorkflowTheme theme) : base(theme)
		{
			this.ShowDropShadow = false;
			this.ConnectorStartCap = LineAnchor.None;
			// Sequence connectors get an arrowhead at their end only.
			this.ConnectorEndCap = LineAnchor.ArrowAnchor;
	
			this.ForeColor = Color.Black;
			this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
			this.BorderPen.Width = 2;
			this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;

			this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
			this.BackColorEnd = Color.DarkOrchid;
		}
	} // WhileActivityDesignerTheme

	#endregion

	#region WhileActivityDesigner

	/// <summary>
	/// Designer for the While activity which draws the loop back connector.
	/// </summary>
	[ActivityDesignerTheme(typeof(WhileActivityDesignerTheme))]
	public class WhileActivityDesigner : SequentialActivityDesigner
	{
		#region Public Implementation

		/// <summary>
		/// Only the base designer's first view is exposed, so no other views can be selected.
		/// </summary>
		public override ReadOnlyCollection<DesignerView> Views
		{
			get 
			{
				List<DesignerView> views = new List<DesignerView>();
				views.Add(base.Views[0]);
				return new ReadOnlyCollection<DesignerView>(views);
			}
		}

		#endregion

		#region Protected Implementation

		/// <summary>
		/// The header text uses Title when the activity implements IActivityInfo, and Name
		/// otherwise. The same rule is repeated in OnActivityChanged and OnPaint so the header
		/// follows property edits.
		/// </summary>
		protected override void Initialize(Activity activity)
		{

			base.Initialize(activity);
			Business.Workflow.Activities.IActivityInfo activityInfo = activity as Business.Workflow.Activities.IActivityInfo;
			this.Text = activityInfo == null ? activity.Name : activityInfo.Title;
		}

		protected override void OnActivityChanged(ActivityChangedEventArgs e)
		{
			base.OnActivityChanged(e);
			Business.Workflow.Activities.IActivityInfo activityInfo = e.Activity as Business.Workflow.Activities.IActivityInfo;
			this.Text = activityInfo == null ? e.Activity.Name : activityInfo.Title;
		}

		protected override void OnPaint(ActivityDesignerPaintEventArgs e)
		{
			base.OnPaint(e);

			Business.Workflow.Activities.IActivityInfo activityInfo = this.Activity as Business.Workflow.Activities.IActivityInfo;
			this.Text = activityInfo == null ? this.Activity.Name : activityInfo.Title;

			// A collapsed designer draws no loop.
			if (this.Expanded)
			{
				CompositeDesignerTheme theme = e.DesignerTheme as CompositeDesignerTheme;
				// Without a composite theme there is no connector size to measure the loop with,
				// so painting stops here.
				if (theme == null)
					return;

				//
				// Draw the connector lines
				Rectangle textRectangle = this.TextRectangle;
				Rectangle imageRectangle = this.ImageRectangle;
				// The arrow's target is half a margin to the left of the header image, vertically
				// centred on it. Without an image, the text rectangle is used instead. With
				// neither, the target sits near the top middle of the bounds.
				Point topPoint = Point.Empty;
				if (!imageRectangle.IsEmpty)
					topPoint = new Point(imageRectangle.Left - e.AmbientTheme.Margin.Width / 2, imageRectangle.Top + imageRectangle.Height / 2);
				else if (!textRectangle.IsEmpty)
					topPoint = new Point(textRectangle.Left - e.AmbientTheme.Margin.Width / 2, textRectangle.Top + textRectangle.Height / 2);
				else
					topPoint = new Point(this.Bounds.Left + this.Bounds.Width / 2 - e.AmbientTheme.Margin.Width / 2, this.Bounds.Top + e.AmbientTheme.Margin.Height / 2);

				// The loop starts at the bottom centre, a third of a connector height up. It runs
				// left to a third of a connector width inside the left edge, then up to the
				// target's height, then right to the target, ending in an arrow. For example, with
				// Left=0, Width=200, Bottom=300 and a 30x30 connector, the points are (100,290),
				// (10,290), (10,topY) and (topX,topY).
				Point[] connectorPoints = new Point[4];
				connectorPoints[0].X = this.Bounds.Left + this.Bounds.Width / 2;
				connectorPoints[0].Y = this.Bounds.Bottom - theme.ConnectorSize.Height / 3;

				connectorPoints[1].X = this.Bounds.Left + theme.ConnectorSize.Width / 3;
				connectorPoints[1].Y = this.Bounds.Bottom - theme.ConnectorSize.Height / 3;

				connectorPoints[2].X = this.Bounds.Left + theme.ConnectorSize.Width / 3;
				connectorPoints[2].Y = topPoint.Y;

				connectorPoints[3].X = topPoint.X;
				connectorPoints[3].Y = topPoint.Y;

				DrawConnectors(e.Graphics, theme.ForegroundPen, connectorPoints, LineAnchor.None, LineAnchor.ArrowAnchor);
				
				// A short uncapped segment joins the loop's start down to the bottom centre of the
				// bounds.
				Point[] connectorPoints2 = { connectorPoints[0], new Point(Bounds.Left + Bounds.Width / 2, Bounds.Bottom) };
				DrawConnectors(e.Graphics, theme.ForegroundPen, connectorPoints2, LineAnchor.None, LineAnchor.None);
				
			}

		} // OnPaint

		/// <summary>
		/// The last connector is shortened by a third of the connector height, so it ends where the
		/// loop begins. For example, a height of 30 removes 10. If there is no theme, nothing is
		/// removed.
		/// </summary>
		protected override Rectangle[] GetConnectors()
		{
			Rectangle[] connectors = base.GetConnectors();
			CompositeDesignerTheme theme = this.DesignerTheme as CompositeDesignerTheme;
			Debug.Assert(theme != null);
			if (this.Expanded && connectors.GetLength(0) > 0)
			{
				connectors[connectors.GetLength(0) - 1].Height = connectors[connectors.GetLength(0) - 1].Height - (theme != null ? theme.ConnectorSize.Height : 0) / 3;
			}
			return connectors;
		} // GetConnectors

		/// <summary>
		/// When expanded, the layout adds two connector widths of width and one connector height,
		/// giving room for the loop's left leg and bottom run. A collapsed designer keeps the base
		/// size.
		/// </summary>
		protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
		{
			Size childSize = base.OnLayoutSize(e);
			CompositeDesignerTheme theme = e.DesignerTheme as CompositeDesignerTheme;
			Debug.Assert(theme != null);
			if (theme != null & this.Expanded)
			{	
				childSize.Width = childSize.Width + 2 * theme.ConnectorSize.Width;
				childSize.Height = childSize.Height + theme.ConnectorSize.Height;
			}
			return childSize;
		} // OnLayoutSize

		/// <summary>
		/// Nothing can be dropped directly into the While, so its only child is the one the toolbox
		/// item created.
		/// </summary>
		public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
		{
			return false;
		}


		/// <summary>
		/// Activities can never be removed
		/// </summary>
		/// <param name="activitiesToRemove"></param>
		/// <returns></returns>
		public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
		{
			return false;
		}


		#endregion
	} // WhileActionDesigner

	#endregion

}
