/*
 * Desktop view contract that receives task calendar data and the full employee list for lookups.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface ILawyerDesktopView
    {
        void OnUpdateCalendar(TaskCalendarInfo calendarInfo);
        void OnUpdateLookUp(IList<FormattedEmployee> allEmployees);
    }
}
