/*
 * Root designer and theme for RootWorkflowActivity. The designer offers a single view, titles the
 * header with the activity name and clears the help text. The theme sets a black foreground and a
 * fixed border colour.
 */
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Collections.ObjectModel;

namespace CMS.Ui.Workflow.Activities
{
    // Custom theme for the designer
    [ActivityDesignerTheme(typeof(RootWorkflowActivityDesignerTheme))]
    internal class RootWorkflowActivityDesigner : SequentialWorkflowRootDesigner
    {
        public RootWorkflowActivityDesigner()
        {
        }

        // Show only the design view
        public override ReadOnlyCollection<DesignerView> Views 
        {
            get 
            {
                System.Collections.Generic.List<DesignerView> views = 
                    new System.Collections.Generic.List<DesignerView>();
                // Only the first base view is kept, so this requires the base collection to be
                // non-empty.
                views.Add(base.Views[0]);
                return new ReadOnlyCollection<DesignerView>(views);
            }
        }

        protected override void Initialize(System.Workflow.ComponentModel.Activity activity)
        {
            base.Initialize(activity);
            // Running after base.Initialize lets these values override any set by the base
            // designer.
            Header.Text = activity.Name;
            this.HelpText = string.Empty;
        }
    }

    internal sealed class RootWorkflowActivityDesignerTheme : CompositeDesignerTheme
    {
      /// <summary>
      /// The designer infrastructure creates this theme through the ActivityDesignerTheme attribute
      /// on the designer.
      /// </summary>
      public RootWorkflowActivityDesignerTheme(WorkflowTheme theme)
        : base(theme)
      {
        ForeColor = Color.Black;
        BorderColor = ColorTranslator.FromHtml("#8C8E8C");
      }
    }
}
