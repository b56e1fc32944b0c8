using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.ComponentModel;

using System.Windows.Forms;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities.Rules.Design;

using CMS.Business.Util;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Designer that wraps each dropped activity in a new choice and keeps at least one choice in
    /// the branch.
    /// </summary>
    [ActivityDesignerTheme(typeof(BranchActivityTheme))]
    public class BranchActivityDesignerV2 : AParallelActivityDesigner
    {
        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            // Select Branch Activity
            foreach (Activity activity in e.Activities)
            {
                // Each dropped activity is wrapped in its own choice and appended after the
                // existing choices.
                AddBranch(Activity as BranchActivityV2, activity);
            }
        }

        void AddBranch(BranchActivityV2 parent, Activity child)
        {
            if (parent == null || child == null)
                return;

            // Wrap child inside a BranchChoice composite
            var choice = new BranchChoiceActivityV2();
            choice.Activities.Add(child);
            Activity[] bcs = new Activity[] { choice };
            CompositeActivityDesigner.InsertActivities(
                                              this,
                                              new ConnectorHitTestInfo(this,
                                                HitTestLocations.Designer,
                                                parent.Activities.Count),
                                              new List<Activity>(bcs).AsReadOnly(),
                                              string.Format("Adding branch {0}",child.GetType().Name));
        }

        /// <summary>
        /// Removal is refused if it would leave no choices, e.g. 2 choices allow removing 1 but not
        /// 2.
        /// </summary>
        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            // Count how many branches will be left (i.e. total - removed)
            return ContainedDesigners.Count - activitiesToRemove.Count >= 1;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
        {
            // Count how many branches will be left (i.e. total - moved)
            // If the move is going to be a paste into another branch then do not allow this
            // (you can cut and paste branches to other branches, but no way to add new ones, hence
            // cannot cut and paste the last one in this case - to do so would leave them without any branches).
            if (ContainedDesigners.Count - activitiesToMove.Count < 1)
            {
                if (moveLocation != null && moveLocation.AssociatedDesigner != this)
                {
                    return false; // Clear indication someone is attempting to cut and paste branches
                }
            }
            
            // Otherwise this cut and paste is happening within the same set of branches, hence allow
            return true;
        }

        protected override CompositeActivity OnCreateNewBranch()
        {
            return new BranchChoiceActivityV2();
        }
    }
}
