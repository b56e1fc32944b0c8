/*
 * Creates a toolbox item that drops a ready-made YesNoBranchActivity holding two choice branches:
 * Yes (Choice true) and then No (Choice false). This gives the branch activity the two children
 * its validator accepts, instead of an empty one that would be flagged.
 */
using System;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Runtime.Serialization;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoBranchToolboxItem

	/// <summary>
	/// Creates a Yes/No branch activity containing a Yes branch and a No branch when dropped from the toolbox.
	/// </summary>
	[Serializable]
	internal sealed class YesNoBranchToolboxItem : ActivityToolboxItem
	{
		public YesNoBranchToolboxItem(Type type) : base(type) {}

		/// <summary>
		/// Deserialization constructor; state is restored by calling Deserialize rather than
		/// chaining to the base constructor.
		/// </summary>
		private YesNoBranchToolboxItem(SerializationInfo info, StreamingContext context) { Deserialize(info, context); }

		protected override System.ComponentModel.IComponent[] CreateComponentsCore(System.ComponentModel.Design.IDesignerHost designerHost)
        {
			// The two children carry opposite Choice values. At run time, HasYesNoConfirmed
			// executes the first enabled child whose Choice equals the user's answer.
			CompositeActivity act = new YesNoBranchActivity();
			YesNoBranchChoiceActivity act1 = new YesNoBranchChoiceActivity();
			act1.Title = "Yes Branch";
			act1.Choice = true;
			YesNoBranchChoiceActivity act2 = new YesNoBranchChoiceActivity();
			act2.Title = "No Branch";
			act2.Choice = false;
			act.Activities.Add(act1);
			act.Activities.Add(act2);
			return new System.ComponentModel.IComponent[] { act };
		} // CreateComponentsCore
	} // YesNoBranchToolboxItem

	#endregion
}
