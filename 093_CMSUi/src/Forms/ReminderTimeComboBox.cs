/*
 * Wraps a single ComboBox in a user control that offers fixed reminder or snooze intervals, each
 * held as a TimeItem with display text and a minute count. The constructor fills the list from
 * VALUES and selects the first entry. Setting Snooze swaps in SNOOZE_VALUES or VALUES and again
 * selects the first entry. Reminder reads and writes the selection as minutes, and the inner
 * combo's SelectedIndexChanged is passed on to outside subscribers.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
	public partial class ReminderTimeComboBox : System.Windows.Forms.UserControl
	{
		#region private fields
		private System.Windows.Forms.ComboBox comboBox;

		/// <summary>
		/// Minutes per entry, with -1 marking "None". The static ToString lookup searches only this
		/// array, so a snooze-only value such as 1 gives an empty string.
		/// </summary>
		public static object[] VALUES = new object[]
		{
			new TimeItem("None",	-1),
			new TimeItem("0 minutes",	0),
			new TimeItem("5 minutes",	5),
			new TimeItem("10 minutes",	10),
			new TimeItem("15 minutes", 15),
			new TimeItem("30 minutes", 30),
			new TimeItem("1 hour",	60),
			new TimeItem("2 hours",	120),
			new TimeItem("3 hours",	180),
			new TimeItem("4 hours",	240),
			new TimeItem("5 hours",	300),
			new TimeItem("6 hours",	360),
			new TimeItem("7 hours",	420),
			new TimeItem("8 hours",	480),
			new TimeItem("9 hours",	540),
			new TimeItem("10 hours", 600),
			new TimeItem("11 hours", 660),
			new TimeItem("0.5 days", 720),
			new TimeItem("18 hours", 1080),
			new TimeItem("1 day", 1440),
			new TimeItem("2 days", 2880),
			new TimeItem("3 days", 4320),
			new TimeItem("4 days", 5760),
			new TimeItem("1 week", 10080),
			new TimeItem("2 weeks", 20160)			
		};

		/// <summary>
		/// Has no "None" or 0 entry, so with Snooze set the default selection is 1 minute.
		/// </summary>
		public static object[] SNOOZE_VALUES = new object[]
		{
			new TimeItem("1 minute",	1),
			new TimeItem("5 minutes",	5),
			new TimeItem("10 minutes",	10),
			new TimeItem("15 minutes", 15),
			new TimeItem("30 minutes", 30),
			new TimeItem("1 hour",	60),
			new TimeItem("2 hours",	120),
			new TimeItem("3 hours",	180),
			new TimeItem("4 hours",	240),
			new TimeItem("5 hours",	300),
			new TimeItem("6 hours",	360),
			new TimeItem("7 hours",	420),
			new TimeItem("8 hours",	480),
			new TimeItem("0.5 days", 720),
			new TimeItem("1 day", 1440),
			new TimeItem("2 days", 2880),
			new TimeItem("3 days", 4320),
			new TimeItem("4 days", 5760),
			new TimeItem("1 week", 10080),
			new TimeItem("2 weeks", 20160)			
		};

		public class TimeItem
		{
			public string text = string.Empty;
			public int data = -1;
			public TimeItem(string text, int data)
			{
				this.text = text;
				this.data = data;
			}

			public override string ToString()
			{
				return text;
			}
		}

		/// <summary>
		/// Maps minutes back to display text by first match; for example 60 gives "1 hour", and an
		/// unlisted 45 gives an empty string.
		/// </summary>
		public static string ToString(int value)
		{
			foreach (TimeItem item in VALUES)
			{
				if (value == item.data)
					return item.text;
			}
			return string.Empty;
		}
		#endregion

		#region public properties
		[field: NonSerialized]
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		/// Write-only; each set rebuilds the items, drops the previous selection and selects index
		/// 0 through the inner combo, so subscribers are notified.
		/// </summary>
		public bool Snooze
		{
			set
			{
				comboBox.Items.Clear();

				object[] valueList = (value) ? SNOOZE_VALUES : VALUES;

				foreach (TimeItem item in valueList)
				{
					comboBox.Items.Add(item);
				}

				// Set default setting
				comboBox.SelectedIndex = 0;
			}
		}
		public bool FormattingEnabled
		{
			get
			{
				return comboBox.FormattingEnabled;
			}
			set
			{
				comboBox.FormattingEnabled = value;
			}
		}
		/// <summary>
		/// Returns a copy, so adding to or removing from it leaves the combo's items unchanged.
		/// </summary>
		public ArrayList Items
		{
			get
			{
				return new ArrayList(comboBox.Items);
			}
		}
		public bool Sorted
		{
			get
			{
				return comboBox.Sorted;
			}
			set
			{
				comboBox.Sorted = value;
			}
		}
		public int SelectedIndex
		{
			get
			{
				return comboBox.SelectedIndex;
			}
			set
			{
				comboBox.SelectedIndex = value;
			}
		}
		public object SelectedItem
		{
			get
			{
				return comboBox.SelectedItem;
			}
			set
			{
				comboBox.SelectedItem = value;
			}
		}
		#endregion

		#region public propertes
		public int Reminder
		{
			get
			{
				// Falls back to -1 when nothing is selected, the same value "None" carries.
				return (comboBox.SelectedItem != null) ? ((TimeItem)comboBox.SelectedItem).data : -1;
			}
			set
			{
				// -1 leaves the current selection as it is rather than choosing "None"; a value
				// missing from the current list, such as 1 while the reminder list is shown, also
				// changes nothing.
				if (value == -1) return;
				foreach (TimeItem item in comboBox.Items)
					if (item.data == value)
					{
						comboBox.SelectedItem = item;
						break;
					}
			}
		}
		#endregion

		#region constructor and initializers
		public ReminderTimeComboBox()
		{
			InitializeComponent();
			CustomInitializeComponent();
        }

		/// <summary>
		/// Index 0 is selected before the forwarding handler is attached, so that first selection
		/// is not passed on.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// Choose default values to display
			foreach (TimeItem item in VALUES)
			{
				comboBox.Items.Add(item);
			}

			// Set default setting
			this.SelectedIndex = 0;

			comboBox.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
			{
				// Sends the inner ComboBox, not this control, as sender.
				this.SelectedIndexChanged(comboBox, new EventArgs());
			}
		}
		#endregion
    }
}
