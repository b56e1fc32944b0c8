/*
 * Supplies recorded timesheet time as available entries and converts chosen ones into accounting
 * work item entries. GetTimeEntries loads the signed-in user's timesheets for a date range, skips
 * converted ones and those whose matter or employee has no mapped ID, and wraps the rest in
 * AvailableTimeEntry with the timesheet kept in TimeSheetInfoObject. ConvertTimeEntry takes such
 * an entry back, marks its timesheet converted, saves and announces that change, then posts a
 * timed fee work item entry, undoing the flag if posting throws. The service properties must be
 * injected before either method is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Ui.Notification;
using CMS.EvlaLin.Interface;
using IxmeVex.Jalravel.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;

namespace IxmeVex.Accounting.Client.WorkItems
{
    public class JalravelTimeSource : IAvailableTimeSource
    {
        #region IAvailableTimeSource Members
        /// <summary>
        /// to must have a value, since it is cast to DateTime for the query and throws if null. The
        /// current principal's identity must be a BDIdentity, and its Name selects the user.
        /// </summary>
        IList<IAvailableTimeEntry> IAvailableTimeSource.GetTimeEntries(DateTime from, DateTime? to)
        {
            IList<IAvailableTimeEntry> result = new List<IAvailableTimeEntry>();
            var ident = (LANBEREX.Infrastructure.Security.BDIdentity)Thread.CurrentPrincipal.Identity;
            var userInfo = CMS.Business.User.UserMgmtSingleton.Session.GetUserByName(ident.Name);


            // The range runs from the start of from's UTC day to the end of to's UTC day; the
            // collected results are sorted with TimesheetComparer, so entries come back in that
            // order.
            ArrayList timesheets = CMS.Business.Util.IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.GetAll(userInfo, CMS.Business.Util.DateTimeUtil.StartOfUtcDay(from), CMS.Business.Util.DateTimeUtil.EndOfUtcDay((DateTime)to)));
            timesheets.Sort(new CMS.Business.Timesheet.TimesheetComparer());
            foreach (CMS.Business.Timesheet.TimesheetInfo info in timesheets)
            {
                // Already converted timesheets are not offered again.
                if (!info.Converted)
                {
                    
                    long? caseId = IntegrationService.GetEvlaLinID("Matter", info.Case.ID);
                    // Entries without a mapped matter ID or employee ID are skipped.
                    long? employeeId = IntegrationService.GetEvlaLinID("Employee", info.User.ID);
                    if (caseId == null || employeeId == null)
                        continue;
                    // matter is dereferenced below, so GetMatterByID must return a matter for
                    // every mapped ID.
                    long id = (long)caseId;
                    var matter = BusinessCoreClientService.GetMatterByID(id);

                    // Duration is local end minus local start in ticks, e.g. 09:00 to 10:30 gives
                    // 90 × 60 × 10,000,000 = 54,000,000,000 ticks. Keeping info in
                    // TimeSheetInfoObject lets ConvertTimeEntry update the same timesheet.
                    var timed = new AvailableTimeEntry
                    {
                        Date = CMS.Business.Util.DateTimeUtil.ToLocalDt(info.StartDate),
                        Duration = CMS.Business.Util.DateTimeUtil.ToLocalDt(info.EndDate).Ticks - CMS.Business.Util.DateTimeUtil.ToLocalDt(info.StartDate).Ticks,
                        EmployeeID = (long)employeeId,
                        MatterID = id,
                        MatterName = matter.DisplayName,
                        MatterReference = matter.MatterNumber,
                        TimeSheetInfoObject = info
                    };
                    result.Add(timed);
                }
            }

            return result;
        }

        /// <summary>
        /// availableTimeEntry must carry the ITimesheetInfo set by GetTimeEntries, otherwise the as
        /// cast yields null and setting Converted throws. Returns the new entry's ID, or null when
        /// the timesheet update reports failure.
        /// </summary>
        public long? ConvertTimeEntry(IAvailableTimeEntry availableTimeEntry)
        {
            var timesheet = availableTimeEntry.TimeSheetInfoObject as ITimesheetInfo;
            
            // The timesheet is flagged and saved before the work item entry is posted; the
            // TIMESHEET UPDATE notification lets listeners see the change.
            timesheet.Converted = true;
            bool result = CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.Update(timesheet, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
            var barg = new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, timesheet);
            EventSinkResponse.Instance.Respond(barg);
            
            var caseid = new int?(timesheet.Case.ID);
            if (result)
            {
                // Narration and file note come from the timesheet's subject and body;
                // DurationTicks uses the entry's stored Duration rather than recomputing it, and
                // rate, units and task type are left null.
                var wie = new TimesheetEntryAggregate()
                {
                    Narration = timesheet.Subject,
                    FileNote = timesheet.MessageBody,
                    Finalised = false,
                    TaskTypeID = null,
                    EntryDate = CMS.Business.Util.DateTimeUtil.ToLocalDt(timesheet.StartDate),
                    CaseID = caseid,
                    UserID = timesheet.User.ID,
                    EntryType = "Timed Fee",
                    Rate = null,
                    Units = null,
                    DurationTicks = availableTimeEntry.Duration,
                };
                try
                {
                    var r = IntegrationService.SaveWorkItemEntryWithResult(wie) as LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.WorkItemEntriesCommitResult;
                    // The cast to WorkItemEntriesCommitResult uses `as`, so a different result type
                    // gives null and throws at this line. An empty WorkItemEntries list also throws,
                    // because `?.` protects only against a null element. On any failure the
                    // timesheet is flagged unconverted again, so its time is offered again.
                    return r.WorkItemEntries[0]?.EntryID;
                }
                catch
                {
                    // Reverses the flag, saves and notifies again, then rethrows the original
                    // exception so the caller still sees the failure.
                    timesheet.Converted = false;
                    CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.Update(timesheet, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, timesheet));
                    throw;
                }
            }
            return null;
        }
        #endregion IAvailableTimeSource Members

        /// <summary>
        /// Filled by the CompositeUI builder through ServiceDependency; null if this object is
        /// created without being built up.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        /// <summary>
        /// Resolves the session each time it is read, by type and the name
        /// EvlaLinIntegrationMgmtSession.
        /// </summary>
        private IEvlaLinIntegrationMgmtSession IntegrationMgmtSession
        {
            get { return (IEvlaLinIntegrationMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(IEvlaLinIntegrationMgmtSession), "EvlaLinIntegrationMgmtSession"); }
        }
    }
}
