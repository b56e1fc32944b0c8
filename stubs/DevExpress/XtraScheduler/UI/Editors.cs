// Stand-in for DevExpress (DevExpress.XtraScheduler.UI): scheduler editors built on the editors stand-in's
// combo boxes: durations (a list of time spans), months (names standing for 1 to 12) and time zones (display
// names standing for the zone ids).
using System;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraScheduler.UI
{
    public class RepositoryItemDuration : RepositoryItemComboBox
    {
        static readonly int[] Minutes = { 0, 5, 10, 15, 30, 60, 120, 180, 240, 480, 720, 1440 };
        bool showEmptyItem = true;

        public RepositoryItemDuration() { FillItems(); }

        /// <summary>Whether the list starts with an empty entry.</summary>
        public bool ShowEmptyItem { get { return showEmptyItem; } set { showEmptyItem = value; FillItems(); } }
        /// <summary>The text shown while the editor is disabled (kept).</summary>
        public string DisabledStateText { get; set; }

        void FillItems()
        {
            Items.BeginUpdate();
            Items.Clear();
            if (showEmptyItem) Items.Add(string.Empty);
            foreach (int minutes in Minutes) Items.Add(TimeSpan.FromMinutes(minutes));
            Items.EndUpdate();
        }
    }

    public class RepositoryItemMonth : RepositoryItemImageComboBox
    {
        public RepositoryItemMonth()
        {
            for (int month = 1; month <= 12; month++)
                Items.Add(new ImageComboBoxItem(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month), month));
        }
    }

    /// <summary>Chooses a time zone; the value is the zone's id.</summary>
    public class TimeZoneEdit : ImageComboBoxEdit
    {
        public TimeZoneEdit()
        {
            foreach (var zone in TimeZoneInfo.GetSystemTimeZones()) Properties.Items.Add(new ImageComboBoxItem(zone.DisplayName, zone.Id));
        }

        public string TimeZoneId { get { return EditValue as string; } set { EditValue = value; } }
    }
}
