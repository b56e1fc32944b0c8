/*
 * Shows timesheet entries in a resource scheduler, with one resource per case. AddTimesheets finds
 * or creates the resource for each timesheet's case and adds the entry to it. Whenever a resource
 * is added or removed, every entry's ResourceIndex is reset to the matching resource by comparing
 * case IDs. Confirming walks the given entries, marks each timesheet confirmed, saves it through
 * the business adapter and sends an UPDATE notification. The Left and Right keys move a single
 * selection through the appointments and wrap around at either end.
 */
#region Using Directives


using System.Collections;

using ComponentGo.Calendars;

using System.Windows.Forms;

using System;
using System.Collections.Generic;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;

using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Util;
using DevExpress.XtraPrinting;


#endregion

namespace CMS.Ui.Timesheet.Scheduler
{
    public class TimesheetScheduler : ResourceScheduler
    {
        /// <summary>
        /// Builds a new ArrayList from Appointments on each call, so callers get their own list
        /// rather than the live collection.
        /// </summary>
        public ArrayList Entries
        {
            get { return new ArrayList(Appointments); }
        }

        /// <summary>
        /// Builds a new list from Appointments.Selected on every call.
        /// </summary>
        public ArrayList SelectedEntries
        {
            get
            {
                ArrayList list = new ArrayList();
                IEnumerable<Appointment> selectedAppointments = Appointments.Selected;
                foreach (Appointment item in selectedAppointments)
                {
                    list.Add(item);
                }

                return list;
            }
        }

        /// <summary>
        /// Returns true at the first entry whose colour is UNCONFIRMED_COLOR, and false for an
        /// empty scheduler. Every appointment is cast to TimesheetEntry, so any other appointment
        /// type throws here.
        /// </summary>
        public bool HasUnconfirmedEntries
        {
            get
            {
                foreach (TimesheetEntry entry in this.Entries)
                {
                    if (entry.ColorCode == TimesheetEntry.UNCONFIRMED_COLOR)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Any exception from the index lookup, such as no valid selection, returns null. A
        /// resource that is not a TimesheetResource also gives null through the as cast.
        /// </summary>
        public TimesheetResource SelectedResource
        {
            get
            {
                try
                {
                   return Resources[base.SelectedResource] as TimesheetResource;
                }
                catch (Exception) { return null; }
                
            }
        }

        public CMS.Business.User.IUserInfo User
        {
            get { return userInfo; }
            // A null value is ignored, so the previous user is kept.
            set
            {
                if (value != null)
                {
                    userInfo = value;
                }
            }
        }
        CMS.Business.User.IUserInfo userInfo;

        public DateTime Day
        {
            get { return day; }
            // Only the date part is kept; for example, 14:30 on a given day is stored as midnight
            // of that day.
            set
            {
                day = value.Date;
            }
        }
        DateTime day;

        public TimesheetScheduler()
            : base()
        {
            this.userInfo = Authentication.Instance.LoggedOnUser;
            // The field is assigned directly, bypassing the Day setter, so it keeps the current
            // time of day until Day is set.
            this.day = DateTime.Now;
            AllowDrop = false;
            BehaviorsOptions = BehaviorOptions.None;
           
        }
        /// <summary>
        /// With no resources the wheel does nothing.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (Resources.Count == 0)
            {
                return;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Left and Right are handled here and never passed to the base class. With three
        /// appointments and the second one selected, Right selects the third. With the third
        /// selected, Right gives index 3, which is past the end, so it wraps to the first. With the
        /// first selected, Left gives -1 and wraps to the last. Nothing happens when there are no
        /// appointments or more than one is selected. When none is selected, the first is selected.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.Left)
            {
                if (Appointments.Count == 0)
                {
                    return;
                }

                if (Appointments.SelectedCount > 1)
                {
                    return;
                }

                Appointment[] appts = Appointments.ToArray();
                if (Appointments.SelectedCount == 0)
                {
                    appts[0].Selected = true;
                }
                else
                {
                    for (int i = 0; i < appts.Length; i++)
                    {
                        if (appts[i] == Appointments.FirstSelected)
                        {
                            Appointments.FirstSelected.Selected = false;
                            int newIndex = (e.KeyCode == Keys.Right) ? i + 1 : i - 1;
                            if (newIndex > (appts.Length - 1) || newIndex < 0)
                            {
                                appts[(e.KeyCode == Keys.Right) ? 0 : appts.Length - 1].Selected = true;
                            }
                            else
                            {
                                appts[newIndex].Selected = true;
                            }
                            break;
                        }
                    }
                }

            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Timesheets without a case are skipped. The result is always true.
        /// </summary>
        public bool AddTimesheets(ArrayList timesheets)
        {
            foreach (ITimesheetInfo item in timesheets)
            {
                if (item.Case != null)
                {
                    TimesheetResource resource = AddResource(item.Case);
                    resource.AddEntry(item);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the existing resource whose case ID matches. Otherwise it constructs a new one
        /// bound to this scheduler and relinks all entries so their ResourceIndex values match the
        /// current resources.
        /// </summary>
        public TimesheetResource AddResource(ICaseInfoDescriptor caseInfoDes)
        {
            foreach (TimesheetResource item in Resources)
            {
                if (item.Case.ID == caseInfoDes.ID)
                {
                    return item;
                }
            }

            TimesheetResource resource = new TimesheetResource(caseInfoDes, this);
            RelinkAppointmentsToResources();
            return resource;
        }

        /// <summary>
        /// Returns null when the entry's timesheet has no case or when no resource has that case
        /// ID.
        /// </summary>
        public TimesheetResource GetResource(TimesheetEntry entry)
        {
            if (entry.Timesheet.Case == null)
            {
                return null;
            }

            foreach (TimesheetResource item in Resources)
            {
                if (item.Case.ID == entry.Timesheet.Case.ID)
                {
                    return item;
                }
            }

            return null;
        }

        public void RemoveResource(TimesheetResource resource)
        {
            Resources.Remove(resource);
            // Relinking after removal points the remaining entries at the Index values of the
            // remaining resources.
            RelinkAppointmentsToResources();
        }

        /// <summary>
        /// Each entry with a case gets the Index of the first resource that has the same case ID.
        /// Entries without a case, or whose case has no resource, keep their old ResourceIndex.
        /// </summary>
        private void RelinkAppointmentsToResources()
        {
            foreach (TimesheetEntry appt in Appointments)
            {
                if (appt.Timesheet.Case == null)
                {
                    continue;
                }
                foreach (TimesheetResource resource in Resources)
                {
                    if (appt.Timesheet.Case.ID == resource.Case.ID)
                    {
                        appt.ResourceIndex = resource.Index;
                        break;
                    }
                }
            }
        }

        public void ConfirmAllEntrys()
        {
            Cursor.Current = Cursors.WaitCursor;
            ConfirmEntrys(Entries);
            Cursor.Current = Cursors.Default;
        }

        public void ConfirmSelectedEntrys()
        {
            Cursor.Current = Cursors.WaitCursor;
            ConfirmEntrys(SelectedEntries);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Entries already coloured CONFIRMED_COLOR are skipped, as are entries with no resource.
        /// Confirmed is set before Update is called. If Update returns false, a message is shown
        /// and the method returns, leaving the remaining entries untouched. An exception for one
        /// entry is logged and the loop moves on to the next.
        /// </summary>
        public void ConfirmEntrys(ArrayList entries)
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (TimesheetEntry entry in entries)
            {
                if (entry.ColorCode == TimesheetEntry.CONFIRMED_COLOR)
                {
                    continue;
                }

                try
                {
                    TimesheetResource resource = GetResource(entry);
                    if (resource == null)
                    {
                        continue;
                    }

                    ITimesheetInfo timesheetInfo = entry.Timesheet;

                    timesheetInfo.Confirmed = true;

                    if (!BusinessAdapter.Instance.Timesheet.Update(timesheetInfo, Authentication.Instance.LoggedOnUser))
                    {
                        MessageBox.Show("It was not possible to create the Timesheet " + timesheetInfo.Subject + "' at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // After a successful save, an UPDATE notification carries the timesheet and
                    // the same object is reassigned to the entry.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, timesheetInfo));

                    entry.Timesheet = timesheetInfo;
                }
                catch (Exception e)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(e);
                    continue;
                }
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Groups timesheets by their Case object used as a Hashtable key, keeping input order
        /// within each group. Grouping relies on Case's Equals and GetHashCode. A null Case throws,
        /// because Hashtable rejects null keys.
        /// </summary>
        private Hashtable ParseTimeTracks(ArrayList timetracks)
        {
            Hashtable result = new Hashtable();
            foreach (ITimesheetInfo info in timetracks)
            {
                ArrayList caseEntries;
                // check if the case exists
                if (result[info.Case] == null)
                {
                    caseEntries = new ArrayList();
                    result[info.Case] = caseEntries;
                }
                else
                {
                    caseEntries = result[info.Case] as ArrayList;
                }

                caseEntries.Add(info);
            }

            return result;
        }
    }
}
