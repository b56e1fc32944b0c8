using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoBranchChoiceValidator

	/// <summary>
	/// Validator for the branches of a YesNoBranchActivity
	/// </summary>
	internal sealed class YesNoBranchChoiceValidator : CompositeActivityValidator
	{
	} // YesNoBranchChoiceValidator

	#endregion
}
