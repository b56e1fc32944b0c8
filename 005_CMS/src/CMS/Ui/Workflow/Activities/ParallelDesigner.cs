using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This designer provides support for custom paint and drag/drop support
    /// </summary>
    [ActivityDesignerTheme(typeof(ParallelTheme))]
    public class ParallelDesigner : AParallelActivityDesigner
    {
        #region Drag drop support

        //Occurs when we drag an activity over the designer
        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            //At this point we simply specify that the activity can be copied
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        //Occurs while we move the mouse pointer when dragging an activity over the designer
        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            //At this point we simply specify that the activity can be copied
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        //Occurs when we drop a child activity that has been dragged into the designer
        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            //Get the activities being sent for insertion
            foreach (Activity childActivity in e.Activities)
            {
                // Every dropped activity is wrapped in a branch of its own, so dropping two
                // activities adds two branches.
                AddBranch(this.Activity as CompositeActivity, childActivity);
            }            
        }

        private void AddBranch(CompositeActivity parent, Activity child)
        {
            // Returns quietly when the designer's activity is not composite or the dropped item is
            // null, so nothing is inserted.
            if (parent == null || child == null)
            {
                return;
            }

            //Create a new branch
            CompositeActivity newBranch = OnCreateNewBranch();
            //Make the activity a part of the branch
            newBranch.Activities.Add(child);
            //Create an activity array
            Activity[] childActivities = { newBranch };

            //Insert the activities at the specific position in the children collection
            CompositeActivityDesigner.InsertActivities(this, new ConnectorHitTestInfo(this, HitTestLocations.Designer,parent.Activities.Count), 
                new System.Collections.Generic.List<Activity>(childActivities).AsReadOnly(), 
                string.Format("Adding branch {0}", child.GetType().Name));
        }

        #endregion

        #region Drag paste, move and delete Support

        /// <summary>
        /// Every insertion is accepted; dropped activities are wrapped in their own branch in
        /// OnDragDrop.
        /// </summary>
        public override bool CanInsertActivities(HitTestInfo insertLocation, 
            ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return true;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, 
            ReadOnlyCollection<Activity> activitiesToMove)
        {
            return true;
        }

        /// <summary>
        /// Removal is always allowed here, so a branch can drop below two children; the validator
        /// reports that case.
        /// </summary>
        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return true;
        }

        #endregion

        #region Create new branches

        /// <summary>
        /// New branches are sequences, the same type the toolbox item creates.
        /// </summary>
        protected override CompositeActivity OnCreateNewBranch()
        {
            return new SequenceActivity();
        }

        #endregion

    }
}
