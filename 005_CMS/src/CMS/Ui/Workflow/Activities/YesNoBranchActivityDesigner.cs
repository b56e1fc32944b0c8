using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Collections.ObjectModel;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoBranchActivityDesigner

	/// <summary>
	/// The designer for the YesNoBranch activity
	/// </summary>
	[ActivityDesignerTheme(typeof(YesNoBranchTheme))]
	internal sealed class YesNoBranchActivityDesigner : AParallelActivityDesigner
	{
		///<see href="System.Workflow.ComponentModel.Design.CompositeActivityDesigner" />
		#region Public

		/// <summary>
		/// Only 2 branches allow (Yes and No enforces 2 anyway)...
		/// </summary>
		/// <param name="insertLocation"></param>
		/// <param name="activitiesToInsert"></param>
		/// <returns></returns>
		public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
		{
			// Allows at most two branches in total, one for Yes and one for No. With one branch
			// present, one more may be added.
			return (ContainedDesigners.Count + activitiesToInsert.Count) <= 2;
		} //CanInsertActivities

		/// <summary>
		/// At least 1 must exist at any point in time ...
		/// </summary>
		/// <param name="activitiesToRemove"></param>
		/// <returns></returns>
		public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
		{
			// At least one branch must remain after removal, so with two branches only one of them
			// can be removed at a time.
			return (ContainedDesigners.Count - activitiesToRemove.Count) >= 1;
		} //CanRemoveActivities

		/// <summary>
		/// As only one is required at any point in time no movement is allowed as this would lead into a 0 branch scenario.
		/// </summary>
		/// <param name="moveLocation"></param>
		/// <param name="activitiesToMove"></param>
		/// <returns></returns>
		public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
		{
			// Moving is refused outright, so branch order and membership change only by insert and
			// remove.
			return false;
		} //CanMoveActivities

		#endregion

		///<see href="System.Workflow.ComponentModel.Design.CompositeActivityDesigner" />
		#region Protected

		/// <summary>
		/// Get the New branch
		/// </summary>
		/// <returns></returns>
		protected override CompositeActivity OnCreateNewBranch()
		{
			// New branches created from the designer are YesNoBranchChoiceActivity, which
			// EnabledActivities iteration in the activity relies on.
			return new YesNoBranchChoiceActivity();
		} // OnCreateNewBranch

		/// <summary>
		/// Drag entering a valid region
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragEnter(ActivityDragEventArgs e)
		{
			// A drop is accepted only while exactly one branch exists; the dropped activity
			// becomes the missing second branch.
			e.Effect = (Activity as YesNoBranchActivity).Activities.Count == 1 ? DragDropEffects.Copy : DragDropEffects.None;
		} // OnDragEnter

		/// <summary>
		/// Currently over a valid region
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragOver(ActivityDragEventArgs e)
		{
			e.Effect = (Activity as YesNoBranchActivity).Activities.Count == 1 ? DragDropEffects.Copy : DragDropEffects.None;
		} // OnDragOver

		/// <summary>
		/// Drop the item into the area.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragDrop(ActivityDragEventArgs e)
		{
			foreach (Activity activity in e.Activities)
			{
				//
				// Create a new branch and append the dragged activity to the existing branch Adding the branch doesn't seem to permit (well correctly) the insertion of an activity.
				AddBranch(Activity as YesNoBranchActivity, activity);
			}
		} // OnDragDrop

        #endregion

		///<see href="System.Workflow.ComponentModel.Design.CompositeActivityDesigner" />
		#region Private

		/// <summary>
		/// Adds a new Yes No branch .. the branch will determine which choice by looking at the existing branch
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		private void AddBranch(YesNoBranchActivity parent, Activity child)
		{
			//
			// Can only have one branch at a time
			if (parent == null || parent.Activities.Count != 1 || child == null)
				return;

			//
			// Get the existing branch and determine which choice is to be executed
			//
			YesNoBranchChoiceActivity existingBranch = parent.Activities[0] as YesNoBranchChoiceActivity;
			if (existingBranch == null)
			{
				CMSLogger.Logger.Error("It was not possible to get the current branch choice");
				return;
			}

			YesNoBranchChoiceActivity newBranchActivity = new YesNoBranchChoiceActivity();
			// The new branch takes the opposite choice to the existing one, so one Yes and one No
			// branch always exist after the drop.
			newBranchActivity.Title = existingBranch.Choice ? "No Branch" : "Yes Branch";
			newBranchActivity.Choice = !existingBranch.Choice;
			newBranchActivity.Activities.Add(child);

		    CompositeActivity newBranch = newBranchActivity;
			Activity[] activities = { newBranch };

			try
			{
				// Inserting at index parent.Activities.Count, here 1, places the new branch after
				// the existing one, and it goes through the designer so it can be undone.
				InsertActivities(this, new ConnectorHitTestInfo(this, HitTestLocations.Designer, parent.Activities.Count), new List<Activity>(activities).AsReadOnly(), string.Format("Adding branch {0}", child.GetType().Name));
			}
			catch (Exception ex)
			{
				// An insert failure is logged and swallowed, so the drop simply has no effect.
				CMSLogger.Logger.Error(ex);
			}
		} // AddBranch

		#endregion
	} // YesNoBranchActivityDesigner

	#endregion

}
