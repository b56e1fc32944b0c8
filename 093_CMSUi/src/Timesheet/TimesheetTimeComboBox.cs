using System;
using System.Windows.Forms;
using CMS.Ui.Timesheet;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The times of day a timesheet entry can start or end at ("HH:mm"), one for each step of the
    /// timesheet resolution ("cms.timesheet.resolution", 15 minutes by default).
    /// </summary>
    public class TimesheetTimeComboBox : ComboBox
    {
        public TimesheetTimeComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void InitializeData()
        {
            TimesheetResolutionUtil resolutions = TimesheetResolutionUtil.Instance;
            int step = (int)resolutions.FromHoursResolution(resolutions.CurrentHoursResolution);
            Items.Clear();
            for (int minutes = 0; minutes < 24 * 60; minutes += step)
            {
                Items.Add(string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60));
            }
        }
    }
}
