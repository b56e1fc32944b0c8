/*
 * Adds a "Selected" print menu item that builds the same PDF report as the "All" item, but only
 * for the appointments currently selected in the scheduler. It maps each one to its stored
 * IDiaryAppointment, expands recurring entries to their occurrence, and passes the list to
 * AppointmentPrinter. The wait cursor is reset in finally, and exceptions are not caught here.
 */
using System.Collections.Generic;
using DevExpress.XtraScheduler;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using Aspose.Pdf;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Reporting;

namespace CMS.Ui.Calendar
{
    public class PrintSelectedAppointmentsMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private SchedulerControl _schedulerControl = null;

        // Methods
        public PrintSelectedAppointmentsMenu(SchedulerControl control)
        {
            base.Caption = "Selected";
            base.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Print];
            this._schedulerControl = control;
        }

        protected override void OnClick()
        {
            try
            {
                base.OnClick();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                AppointmentUiController controller = new AppointmentUiController();
                List<IDiaryAppointment> appointments = new List<IDiaryAppointment>();
                // With nothing selected, the list is empty. A report is still produced with only
                // headings, and both summary dates are set to the current time.
                foreach (Appointment appt in this._schedulerControl.SelectedAppointments)
                {
                    IDiaryAppointment diaryAppointment = appt.CustomFields["AppointmentObject"] as IDiaryAppointment;
                    if (appt.RecurrencePattern != null)
                    {
                        // A recurring entry is replaced by the occurrence at its RecurrenceIndex,
                        // so the row shows that occurrence's own dates.
                        appointments.Add(controller.GetOccurrence(appt.RecurrencePattern, diaryAppointment, appt.RecurrenceIndex));
                    }
                    else
                    {
                        appointments.Add(diaryAppointment);
                    }
                }
                AppointmentPrinter printer = new AppointmentPrinter();
                printer.PrintAppointments(appointments);
            }
            finally
            { 
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
