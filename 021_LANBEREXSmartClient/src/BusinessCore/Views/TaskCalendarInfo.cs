/*
 * Turns calendar data from the service into a dictionary keyed by date, which the view checks
 * while drawing each day cell. TaskCalendarDayInfo copies the two per-day flags so they can be
 * changed locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class TaskCalendarInfo
    {
        private IDictionary<DateTime, TaskCalendarDayInfo> dayInfoMap;

        public TaskCalendarInfo(TaskCalendarData calendarData)
        {
            // Keys are copied exactly as they are, and lookups must match the DateTime exactly,
            // including its time part.
            dayInfoMap = calendarData.DayData.ToDictionary(
                kvp => kvp.Key,
                kvp => new TaskCalendarDayInfo(kvp.Value)
                );
        }

        public bool HasDayInfo(DateTime date)
        {
            return dayInfoMap.ContainsKey(date);
        }

        public TaskCalendarDayInfo GetDayInfo(DateTime date)
        {
            // A missing date throws KeyNotFoundException, so HasDayInfo is checked first, as the
            // view does.
            return dayInfoMap[date];
        }

        public void SetDayInfo(DateTime date, TaskCalendarDayInfo dayInfo)
        {
            // Adds the date, or replaces any existing entry for it.
            dayInfoMap[date] = dayInfo;
        }

        public void PurgeDayInfo(DateTime date)
        {
            dayInfoMap.Remove(date);
        }

        public void Purge()
        {
            dayInfoMap.Clear();
        }
    }

    public class TaskCalendarDayInfo
    {
        public TaskCalendarDayInfo(TaskCalendarDayData inner)
        {
            HasOverdueTasks = inner.HasOverdueTasks;
            HasEntries = inner.HasEntries;
        }

        public bool HasOverdueTasks { get; set; }
        public bool HasEntries { get; set; }
    }
}
