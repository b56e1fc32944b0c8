/*
 * A fixed-list combo box that holds every DictationPriority value in the order Enum.GetValues
 * returns them, with the first one selected. SelectedPriority can only be set: it selects the
 * value whose name equals the given string and leaves the selection unchanged if no name matches.
 */
using System;
using CMS.Business.Dictation;

using CMS.Business.Util;
using System.Windows.Forms;


namespace CMS.Ui.Forms
{
    public class DictationPriorityComboBox : ComboBox
    {
        #region Ctor

		public DictationPriorityComboBox()
		{
		    this.Sorted = false;
		    this.DropDownStyle = ComboBoxStyle.DropDownList;

		    foreach (DictationPriority p in Enum.GetValues(typeof(DictationPriority)))
		    {
		        this.Items.Add(p);
		    }

		    if (this.Items.Count > 0)
		    {
		        this.SelectedIndex = 0;
		    }
		}

		#endregion

		#region Properties

		public string SelectedPriority
		{
			set
			{
				foreach (DictationPriority priority in this.Items)
				{
					if (!priority.ToString().Equals(value))
					{
						continue;
					}

					this.SelectedItem = priority;
					break;
				}
			}
		}

		#endregion

		#region Methods

		public void SelectCurrentUser()
		{
		}

		#endregion
	}
}
