/*
 * Event data that pairs a formatted work item entry with a property name. Both values are set in
 * the constructor and exposed read-only.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class SelectedEntryChangedEventArgs : System.EventArgs
	{
		private FormattedWorkItemEntry _entry;
		private string _propertyName;

		public SelectedEntryChangedEventArgs(FormattedWorkItemEntry entry, string propertyName)
		{
			_entry = entry;
			_propertyName = propertyName;
		}

		public FormattedWorkItemEntry Entry { get { return _entry; }}

		public string PropertyName { get { return _propertyName; } }
	}
}
