/*
 * Builds the timesheet scheduler's context-menu commands: each command's OnClick reads the current
 * selection from the shared TimesheetScheduler, shows a dialog or confirmation where needed, and
 * then asks the scheduler or a TimesheetResource to change the display and the stored timesheets.
 * The add, modify and merge commands run the same edit loop: a DataDrivenForm for the "Timesheets"
 * feature is shown until it is cancelled or returns a timesheet whose start lies strictly before
 * its end. The zoom commands form a submenu that steps or jumps through the resolutions listed by
 * TimesheetResolutionUtil. Each zoom change is written both to the scheduler and to the utility's
 * CurrentHoursResolution.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Timesheet.Forms;
using CMS.Ui.Timesheet.Scheduler;
using CMS.Ui.Images;
using CMS.Ui.Util;
using ComponentGo.Calendars;

namespace CMS.Ui.Timesheet.MenuCommands
{
    /// <summary>
    /// Summary description for Timesheet menu commands.
    /// </summary>
    public class TimesheetMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Scheduler given at construction and shared by every derived command; each OnClick reads
        /// its selection and resources from here.
        /// </summary>
        protected TimesheetScheduler scheduler = null;

        public TimesheetMenuCommand(TimesheetScheduler scheduler) : base()
        {
            this.scheduler = scheduler;
        }
    }

    /// <summary>
    /// Summary description for AddCaseResourceMenuCommand.
    /// </summary>
    public class AddCaseResourceMenuCommand : TimesheetMenuCommand
    {
        public AddCaseResourceMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            // The caption uses the domain's singular case term, so it follows whatever
            // DomainManager reports at construction time.
            this.Text = @"Add " + DomainManager.Instance.CaseSingular + @"...";
            this.ImageIndex = CMSImageList.Instance.CreateCaseTrack;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            TimesheetResourceSelectionForm form = new TimesheetResourceSelectionForm();
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // A cancelled selection dialog leaves the scheduler untouched; any other result adds a
            // row for the chosen case descriptor.
            if(form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            scheduler.AddResource(form.CaseDescriptor);
        }
    }

    /// <summary>
    /// Summary description for RemoveCaseResourceMenuCommand.
    /// </summary>
    public class RemoveCaseResourceMenuCommand : TimesheetMenuCommand
    {
        public RemoveCaseResourceMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            this.Text = @"Remove " + DomainManager.Instance.CaseSingular;
            this.ImageIndex = CMSImageList.Instance.DeleteCaseTrack;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Works on the resource row selected in the scheduler; with no row selected the click
            // does nothing.
            TimesheetResource resource = scheduler.SelectedResource;
            if(resource == null) return;

            // A row that still holds entries is never removed; the user is told to delete its
            // entries first, so no timesheet is left without a visible row.
            if(resource.Entries.Count > 0)
            {
                System.Windows.Forms.MessageBox.Show("Please remove all entries for '" + resource.Text + "' before attempting to remove", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to remove '" + resource.Text + "'?", DomainManager.Instance.Domain,
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                return;

            // Only the scheduler's resource list changes here; as the row has no entries, no
            // stored timesheet is affected.
            scheduler.Resources.Remove(resource);
        }
    }

    /// <summary>
    /// Add Case Entry MenuCommand
    /// </summary>
    public class AddCaseEntryMenuCommand : TimesheetMenuCommand
    {
        public AddCaseEntryMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            this.Text = @"New Entry...";
            this.ImageIndex = CMSImageList.Instance.CreateTimesheet;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A new entry always belongs to the selected case row; without one there is nothing to
            // attach it to.
            TimesheetResource resource = scheduler.SelectedResource;
            if(resource == null) return;

            // The business layer supplies the empty timesheet; if it cannot, the command quietly
            // stops.
            ITimesheetInfo ttInfo = BusinessAdapter.Instance.Timesheet.MakeTimesheetInstance();
            if(ttInfo == null) return;

            ttInfo.Case = resource.Case;
            ttInfo.User = scheduler.User;
            // With no selected time range, the draft covers the hour ending now, e.g. now 14:00
            // gives 13:00 to 14:00; otherwise the selected range is converted with AsLocalDt.
            if (scheduler.SelectedDateBegin == DateTime.MinValue || scheduler.SelectedDateEnd == DateTime.MinValue)
            {
                ttInfo.EndDate = DateTimeUtil.CurrentUtcTime;
                ttInfo.StartDate = ttInfo.EndDate.AddHours(-1);
            }
            else
            {
                ttInfo.StartDate = DateTimeUtil.AsLocalDt(scheduler.SelectedDateBegin);
                ttInfo.EndDate = DateTimeUtil.AsLocalDt(scheduler.SelectedDateEnd);                    
            }            

            DataDrivenForm form = new DataDrivenForm();
            form.FeatureName = "Timesheets";
            form.Text = DomainManager.Instance.Domain + " - Add";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // Edit loop: repeat the dialog until it is cancelled or returns a timesheet that
            // starts strictly before it ends.
            bool shouldContinue = true;
            while (shouldContinue)
            {
                // The form is handed ttInfo again on every pass before it is shown.
                form.DataDrivenInfo = ttInfo;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ITimesheetInfo timesheet = form.DataDrivenInfo as ITimesheetInfo;

                // Equal times are rejected as well: start 10:00 and end 10:00 have equal ticks, so
                // the loop repeats with the warning.
                shouldContinue = timesheet.StartDate.Ticks >= timesheet.EndDate.Ticks;
                
                if (shouldContinue)
                {
                    System.Windows.Forms.MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }

            // AddEntry creates the timesheet in the business layer, because its ID is still
            // invalid, and may merge overlapping entries when that setting is on.
            resource.AddEntry(form.DataDrivenInfo as ITimesheetInfo);
        }
    }

    public class ModifyCaseEntryMenuCommand : TimesheetMenuCommand
    {
        public ModifyCaseEntryMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            this.Text = @"Modify Entry...";
            this.ImageIndex = CMSImageList.Instance.ModifyTimesheet;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Modify needs exactly one selected entry; with none or several the click is ignored.
            if (scheduler.SelectedEntries.Count != 1) return;

            TimesheetEntry entry = scheduler.SelectedEntries[0] as TimesheetEntry;
            if(entry == null) return;

            // The owning row is needed because UpdateEntry on it persists the change and handles
            // merging.
            TimesheetResource resource = scheduler.GetResource(entry);
            if(resource == null) return;

            DataDrivenForm form = new DataDrivenForm();
            form.FeatureName = "Timesheets";
            form.Text = DomainManager.Instance.Domain + " - Update";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            bool shouldContinue = true;
            while (shouldContinue)
            {
                // The form edits the entry's current timesheet; it is handed the same object again
                // after each rejected pass.
                form.DataDrivenInfo = entry.Timesheet;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ITimesheetInfo timesheet = form.DataDrivenInfo as ITimesheetInfo;

                shouldContinue = timesheet.StartDate.Ticks >= timesheet.EndDate.Ticks;
                
                if (shouldContinue)
                {
                    System.Windows.Forms.MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }

            // Reassigning Timesheet refreshes the appointment's Start, End and BackColor before
            // the update is persisted.
            entry.Timesheet = form.DataDrivenInfo as ITimesheetInfo;
            resource.UpdateEntry(ref entry);
        }
    }

    /// <summary>
    /// Open Case Entry MenuCommand
    /// </summary>
    public class OpenCaseEntryMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Works through the calendar interface rather than a TimesheetScheduler, so this read-only
        /// view command can sit on any control that exposes selected timesheets.
        /// </summary>
        ITimesheetFeatureCalender timesheetControl = null;

        public OpenCaseEntryMenuCommand(ITimesheetFeatureCalender timesheetControl)
            : base()
        {
            this.Text = @"Open Entry...";
            this.timesheetControl = timesheetControl;
            this.ImageIndex = CMSImageList.Instance.ModifyTimesheet;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Opens one read-only dialog per selected timesheet, one after another; each must be
            // closed before the next appears.
            foreach (ITimesheetInfo ttInfo in timesheetControl.SelectedTimesheets)
            {
                DataDrivenForm form = new DataDrivenForm();
                form.FeatureName = "Timesheets";
                form.Text = DomainManager.Instance.Domain + " - View";
                form.DisplayOnly = true;
                form.DataDrivenInfo = ttInfo;
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                form.ShowDialog();
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Merge Case Entry MenuCommand
    /// </summary>
    public class MergeCaseEntryMenuCommand : TimesheetMenuCommand
    {
        public MergeCaseEntryMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            this.Text = @"Merge Selected Entries...";
            this.ImageIndex = CMSImageList.Instance.ModifyTimesheet;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Collections.ArrayList entries = scheduler.SelectedEntries;
                if (entries.Count == 0) return;

                // The first selected entry survives the merge; the others only widen its time
                // range.
                TimesheetResource resource = scheduler.GetResource(entries[0] as TimesheetEntry);
                TimesheetEntry entry = entries[0] as TimesheetEntry;

                // The survivor's original times are saved before Consume changes the timesheet in
                // place, so a cancelled dialog can restore them.
                System.DateTime start = DateTimeUtil.ToLocalDt(entry.Timesheet.StartDate);
                System.DateTime end = DateTimeUtil.ToLocalDt(entry.Timesheet.EndDate);

                // Each further entry pulls the range out to the earliest start and latest end,
                // e.g. 09:00–10:00 merged with 11:00–12:00 becomes 09:00–12:00.
                for (int i = 1; i < entries.Count; i++)
                {
                    TimesheetEntry te = entries[i] as TimesheetEntry;
                    entry.Consume(te.Timesheet);
                }

                DataDrivenForm form = new DataDrivenForm();
                form.FeatureName = "Timesheets";
                form.DataDrivenInfo = entry.Timesheet;
                form.Text = DomainManager.Instance.Domain + " - Merge";
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                bool shouldContinue = true;
                while (shouldContinue)
                {
                    // On cancel, the saved times are written back and the timesheet is reassigned
                    // so the appointment shows its original span again.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        ITimesheetInfo timesheet = entry.Timesheet;
                        timesheet.StartDate = start;
                        timesheet.EndDate = end;
                        entry.Timesheet = timesheet;

                        return;
                    }

                    ITimesheetInfo info = form.DataDrivenInfo as ITimesheetInfo;

                    shouldContinue = info.StartDate.Ticks >= info.EndDate.Ticks;

                    if (shouldContinue)
                    {
                        System.Windows.Forms.MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }

                entry.Timesheet = form.DataDrivenInfo as ITimesheetInfo;
                // UpdateEntry saves the widened timesheet and, when overlap merging is configured,
                // folds in the entries the new range now overlaps.
                resource.UpdateEntry(ref entry);
            }
            catch (Exception ex)
            {
                // Failures are logged only; no message is shown to the user.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Delete Case Entry MenuCommand
    /// </summary>
    public class DeleteCaseEntryMenuCommand : TimesheetMenuCommand
    {
        public DeleteCaseEntryMenuCommand(TimesheetScheduler scheduler)
            : base(scheduler)
        {
            this.Text = @"Delete Selected Entries";
            this.ImageIndex = CMSImageList.Instance.DeleteTimesheet;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Only a single selected entry is handled; with zero or several selected nothing
            // happens.
            if (scheduler.SelectedEntries.Count != 1) return;
            System.Collections.ArrayList entries = scheduler.SelectedEntries;
            if(entries == null || entries.Count == 0) return;

            // After confirmation, each entry is deleted through its row, which deletes the stored
            // timesheet and raises a delete notification.
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete all the associated time sheets for the currently selected entries?",
                DomainManager.Instance.Domain,System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                
                foreach (TimesheetEntry entry in entries)
                {
                    TimesheetResource resource = scheduler.GetResource(entry);
                    if (resource == null) continue;

                    resource.RemoveEntry(entry);

                    // A row left with no entries is dropped from the scheduler as well.
                    if (resource.Entries.Count == 0)
                    {
                        scheduler.RemoveResource(resource);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("A problem occurred while attempting to Delete the selected entry's.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    public class ConfirmSelectedCaseEntryMenuCommands : TimesheetMenuCommand
    {
        public ConfirmSelectedCaseEntryMenuCommands(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Confirm Selected Entries";
            this.ImageIndex = CMSImageList.Instance.CreateCaseTrack;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Confirmation is done entirely by the scheduler for the selected entries.
            scheduler.ConfirmSelectedEntrys();
        }
    }

    public class ConfimCaseEntryMenuCommand : TimesheetMenuCommand
    {
        public ConfimCaseEntryMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Confirm All Entries";
            this.ImageIndex = CMSImageList.Instance.CreateCaseTrack;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Confirms every entry the scheduler holds, not only the selected ones.
            scheduler.ConfirmAllEntrys();
        }
    }

    /// <summary>
    /// Parent item with no click action of its own; it only groups the four zoom choices as a
    /// submenu.
    /// </summary>
    public class ZoomMenuCommand : TimesheetMenuCommand
    {
        public ZoomMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Zoom";

            // Every child shares this command's scheduler, so all of them change the same view.
            this.MenuCommands.Add(new ZoomNormalMenuCommand(this.scheduler));
            this.MenuCommands.Add(new ZoomInMenuCommand(this.scheduler));
            this.MenuCommands.Add(new ZoomOutMenuCommand(this.scheduler));
            this.MenuCommands.Add(new ZoomCustomMenuCommand(this.scheduler));
        }
    }

    /// <summary>
    /// Normal zoom menu command
    /// </summary>
    public class ZoomNormalMenuCommand : TimesheetMenuCommand
    {
        public ZoomNormalMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Normal Size";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Normal size is the fifteen-minute resolution; saving it as CurrentHoursResolution
            // keeps the shared utility in step with the view.
            scheduler.HoursResolution = TimesheetResolutionUtil.Instance.ToHoursResolution(TimesheetResolution.FifteenMinutes);
            TimesheetResolutionUtil.Instance.CurrentHoursResolution = scheduler.HoursResolution;                        
        }
    }

    /// <summary>
    /// Zoom in menu command
    /// </summary>
    public class ZoomInMenuCommand : TimesheetMenuCommand
    {
        /// <summary>
        /// Ordered resolutions from TimesheetResolutionUtil, read once at construction; zooming in
        /// moves one step toward the start of this list.
        /// </summary>
        private HoursResolutions[] zoomInResolutions = null;

        public ZoomInMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Zoom In";
            this.zoomInResolutions = TimesheetResolutionUtil.Instance.ToHoursResolutions;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            HoursResolutions currentResolution = scheduler.HoursResolution;

            // Finds the current resolution's position. If it is not in the list, nothing changes;
            // at index 0 it is already fully zoomed in.
            for (int i = 0; i < this.zoomInResolutions.Length; i++)
            {
                if(currentResolution == this.zoomInResolutions[i])
                {
                    if (i == 0) return;
                    // One step in, e.g. current at index 2 becomes the resolution at index 1.
                    scheduler.HoursResolution = this.zoomInResolutions[i-1];
                    TimesheetResolutionUtil.Instance.CurrentHoursResolution = scheduler.HoursResolution;                                                
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Zoom out menu command
    /// </summary>
    public class ZoomOutMenuCommand : TimesheetMenuCommand
    {
        /// <summary>
        /// Same ordered list as zoom in; zooming out moves one step toward its end.
        /// </summary>
        private HoursResolutions[] zoomOutResolutions = null;

        public ZoomOutMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Zoom Out";
            this.zoomOutResolutions = TimesheetResolutionUtil.Instance.ToHoursResolutions;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            HoursResolutions currentResolution = scheduler.HoursResolution;

            for (int i = 0; i < this.zoomOutResolutions.Length; i++)
            {
                if(currentResolution == this.zoomOutResolutions[i])
                {
                    // At the last index there is nothing coarser to move to, so the click is
                    // ignored.
                    if (i == this.zoomOutResolutions.Length - 1) return;
                    scheduler.HoursResolution = this.zoomOutResolutions[i+1];
                    TimesheetResolutionUtil.Instance.CurrentHoursResolution = scheduler.HoursResolution;                            
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Custom zoom menu command: one entry for each resolution the timesheets offer.
    /// </summary>
    public class ZoomCustomMenuCommand : TimesheetMenuCommand
    {
        public ZoomCustomMenuCommand(TimesheetScheduler scheduler) : base(scheduler)
        {
            this.Text = @"Custom";

            // One child item per available resolution, each with the caption produced by
            // TimesheetResolutionUtil.ToString.
            foreach (TimesheetResolution resolution in TimesheetResolutionUtil.Instance.Resolutions)
            {
                this.MenuCommands.Add(new ZoomToMenuCommand(scheduler, resolution));
            }
        }

        private class ZoomToMenuCommand : TimesheetMenuCommand
        {
            /// <summary>
            /// Fixed target resolution that this item jumps to directly, with no stepping.
            /// </summary>
            private TimesheetResolution resolution;

            public ZoomToMenuCommand(TimesheetScheduler scheduler, TimesheetResolution resolution) : base(scheduler)
            {
                this.resolution = resolution;
                this.Text = TimesheetResolutionUtil.Instance.ToString(resolution);
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                // Like the other zoom commands, it changes both the view and the shared current
                // resolution.
                scheduler.HoursResolution = TimesheetResolutionUtil.Instance.ToHoursResolution(resolution);
                TimesheetResolutionUtil.Instance.CurrentHoursResolution = scheduler.HoursResolution;
            }
        }
    }
}
