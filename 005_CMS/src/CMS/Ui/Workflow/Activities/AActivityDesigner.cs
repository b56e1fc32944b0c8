/*
 * Customizes how workflow activities look and behave on the Windows Workflow designer surface.
 * Each of the three designers takes its caption from the activity's IActivityInfo Title when the
 * activity implements that interface, and otherwise from the activity's Name. The caption is set
 * when the designer initializes and again whenever the activity changes. On mouse entry each
 * designer shows an info tip built from ToolboxName and Title, and each overrides mouse move and
 * hover with empty bodies. The theme class is bound to AActivityDesigner through its attribute,
 * and the two composite designers expose only their first view.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Drawing2D;
using System.Collections.ObjectModel;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The designer framework uses this theme for every activity drawn with AActivityDesigner.
    /// </summary>
    [ActivityDesignerTheme(typeof(AActivityTheme))]
    public class AActivityDesigner : ActivityDesigner
    {

        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);

            // Title Bar Text
            IActivityInfo ai = activity as IActivityInfo;
            // The as-cast leaves ai null for activities that do not implement IActivityInfo, so
            // those activities still get a caption from Name.
            Text = ai == null ? activity.Name : ai.Title;
        }

        protected override void OnActivityChanged(ActivityChangedEventArgs e)
        {
            base.OnActivityChanged(e);
            IActivityInfo ai = e.Activity as IActivityInfo;
            // Recomputes the caption after the activity changes, so an edited Title shows without
            // reopening the designer.
            Text = ai == null ? e.Activity.Name : ai.Title;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            IActivityInfo ai = Activity as IActivityInfo;
            // The caption is recomputed before every paint as well, so a Title that changes
            // without raising an activity change event still appears on the next redraw.
            Text = ai == null ? Activity.Name : ai.Title;

            base.OnPaint(e);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            IActivityInfo ai = Activity as IActivityInfo;
            // Activities without IActivityInfo get an empty tip.
            if (ai == null)
            {
                ShowInfoTip(string.Empty);
            }
            else
            {
                // ToolboxName becomes the tip title and Title becomes the tip text.
                ShowInfoTip(ai.ToolboxName, ai.Title);
            }
        }

        /// <summary>
        /// Both handlers are empty and do not call the base, so the base designer's move and hover
        /// handling never runs here.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) { }
        protected override void OnMouseHover(MouseEventArgs e) { }
    }

    public class AActivityTheme : ActivityDesignerTheme
    {
        public AActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // The start and end colors are equal, so the diagonal gradient draws as a solid fill.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;

            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.WhiteSmoke;

            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }

    public class AParallelActivityDesigner : ParallelActivityDesigner
    {
        /// <summary>
        /// Returns a list that holds only base.Views[0] and hides any other views the base designer
        /// offers. base.Views must have at least one entry, or the indexing throws.
        /// </summary>
        public override ReadOnlyCollection<DesignerView> Views
        {
            get
            {
                List<DesignerView> baseViews = new List<DesignerView>();
                baseViews.Add(base.Views[0]);

                return new ReadOnlyCollection<DesignerView>(baseViews);
            }
        }

        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);
            IActivityInfo ai = activity as IActivityInfo;
            // Uses the same Title-or-Name caption rule as AActivityDesigner, but unlike it this
            // designer does not refresh the caption on paint.
            this.Text = ai == null ? activity.Name : ai.Title;
        }

        protected override void OnActivityChanged(ActivityChangedEventArgs e)
        {
            base.OnActivityChanged(e);
            IActivityInfo ai = e.Activity as IActivityInfo;
            this.Text = ai == null ? e.Activity.Name : ai.Title;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            IActivityInfo ai = this.Activity as IActivityInfo;
            if (ai == null)
            {
                this.ShowInfoTip(string.Empty);
            }
            else
            {
                this.ShowInfoTip(ai.ToolboxName, ai.Title);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e) { }
        protected override void OnMouseHover(MouseEventArgs e) { }
    }

    public class ASequenceActivityDesigner : SequenceDesigner
    {
        /// <summary>
        /// As with the parallel designer, only the first base view is kept.
        /// </summary>
        public override ReadOnlyCollection<DesignerView> Views
        {
            get
            {
                List<DesignerView> baseViews = new List<DesignerView>();
                baseViews.Add(base.Views[0]);

                return new ReadOnlyCollection<DesignerView>(baseViews);
            }
        }

        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);
            IActivityInfo ai = activity as IActivityInfo;
            this.Text = ai == null ? activity.Name : ai.Title;
            // This is the text the sequence shows in its empty drop area.
            this.HelpText = "Drop an Activity Here";
        }

        protected override void OnActivityChanged(ActivityChangedEventArgs e)
        {
            base.OnActivityChanged(e);
            IActivityInfo ai = e.Activity as IActivityInfo;
            this.Text = ai == null ? e.Activity.Name : ai.Title;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            IActivityInfo ai = this.Activity as IActivityInfo;
            if (ai == null)
            {
                this.ShowInfoTip(string.Empty);
            }
            else
            {
                this.ShowInfoTip(ai.ToolboxName, ai.Title);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) { }
        protected override void OnMouseHover(MouseEventArgs e) { }
    }
}
