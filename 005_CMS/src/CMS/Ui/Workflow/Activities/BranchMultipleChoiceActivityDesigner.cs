/*
 * Supplies the design surface for the multiple-choice branch activity. Any drag onto it is
 * accepted as a copy. Each dropped activity is wrapped in a new SequenceActivity that becomes an
 * extra branch at the end, and insert, move and remove are always allowed. The theme class draws
 * the activity with a dashed light-gray border, a drop shadow and connectors without end caps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(BranchMultipleChoiceActivityTheme))]
    public class BranchMultipleChoiceActivityDesigner : AParallelActivityDesigner
    {
        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            foreach (Activity activity in e.Activities)
            {
                // The designer's activity is cast to CompositeActivity; AddBranch ignores the drop
                // when that cast or the dropped item is null.
                this.AddBranch(this.Activity as CompositeActivity, activity);
            }
        }

        private void AddBranch(CompositeActivity parent, Activity child)
        {
            if (parent == null ||
                child == null)
            {
                return;
            }

            // Wrapping keeps every direct child a sequence, so a dropped activity always forms its
            // own branch rather than joining an existing one.
            CompositeActivity newChoice = this.OnCreateNewBranch();
            newChoice.Activities.Add(child);

            Activity[] newActivities = new Activity[] { newChoice };
            // A hit location at index parent.Activities.Count appends the new branch after the
            // last one; with two branches it becomes the third. InsertActivities records the
            // change under an 'Adding branch' description with the child's type name.
            CompositeActivityDesigner.InsertActivities(this, new ConnectorHitTestInfo(this, HitTestLocations.Designer, parent.Activities.Count), new List<Activity>(newActivities).AsReadOnly(), "Adding branch " + child.GetType().Name);
        }

        public override bool CanInsertActivities(HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return true;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToMove)
        {
            return true;
        }

        public override bool CanRemoveActivities(System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return true;
        }

        protected override CompositeActivity OnCreateNewBranch()
        {
            return new SequenceActivity();
        }
    }

    public class BranchMultipleChoiceActivityTheme : CompositeDesignerTheme
    {
        public BranchMultipleChoiceActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.ShowDropShadow = true;
            this.BorderColor = Color.LightGray;
            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.None;
            this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }
    }
}
