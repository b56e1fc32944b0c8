using CMS.Business.Plugin;
using CMS.Ui.Case.Digest;

namespace CMS.Diary.Calendar.Ui
{
	/// <summary>
	/// Appointment Activity Source plugin
	/// </summary>
	public class CalendarAppointmentActivitySourcePlugin : IActivitySourcePlugin
	{
		/// <summary>
		/// The Plugin Instance.
		/// </summary>
		public System.Type PluginInstance
		{
			// The activity framework gets a type here, not an instance, so the source needs its
			// public parameterless constructor.
			get{ return typeof( CalendarAppointmentActivitySource ); }
		}
	}
}
