/*
 * Provides the scheduled-job search bar, which gives its SearchBarView base one criteria object
 * built in the constructor and returns that same instance from every SearchCriteria read.
 * UIScheduledJobCriteria holds the UI filter values, and GetCriteria converts them into the
 * service's ScheduledJobCriteria by joining the min and max creation dates into one range.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Library.DataTypes;
using IxmeVex.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Constants;

namespace IxmeVex.Infrastructure.Client.Views
{
    [SmartPart]
    public partial class ScheduledJobsSearchBar : SearchBarView
    {
        /// <summary>
        /// The single instance lasts as long as the control, so values set on it carry over between
        /// searches.
        /// </summary>
        private UIScheduledJobCriteria _criteria;
        public ScheduledJobsSearchBar()
        {
            InitializeComponent();
            _criteria = new UIScheduledJobCriteria();
        }

        public override SearchCriteria SearchCriteria
        {
            get
            {
                return _criteria;
            }
        }
    }

    public class UIScheduledJobCriteria : SearchCriteria
    {
        public string JobName { get; set; }
        public DateTime? CreatedPeriodMin { get; set; }
        public DateTime? CreatedPeriodMax { get; set; }
        public ScheduledJobCategory? JobCategory { get; set; }
        public int? DueWithinDays { get; set; }
        /// <summary>
        /// Each call returns a new object; the creation-date range is built even when both bounds
        /// are null, and Keyword comes from the base SearchCriteria.
        /// </summary>
        public IxmeVex.Infrastructure.Interface.Services.ScheduledJobCriteria GetCriteria()
        {
            return new IxmeVex.Infrastructure.Interface.Services.ScheduledJobCriteria()
            {
                JobName = this.JobName,
                JobCategory = this.JobCategory,
                DueWithinDays = this.DueWithinDays,
                CreatedPeriod = new Range<DateTime?>(this.CreatedPeriodMin, this.CreatedPeriodMax),
                Keyword = this.Keyword
            };
        }
    }
}
