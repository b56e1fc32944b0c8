using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(BranchActivityTheme))]
    public class BranchActivityDesigner : AParallelActivityDesigner
    {
        #region Event Handlers

        /// <summary>
        /// Override the OnDragEnter event handler to accept all types of Activities being dropped on this designer.
        /// This gives the Branch Activity the ability to place 'copies' of all activity types into a BranchChoice.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            // type of operation currently supported by the CompositeActivityDesigner is a copy operation
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            // type of operation currently supported by the CompositeActivityDesigner is a copy operation
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            foreach (Activity act in e.Activities)
            {
                AddBranch(Activity as BranchActivity, act);
            }
        }
        #endregion

        private void AddBranch(BranchActivity parent, Activity child)
        {
            if (parent == null || child == null)
            {
                return;
            }

            BranchChoiceActivity brActivity = new BranchChoiceActivity();
            brActivity.Activities.Add(child);
            Activity[] acts = new Activity[1] { brActivity };
            CompositeActivityDesigner.InsertActivities(this,
                                                       new ConnectorHitTestInfo(this, HitTestLocations.Designer,
                                                                                parent.Activities.Count),
                                                       new List<Activity>(acts).AsReadOnly(), "Adding branch " + child.GetType().Name);
        }

        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
		{
			// Branchs need at least 1 blocks.  Check against the ContainedDesigners
			// instead of the Activity because you can't rely on the Activity.Activities at run time.
			return (ContainedDesigners.Count - activitiesToRemove.Count >= 1);
		}

		public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
		{
			if (ContainedDesigners.Count - activitiesToMove.Count < 1)
			{
				// Moving the branchs. Dont try remove it.
				if (moveLocation != null && moveLocation.AssociatedDesigner != this)
					return false;
			}

			return true;
		}

        protected override CompositeActivity OnCreateNewBranch()
		{
			return new BranchChoiceActivity();
		}
    }
}
