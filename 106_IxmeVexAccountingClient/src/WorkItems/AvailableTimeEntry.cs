/*
 * Data holder for one piece of recorded time offered for conversion; TimeSheetInfoObject keeps the
 * source's own record so the entry can later be converted against it.
 */
using System;
using LANBEREX.Accounting.Interface.Services;

namespace IxmeVex.Accounting.Client.WorkItems
{
    public class AvailableTimeEntry : IAvailableTimeEntry
    {
        #region IAvailableTimeEntry Members

        public DateTime Date
        {
            get; set;
        }

        /// <summary>
        /// Length of the time in ticks, as filled by the time source.
        /// </summary>
        public long Duration
        {
            get; set;
        }

        public long EmployeeID
        {
            get; set;
        }

        public long MatterID
        {
            get; set;
        }

        public string MatterName
        {
            get; set;
        }

        public string MatterReference
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }
        #endregion

        public object TimeSheetInfoObject
        {
            get; set;
        }
    }
}
