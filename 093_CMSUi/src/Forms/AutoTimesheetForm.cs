using System;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Preference;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
    /// <summary>
    ///    A preference form that records time against its case while it is active.
    /// </summary>
    public class AutoTimesheetForm : CMSPreferenceForm, ITimeTrackSource
    {
        /// <summary>
        /// Gets or sets the name of the TimesheetCase.
        /// </summary>
        /// <value>The name of the TimesheetCase.</value>
        public ICaseInfoDescriptor TimesheetCase
        {
            get => caseDes;
            set => caseDes = value;
        }

        /// <summary>
        /// Gets or sets the Timesheet text.
        /// </summary>
        /// <value>The Timesheet text.</value>
        public string TimesheetText
        {
            get => text;
            set => text = value;
        }

        private ITimesheetInfo timesheetInfo = null;
        private ICaseInfoDescriptor caseDes = null;
        private string text = string.Empty;

        /// <summary>
        /// Initializes a new instance of the AutoTimesheetForm class.
        /// </summary>
        public AutoTimesheetForm()
        {
        }

        #region OVERRIDE

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Activated"/> event.
        /// </summary>
        /// <param name="e">An  <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Tracking starts only for a real case, and never for forms that also implement
            // ITimeTrackOrphan.
            if (caseDes != null &&
                caseDes.ID != CaseInfo.INVALID_CASE_ID &&
                !(this is ITimeTrackOrphan))
            {
                // Reactivating while an entry is still open reuses it, so switching focus back and
                // forth does not create duplicate entries.
                if (timesheetInfo == null)
                {
                    // The entry's description is the domain's singular case word followed directly
                    // by TimesheetText, with no separator added.
                    timesheetInfo = TimeTrackManager.Instance.AddNew(caseDes, Authentication.Instance.LoggedOnUser, DomainManager.Instance.CaseSingular + text);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Deactivate"/> event.
        /// </summary>
        /// <param name="e">An  <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            // Without a case there is nothing to save, and orphan forms never start an entry in
            // OnActivated.
            if (caseDes == null || this is ITimeTrackOrphan)
                return;

            if (timesheetInfo != null)
            {
                TimeTrackManager.Instance.Save(timesheetInfo);
                // Clearing the entry makes the next activation start a new one, so each active
                // period is saved separately.
                timesheetInfo = null;
            }
        }
        #endregion

    }
}
