/*
 * Hosts a list of interest targets inside a view where the user picks a division, then either
 * applies interest to the matters that match the list's criteria at once or saves those criteria
 * as a scheduled job. OnLoad must run first: it creates the list view, fills the division lookup,
 * selects the first division and adds the ribbon page to the "ContextualMainMenu" site. The click
 * handlers read the list view's Criteria, convert it with GetCriteria, and pass it to the
 * presenter. The presenter is injected through the Presenter setter, and it reports the result of
 * ApplyAll back through OnApplyComplete.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class ApplyInterestView : BaseView
    {
        /// <summary>
        /// Created in OnLoad; every handler below assumes OnLoad has already run.
        /// </summary>
        private ApplyInterestListView _applyInterestListView;
        private ApplyInterestViewPresenter _presenter;
        /// <summary>
        /// Set by LoadEvent when a scheduled job is opened, or created on the first Schedule click;
        /// the same instance is passed to the recurrence editor.
        /// </summary>
        private UIScheduledJob _scheduledJob;

        public ApplyInterestView()
        {
            InitializeComponent();
        }

        [CreateNew]
        public ApplyInterestViewPresenter Presenter
        {
            // The back-reference lets the presenter call into this view; [CreateNew] has the
            // builder supply a fresh presenter instance.
            set { _presenter = value; _presenter.View = this; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Keeps the work item and service calls below out of the designer.
            if (!DesignMode)
            {
                _applyInterestListView = WorkItem.SmartParts.AddNew<ApplyInterestListView>();
                _applyInterestListView.Dock = DockStyle.Fill;
                targetListGroupControl.Controls.Add(_applyInterestListView);

                Division[] divisions = BusinessCoreService.FindDivisions(null);
                divisionBindingSource.DataSource = divisions;
                // The first division returned becomes the default context for both the lookup and
                // the list view.
                Division division = divisions.FirstOrDefault();
                divisionLookUpEdit.EditValue = division;
                _applyInterestListView.SetContextDivision(division.DivisionID);

                UIExtensionSite mainMenuExtensionSite = WorkItem.UIExtensionSites["ContextualMainMenu"];
                // The site belongs to the work item, so the check stops this page from being added
                // to it twice.
                if (!mainMenuExtensionSite.Contains(ribbonPage1))
                {
                    mainMenuExtensionSite.Add(ribbonPage1);
                }
            }
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        public void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId)
        {
            var jobEvent = new ApplyInterestEvent(eventInfo);
            _presenter.LoadEventData(jobEvent);

            //If this is the job event, load the job
            if (scheduledJobId != null)
            {
                // Storing the job makes a later Schedule click edit this job instead of building a
                // new one, and Apply stays disabled for a loaded job.
                _scheduledJob = _presenter.GetScheduledJob(scheduledJobId.Value);
                applyBarButtonItem.Enabled = false;
            }
        }

        public void OnUpdateView(ApplyInterestTargetCriteria criteria)
        {
            var searchCriteria = new UIApplyInterestSearchCriteria(criteria);
            _applyInterestListView.Criteria = searchCriteria;
        }

        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            _applyInterestListView.SetContextDivision(((Division)divisionLookUpEdit.EditValue).DivisionID);
        }

        private void applyBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Re-sends the selected division to the list view before its Criteria is read below.
            if (_applyInterestListView.Criteria == null)
            {
                _applyInterestListView.SetContextDivision(
                    ((Division)divisionLookUpEdit.EditValue).DivisionID);
            }
            // Button2 (No) is the default, so pressing Enter cancels; only an explicit Yes goes
            // on.
            if (DialogResult.Yes !=
                _presenter.MessageBoxService.Show(
                                                  "Are you sure you want to apply interest to all the matters?  Note this operation cannot be undone.",
                                                  "Apply Interest", MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
            {
                return;
            }

            ApplyInterestTargetCriteria criteria = _applyInterestListView.Criteria.GetCriteria();
            // Disabled until OnApplyComplete re-enables it, so a second run cannot start while one
            // is outstanding.
            applyBarButtonItem.Enabled = false;
            _presenter.ApplyAll(criteria, OnApplyComplete);
        }

        /// <summary>
        /// The button is re-enabled on both success and failure. On success the summary counts the
        /// entries and sums their Interest as currency, e.g. three entries of 10, 20.5 and 4 give
        /// "3 matters, totalling" 34.50 in the current culture's format.
        /// </summary>
        private void OnApplyComplete(ApplyInterestResult result, Exception ex)
        {
            applyBarButtonItem.Enabled = true;
            if (ex == null)
            {
                _presenter.MessageBoxService.Show(
                                                  string.Format("Applied interest to {0} matters, totalling {1:c2}.",
                                                                result.Entries.Count,
                                                                result.Entries.Sum(en => en.Interest)),
                                                  "Apply Interest", MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
            }
            else
            {
                _presenter.MessageBoxService.Show(ex.Message, "Apply Interest",
                                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void automateBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Stops before any dialog opens if the list view's criteria do not validate.
            if (!_applyInterestListView.Validate(false))
            {
                return;
            }

            // Centres the dialog over the parent form: with the form at (100,50) and sized
            // 1200x800, this 872x635 view gives an offset of (164,82) (integer division), so the
            // result is (264,132); with no parent form it stays at Point.Empty.
            var point = Point.Empty;
            if (ParentForm != null)
            {
                point = ParentForm.Location;
                point.Offset((ParentForm.Size.Width - Size.Width) / 2, (ParentForm.Size.Height - Size.Height) / 2);
            }

            // A new job gets its title and description from the ApplyInterest event type.
            if (_scheduledJob == null)
            {
                _scheduledJob = new UIScheduledJob()
                {
                    JobName = "OfficePayment",
                    Title = EnumUtils.GetDisplayName(AccountingEventType.ApplyInterest),
                    Description = EnumUtils.GetDescription(AccountingEventType.ApplyInterest)
                };
            }

            // The editor is added to the work item's smart parts and shown modally in the
            // "ModalWindows" workspace.
            var recurrenceEditView = new RecurrenceEditView(_scheduledJob);
            WorkItem.SmartParts.Add(recurrenceEditView);
            WorkItem.Workspaces["ModalWindows"].Show(recurrenceEditView,
                                                     new WindowSmartPartInfo
                                                     {
                                                         Title = "Scheduled Apply Interest",
                                                         Modal = true,
                                                         Location = point
                                                     });

            // DialogResult is read after Show returns; only OK schedules the job with the list's
            // current criteria and then closes this view.
            if (recurrenceEditView.DialogResult == DialogResult.OK)
            {
                _presenter.ScheduleJob(_scheduledJob, _applyInterestListView.Criteria.GetCriteria());
                _presenter.OnCloseView();
            }
        }

        private void closeBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }
    }
}
