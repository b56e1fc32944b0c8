using System;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Util
{
    /// <summary>
    /// A time of day for a diary entry: typed, or picked from the half hours of the day, in the
    /// short time format of the configured culture. TimeValidated is raised when the user leaves it.
    /// </summary>
    public class DiaryEntryTimeComboBox : ComboBox
    {
        public event Action TimeValidated;

        public void InitializeData()
        {
            string format = DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortTimePattern;
            Items.Clear();
            for (DateTime time = DateTime.Today; time < DateTime.Today.AddDays(1); time = time.AddMinutes(30))
            {
                Items.Add(time.ToString(format));
            }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (TimeValidated != null)
            {
                TimeValidated();
            }
        }
    }
}
