/*
 * Designer for loop activities that exposes a single view, keeps the activity's title as its
 * caption, and draws a line from the bottom of the expanded body back up the left side to the
 * header to show the repeat. OnLayoutSize reserves extra room for that line, and GetConnectors
 * shortens the last inner connector to make space for it, so both must stay in step with OnPaint.
 * The insert and remove overrides hold the body to one direct child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(LoopDesignerTheme))]
    public class LoopDesigner : SequentialActivityDesigner
    {
        #region Public methods and properties

        /// <summary>
        /// Only the first base view is exposed, hiding any further views the sequential designer
        /// offers.
        /// </summary>
        public override System.Collections.ObjectModel.ReadOnlyCollection<DesignerView> Views
        {
            get
            {
                List<DesignerView> views = new List<DesignerView>();
                views.Add(base.Views[0]);

                return new System.Collections.ObjectModel.ReadOnlyCollection<DesignerView>(views);
            }
        }

        protected override void Initialize(System.Workflow.ComponentModel.Activity activity)
        {
            base.Initialize(activity);

            IActivityInfo activityInfo = activity as IActivityInfo;
            Text = activityInfo == null ? activity.Name : activityInfo.Title;
        }

        protected override void OnActivityChanged(ActivityChangedEventArgs e)
        {
            base.OnActivityChanged(e);

            IActivityInfo activityInfo = e.Activity as IActivityInfo;
            Text = activityInfo == null ? e.Activity.Name : activityInfo.Title;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            base.OnPaint(e);

            IActivityInfo activityInfo = Activity as IActivityInfo;
            // The caption is refreshed on each paint as well as on initialize and change, using
            // Title when the activity implements IActivityInfo and Name otherwise.
            Text = activityInfo == null ? Activity.Name : activityInfo.Title;

            if (Expanded)
            {
                CompositeDesignerTheme compositeTheme = e.DesignerTheme as CompositeDesignerTheme;
                if (compositeTheme == null)
                {
                    return;
                }

                Rectangle bounds = this.Bounds;
                Rectangle rcTextRectangle = this.TextRectangle;
                Rectangle rcImageRectangle = this.ImageRectangle;

                // Target of the loop-back arrow: half a margin left of the image and vertically
                // centred on it. The text rectangle is used if there is no image, and the top
                // centre of the bounds if neither exists.
                Point outputPoint = Point.Empty;
                // Point on root activity to which we need to draw lines
                if (!rcImageRectangle.IsEmpty)
                {
                    outputPoint = new Point(rcImageRectangle.Left - e.AmbientTheme.Margin.Width / 2,
                                rcImageRectangle.Top + rcImageRectangle.Height / 2);
                }
                else if (!rcTextRectangle.IsEmpty)
                {
                    outputPoint = new Point(rcTextRectangle.Left - e.AmbientTheme.Margin.Width / 2,
                                rcTextRectangle.Top + rcTextRectangle.Height / 2);
                }
                else
                {
                    outputPoint = new Point(bounds.Left + bounds.Width / 2 - e.AmbientTheme.Margin.Width / 2,
                            bounds.Top + e.AmbientTheme.Margin.Height / 2);
                }

                // Points that represent Loop connectors down at the bottom of the designer
                Point[] loopConnectorPoints = new Point[4];
                // Example: bounds with Left 0, Width 200 and Bottom 300 and a 30x30 connector size
                // give (100,290), (10,290), (10,outputY) and (outputX,outputY). The line runs left
                // along the bottom, up the side, then right to an arrowhead at the header.
                loopConnectorPoints[0].X = bounds.Left + bounds.Width / 2;
                loopConnectorPoints[0].Y = bounds.Bottom - compositeTheme.ConnectorSize.Height / 3;
                loopConnectorPoints[1].X = bounds.Left + compositeTheme.ConnectorSize.Width / 3;
                loopConnectorPoints[1].Y = bounds.Bottom - compositeTheme.ConnectorSize.Height / 3;
                loopConnectorPoints[2].X = bounds.Left + compositeTheme.ConnectorSize.Width / 3;
                loopConnectorPoints[2].Y = outputPoint.Y;
                loopConnectorPoints[3].X = outputPoint.X;
                loopConnectorPoints[3].Y = outputPoint.Y;

                DrawConnectors(e.Graphics,
                               compositeTheme.ForegroundPen,
                               loopConnectorPoints,
                               LineAnchor.None,
                               LineAnchor.ArrowAnchor);

                // We don't want to overly-stylize the connection coming into the loop composite
                DrawConnectors(e.Graphics,
                               compositeTheme.ForegroundPen,
                               new Point[] { loopConnectorPoints[0], new Point(bounds.Left + bounds.Width / 2, bounds.Bottom) },
                               LineAnchor.None,
                               LineAnchor.None);
            }
        }

        protected override Rectangle[] GetConnectors()
        {
            Rectangle[] connectors = base.GetConnectors();

            CompositeDesignerTheme compositeTheme = DesignerTheme as CompositeDesignerTheme;
            Debug.Assert(compositeTheme != null);

            // Trims a third of the connector height, the same amount the bottom loop line sits
            // above Bounds.Bottom; with a height of 30, the last connector loses 10 pixels.
            if (Expanded && connectors.GetLength(0) > 0)
            {
                // Trim off the amount of space we use for connectors at the bottom of the designer
                connectors[connectors.GetLength(0) - 1].Height -=
                    (compositeTheme != null ? compositeTheme.ConnectorSize.Height : 0) / 3;
            }

            return connectors;
        }

        protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
        {
            Size size = base.OnLayoutSize(e);
            CompositeDesignerTheme compositeTheme = e.DesignerTheme as CompositeDesignerTheme;
            Debug.Assert(compositeTheme != null);

            // Two connector widths make room for the side line and one connector height for the
            // bottom line.
            if (compositeTheme != null && Expanded)
            {
                size.Width += 2 * compositeTheme.ConnectorSize.Width;
                size.Height += compositeTheme.ConnectorSize.Height;
            }

            return size;
        }

        /// <summary>
        /// Refuses a drop onto the loop itself once it already has a child, so the body stays a
        /// single activity such as the Sequence the toolbox adds.
        /// </summary>
        public override bool CanInsertActivities(HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<System.Workflow.ComponentModel.Activity> activitiesToInsert)
        {
            // we don't want multiple direct child activites to be dropped into the loop
            if (this == ActiveView.AssociatedDesigner && ContainedDesigners.Count > 0)
            {
                return false;
            }

            return base.CanInsertActivities(insertLocation, activitiesToInsert);
        }

        /// <summary>
        /// Removal must leave at least one child: with one child, removing it gives 1 - 1 = 0 and
        /// is refused.
        /// </summary>
        public override bool CanRemoveActivities(System.Collections.ObjectModel.ReadOnlyCollection<System.Workflow.ComponentModel.Activity> activitiesToRemove)
        {
            return (this.ContainedDesigners.Count - activitiesToRemove.Count) >= 1;
        }

        #endregion
    }
}
