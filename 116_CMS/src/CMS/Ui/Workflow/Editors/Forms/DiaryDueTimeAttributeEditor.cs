/*
 * Opens DelayUnitForm seeded from a single DiaryDueTime input and, unless cancelled, sets output
 * to a new DiaryDueTime from the form's Interval and Unit. It returns false and leaves output
 * untouched for wrong input or Cancel.
 */
using CMS.Ui.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
	public class DiaryDueTimeAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
	{
		#region IActivityAttributeEditor Members

		public bool Invoke(object[] inputs, ref object output)
		{
			#region Validate Inputs

			if (inputs.Length != 1)
				return false;

			DiaryDueTime dueTime = inputs[0] as DiaryDueTime;
			if (dueTime == null)
				return false;

			#endregion

			DelayUnitForm editor = new DelayUnitForm();
			editor.Unit = dueTime.Unit;
			editor.Interval = dueTime.Interval;

			editor.StartPosition = FormStartPosition.CenterParent;

			if (editor.ShowDialog() == DialogResult.Cancel)
				return false;

			output = new DiaryDueTime(editor.Interval, editor.Unit);
			return true;
		}

		#endregion
	}
}
