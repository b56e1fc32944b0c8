using System.Linq;
using CMS.Ui.Workflow;
using Xunit;

namespace Program.Tests
{
    // 022's workflow designer: steps stand in a row between the start and end markers, each
    // followed by an arrow with its duration; removing one closes the gap.
    public class WorkflowDesignerTests
    {
        [Fact]
        public void TheDesignerLaysStepsOutInARowAndClosesTheGapWhenOneIsRemoved()
        {
            using (WorkflowDesigner designer = new WorkflowDesigner())
            {
                ActivityControl first = new ActivityControl();
                ActivityControl second = new ActivityControl();
                designer.AddActivity(first, "1 day");
                designer.AddActivity(second, "2 days");
                Assert.Equal(97, first.Left);
                Assert.True(second.Left > first.Right);

                designer.RemoveActivity(first);
                Assert.Equal(new[] { second }, designer.Activities.Cast<ActivityControl>());
                Assert.Equal(97, second.Left);
                Assert.Equal("2 days", second.Duration);
                Assert.Contains(designer.Controls.OfType<ArrowControl>(), arrow => arrow.Text == "2 days" && arrow.Left == second.Right);
            }
        }
    }
}
