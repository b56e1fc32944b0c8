/*
 * Represents one case as a scheduler row and owns its TimesheetEntry appointments. Adding,
 * updating and removing entries changes the stored timesheets through BusinessAdapter and raises
 * matching local notifications. It also keeps the scheduler's appointment list and this row's
 * entry list in step. When the "cms.timesheets.merge.overlapping.entries" setting is on,
 * overlapping entries on the same row are merged into the entry being saved.
 */
using System;
using System.Collections;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using ComponentGo.Calendars;

namespace CMS.Ui.Timesheet.Scheduler
{
    /// <summary>
    /// Summary description for a Resource containing Timesheet Entry
    /// </summary>
    public class TimesheetResource : Resource
    {
        private ICaseInfoDescriptor caseInfoDes = null;
        private int index = Int32.MinValue;
        private ArrayList entries = null;
        private TimesheetScheduler scheduler = null;

        public ICaseInfoDescriptor Case
        {
            get { return caseInfoDes; }
            set 
            { 
                caseInfoDes = value;
                // The row caption is "client name - case name", taken from the client record for
                // the case's ClientId.
                this.Text = BusinessAdapter.Instance.Client.GetClientDescriptor(value.ClientId).Name + " - " + value.Name;
            }
        }

        public int ResourceIndex
        {
            get { return index; }
        }

        public ArrayList Entries
        {
            get
            {
                return entries;
            }
            set
            {
                entries = value;
            }
        }

        public TimesheetResource(ICaseInfoDescriptor caseInfoDes, TimesheetScheduler scheduler)
        {
            this.Case = caseInfoDes;
            this.scheduler = scheduler;

            this.entries = new ArrayList();
            // The constructor registers the row with the scheduler itself and records the position
            // it took in Resources.
            this.scheduler.Resources.Add(this);
            this.index = scheduler.Resources.IndexOf(this);
        }

        public TimesheetEntry AddEntry(ITimesheetInfo timesheetInfo)
        {
            TimesheetEntry entry = new TimesheetEntry(timesheetInfo, Index);
            AddEntry(ref entry);
            return entry;
        }

        private void AddEntry(ref TimesheetEntry entry)
        {
            ArrayList merges = new ArrayList();

            // The setting defaults to false, so without it no merging happens.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.timesheets.merge.overlapping.entries", false))
            {
                foreach (TimesheetEntry temp in entries)
                {
                    // Overlap is tested against the new entry's range as given, before any merging
                    // widens it.
                    if (Overlaps(temp, ref entry))
                    {
                        merges.Add(temp);
                    }
                }
            }
    
            // Each overlapping entry is folded into the new one, then deleted from storage and
            // taken off both the view and this row.
            foreach (TimesheetEntry temp in merges)
            {
                entry.Consume(temp.Timesheet);
                BusinessAdapter.Instance.Timesheet.Delete(temp.Timesheet, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.DELETE, temp.Timesheet));
                scheduler.Appointments.Remove(temp);
                entries.Remove(temp);
            }

            // An invalid ID means the timesheet was never stored, so it is created; the ref lets
            // Create hand back the stored instance.
            if (entry.Timesheet.ID == InfoBase.INVALID_ID)
            {
                //creating new timesheet
                ITimesheetInfo timesheet = entry.Timesheet;
                BusinessAdapter.Instance.Timesheet.Create(ref timesheet, Authentication.Instance.LoggedOnUser);
                entry.Timesheet = timesheet;
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.CREATE, timesheet));
            }
            else if (merges.Count > 0)
            {
                //updating the timesheet (modified from merge)
                BusinessAdapter.Instance.Timesheet.Update(entry.Timesheet, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, entry.Timesheet));
            }
                
            this.scheduler.Appointments.Add(entry);
            entries.Add(entry);
        }

        public void UpdateEntry(ref TimesheetEntry entry)
        {
            ArrayList merges = new ArrayList();

            if (CMSConfigurationSettings.GetConfigBoolean("cms.timesheets.merge.overlapping.entries", false))
            {
                foreach (TimesheetEntry temp in entries)
                {
                    // The entry being updated is skipped by reference, so it is not merged with
                    // itself.
                    if (entry != temp && Overlaps(temp, ref entry))
                    {
                        merges.Add(temp);
                    }
                }
            }

            foreach (TimesheetEntry temp in merges)
            {
                entry.Consume(temp.Timesheet);
                BusinessAdapter.Instance.Timesheet.Delete(temp.Timesheet, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.DELETE, temp.Timesheet));
                scheduler.Appointments.Remove(temp);
                entries.Remove(temp);
            }

            //updating the timesheet
            BusinessAdapter.Instance.Timesheet.Update(entry.Timesheet, Authentication.Instance.LoggedOnUser);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, entry.Timesheet));
        }

        public void RemoveEntry(TimesheetEntry entry)
        {
            BusinessAdapter.Instance.Timesheet.Delete(entry.Timesheet, Authentication.Instance.LoggedOnUser);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.DELETE, entry.Timesheet));
            scheduler.Appointments.Remove(entry);
            entries.Remove(entry);
        }

        private bool Overlaps(TimesheetEntry currentEntry, ref TimesheetEntry newEntry)
        {
            long estart = currentEntry.Timesheet.StartDate.Ticks;
            long eend = currentEntry.Timesheet.EndDate.Ticks;
            long nstart = newEntry.Timesheet.StartDate.Ticks;
            long nend = newEntry.Timesheet.EndDate.Ticks;

            // Ranges include their endpoints, so 09:00–10:00 and 10:00–11:00 count as overlapping.
            return ((estart <= nend) && (eend >= nstart)) || (estart >= nstart && eend <= nend);
        }

        public TimesheetEntry AddAutoEntry(ITimesheetInfo ttInfo)
        {
            TimesheetEntry entry = new TimesheetEntry(ttInfo,index);
            AddEntry(ref entry);
            return entry;
        }

        public ArrayList AddAutoEntries(ArrayList autoTimeEntries)
        {
            // This local list shadows the field and holds only the entries created in this call.
            ArrayList entries = new ArrayList();
            foreach(ITimesheetInfo ttInfo in autoTimeEntries)
            {
                entries.Add(AddAutoEntry(ttInfo));
            }
            ArrayList entriesAdded = new ArrayList();
            foreach(TimesheetEntry te in entries)
            {
                // Only entries the scheduler reports as present are returned to the caller.
                if (scheduler.Entries.Contains(te))
                {
                    entriesAdded.Add(te);
                }
            }
            return entriesAdded;
        }


        public void RemoveAutoEntries()
        {
            // Works on a copy, because removing items from an ArrayList while enumerating it
            // throws.
            ArrayList clonedEntries = new ArrayList(entries);
            foreach (TimesheetEntry te in clonedEntries)
            {
                // Unconfirmed entries are found by colour and removed from the view and this row
                // only; no stored timesheet is deleted.
                if(te.ColorCode == TimesheetEntry.UNCONFIRMED_COLOR)
                {
                    entries.Remove(te);
                    scheduler.Appointments.Remove(te);
                }
            }
        }
    }
}
