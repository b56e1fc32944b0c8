using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
	#region YesNoBranchActivity

	/// <summary>
	/// A branch of a YesNoBranchActivity, executed when the user's answer matches its choice.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(ASequenceActivityDesigner))]
	[ActivityValidator(typeof(YesNoBranchChoiceValidator))]
	internal class YesNoBranchChoiceActivity : ASequenceActivity
	{
		#region Public

		/// <summary>
		/// The choice
		/// </summary>
		public static DependencyProperty ChoiceProperty = DependencyProperty.Register("Choice", typeof(System.Boolean), typeof(YesNoBranchChoiceActivity));

		/// <summary>
		/// Gets or sets the answer for which this branch is executed.
		/// </summary>
		/// <value>The answer for which this branch is executed.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(false)]
		public virtual bool Choice
		{
			get
			{
				// Unboxing relies on the registered default for a bool, which is false, so a
				// branch with no Choice set acts as the No branch.
				return (bool)GetValue(ChoiceProperty);
			}
			set
			{
				SetValue(ChoiceProperty, value);
			}
		}	// Choice

		#endregion

		#region YesNoBranchChoiceActivity ()

		public YesNoBranchChoiceActivity()
		{
			InitializeComponent();
		} // YesNoBranchChoiceActivity

		#endregion

		#region InitializeComponent()

		public void InitializeComponent()
		{
			Title = toolboxName = "Yes/No Branch Choice";
		} // InitializeComponent

		#endregion
	} // YesNoBranchChoiceActivity

	#endregion
}
