/*
 * Designer for the loop activity. It shows only one designer view and keeps the displayed Text in
 * step with the IActivityInfo Title, falling back to the activity Name, on initialization, on
 * change and on every paint. When expanded, it draws a connector that loops from the bottom of the
 * shape back to an arrow beside the header. OnLayoutSize widens and heightens the shape to make
 * room for that loop, and GetConnectors shortens the last inner connector so it ends where the
 * loop starts. Inserting and removing child activities are both refused, so the single child
 * created by the toolbox item cannot be changed in the designer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using Activity = System.Workflow.ComponentModel.Activity;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;

using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(ForeachActivityDesignerTheme))]
    public class ForeachActivityDesigner : SequentialActivityDesigner
    {
        public override ReadOnlyCollection<DesignerView> Views
        {
            get
            {
                // Only the first base view is kept, which hides any other views the base designer
                // offers.
                List<DesignerView> availableViews = new List<DesignerView>();
                availableViews.Add(base.Views[0]);
                return new ReadOnlyCollection<DesignerView>(availableViews);
            }
        }

        protected override void Initialize(Activity activity)
        {
            // this is fired when the activity is created to start
            // https://www.codeproject.com/Articles/25340/Windows-Workflow-Foundation-Part-5-Design-time-Act
            // the behavior has been configured towards using the title
            base.Initialize(activity);
            IActivityInfo iconActivity = activity as IActivityInfo;
            this.Text = (iconActivity != null) ? iconActivity.Title : activity.Name;
        }

        protected override void OnActivityChanged(ActivityChangedEventArgs e)
        {
            // this is fired when the activity is changed
            // https://www.codeproject.com/Articles/25340/Windows-Workflow-Foundation-Part-5-Design-time-Act
            // the behavior has been configured towards using the title
            base.OnActivityChanged(e);
            IActivityInfo iconActivity = e.Activity as IActivityInfo;
            this.Text = (iconActivity != null) ? iconActivity.Title : e.Activity.Name;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            // this is fired when the activity is painted
            // https://www.codeproject.com/Articles/25340/Windows-Workflow-Foundation-Part-5-Design-time-Act
            // the behavior has been configured towards using the title
            base.OnPaint(e);
            IActivityInfo iconActivity = this.Activity as IActivityInfo;
            // Refreshing the text on every paint also shows title edits that did not raise a
            // change event.
            this.Text = (iconActivity != null) ? iconActivity.Title : this.Activity.Name;

            //only show connectors for expanded activities
            if (this.Expanded)
            {
                CompositeDesignerTheme designerTheme = e.DesignerTheme as CompositeDesignerTheme;
                // Without a composite theme the connector sizes are unknown, so only the base
                // painting is done.
                if (designerTheme == null)
                    return;

                Rectangle bounds = this.Bounds;
                Rectangle textRect = this.TextRectangle;
                Rectangle imgRect = this.ImageRectangle;

                // calculate the location of the insert cursor
                Point cursor = Point.Empty;
                // The arrow target sits half a margin left of the image if there is one, else left
                // of the text, else near the top centre. For example, an image at Left 100, Top
                // 10, Height 20 with a margin width of 8 gives (96, 20).
                if (!imgRect.IsEmpty)
                    cursor = new Point(imgRect.Left - e.AmbientTheme.Margin.Width / 2, imgRect.Top + imgRect.Height / 2);
                else if (!textRect.IsEmpty)
                    cursor = new Point(textRect.Left - e.AmbientTheme.Margin.Width / 2, textRect.Top + textRect.Height / 2);
                else
                    cursor = new Point((bounds.Left + bounds.Width / 2) - e.AmbientTheme.Margin.Width / 2, bounds.Top + e.AmbientTheme.Margin.Height / 2);

                // The loop path runs from bottom centre to a point one third of a connector width
                // in from the left edge, up to the cursor height, then right to the cursor, ending
                // in an arrow.
                Point[] locs = new Point[4];
                locs[0].X = bounds.Left + (bounds.Width / 2);
                locs[0].Y = bounds.Bottom - (designerTheme.ConnectorSize.Height / 3);

                locs[1].X = bounds.Left + (designerTheme.ConnectorSize.Width / 3);
                locs[1].Y = bounds.Bottom - (designerTheme.ConnectorSize.Height / 3);

                locs[2].X = bounds.Left + (designerTheme.ConnectorSize.Width / 3);
                locs[2].Y = cursor.Y;

                //cursor
                locs[3].X = cursor.X;
                locs[3].Y = cursor.Y;

                DrawConnectors(e.Graphics, designerTheme.ForegroundPen, locs, LineAnchor.None, LineAnchor.ArrowAnchor);
                // A short unanchored segment joins the loop's start to the bottom edge of the
                // shape.
                DrawConnectors(e.Graphics, designerTheme.ForegroundPen,
                    new Point[] { locs[0], new Point(bounds.Left + (bounds.Width / 2), bounds.Bottom) },
                    LineAnchor.None, LineAnchor.None);
            }
        }

        protected override Rectangle[] GetConnectors()
        {
            // https://learn.microsoft.com/en-us/previous-versions/visualstudio/visual-studio-2010/ee442072(v=vs.100)
            Rectangle[] connectors = base.GetConnectors();
            CompositeDesignerTheme designerTheme = this.DesignerTheme as CompositeDesignerTheme;
            Debug.Assert(designerTheme != null);
            // Only the last connector is trimmed, and only when expanded; a missing theme trims
            // nothing.
            if (this.Expanded && connectors.GetLength(0) > 0)
            {
                // The ternary sits inside the parentheses, so a third of the connector height is
                // taken off. For example, height 30 with ConnectorSize.Height 24 becomes 30 - 8 =
                // 22.
                connectors[connectors.GetLength(0) - 1].Height = connectors[connectors.GetLength(0) - 1].Height - ((designerTheme != null) ? designerTheme.ConnectorSize.Height : 0) / 3;
            }

            return connectors;
        }

        protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
        {
            // simply add a connector so that we have something to display
            Size size = base.OnLayoutSize(e);

            CompositeDesignerTheme designerTheme = e.DesignerTheme as CompositeDesignerTheme;
            Debug.Assert(designerTheme != null);
            if ((designerTheme != null) && this.Expanded)
            {
                // Two connector widths are added for the loop on the left side and one connector
                // height below for its return path.
                size.Width = size.Width + 2 * designerTheme.ConnectorSize.Width;
                size.Height = size.Height + designerTheme.ConnectorSize.Height;
            }
            return size;
        }

        public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
        {
            // Refusing inserts keeps the activity at the single child that
            // ContinueAfterUserResolve copies.
            return false;
        }

        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            // Refusing removals keeps that first enabled child present.
            return false;
        }
    }
}
