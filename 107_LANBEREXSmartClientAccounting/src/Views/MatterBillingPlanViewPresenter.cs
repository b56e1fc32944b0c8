/*
 * Drives the matter billing plan screen. It loads lookups, including template billing plans and
 * the latest hourly cost per job title, and loads a matter's stages when the matter-changed event
 * arrives. It also appends template plans, validates, saves, prints and summarises.
 * _jobTitleCostings, filled by LoadLookUpData, is read by LoadMatterPlan, so lookups must load
 * before a matter change. _billingStages is a root stage whose ChildStages hold the matter's
 * stages; most methods work on it, and save and summary also need matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterBillingPlanViewPresenter : BaseAccountingPresenter<IMatterBillingPlanView>
    {
        private LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter;
        private UIMatterBillingStage _billingStages;
        private Dictionary<string, decimal> _jobTitleCostings;
        private DecoratedItemTrackingList<BillingPlan, UIBillingPlan> plans;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public void LoadLookUpData()
        {
            // Values of property 4000 are sorted and cast to strings for the view's price-change
            // filter user list.
            var matterPendingTaskAssignees = new UIProperty(this.EntityTranslatorService.Translate<Property>(this.BusinessCoreService.GetProperty(4000L)));
            var priceChangePendingFilterUsers = matterPendingTaskAssignees.PropertyValues.OrderBy(pv => pv.Value).Select(pv => (string)pv.Value).ToArray();

            var billingGrades = this.AccountingClientServices.FindBillingGrades(false);

            var costings = this.AccountingService.FindCostings(new CostingsCriteria { EffectiveBefore = DateTime.Now });
            this._jobTitleCostings = new Dictionary<string, decimal>();
            // Costings are walked newest EffectiveFrom first, and only the first one seen per job
            // title is kept. For example, Clerk at 50 from January and 60 from March maps Clerk to
            // 60.
            costings.OrderByDescending(ct => ct.EffectiveFrom).ForEach(ct =>
            {
                if (!_jobTitleCostings.ContainsKey(ct.JobTitle))
                {
                    _jobTitleCostings[ct.JobTitle] = ct.HourlyCost;
                }
            });

            // Each child stage of every template plan whose job title has a costing gets that
            // hourly cost. Stages with blank or unknown titles keep their own CostPerHour.
            this.plans = new DecoratedItemTrackingList<BillingPlan, UIBillingPlan>(this.AccountingService.FindBillingPlans(), dp => new UIBillingPlan(dp));

            this.plans.SelectMany(pl => pl.BillingPlanStages).SelectMany(bps => bps.ChildStages).ForEach(cs =>
            {
                if (!string.IsNullOrWhiteSpace(cs.JobTitle) && _jobTitleCostings.ContainsKey(cs.JobTitle))
                {
                    cs.CostPerHour = _jobTitleCostings[cs.JobTitle];
                }
            });

            var planActivityTypes = EnumUtils.ToBindingList<BillingPlanActivityType, BillingPlanActivityTypeInfo>();

            var disbursementCategories = this.AccountingService.FindDisbursementCategories(new DisbursementCategorySearchCriteria());

            var reports = this.ReportRegistry.FindReports("report://LANBEREX.SmartClient.Accounting/InvoiceReport");

            this.View.OnUpdateLookUp(plans, _jobTitleCostings, priceChangePendingFilterUsers, billingGrades, planActivityTypes, disbursementCategories, reports);

        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            matter = e.Data;
            // LoadMatterPlan runs on a pool thread. The continuation updates the view once that
            // task finishes, whether or not it succeeded.
            Task.Run(LoadMatterPlan).ContinueWith(_ =>
            {
                View.OnUpdateData(_billingStages);
                View.SetMatter(matter);
            });
        }

        public async Task LoadMatterPlan()
        {
            var billingStages = await Task.Run(() => AccountingClientServices.GetMatterBillingPlan(matter.MatterID).Select(bs =>
                new UIMatterBillingStage(bs)).ToList());
            // A fresh root replaces any previous one, discarding the earlier matter's stages and
            // stages added by ApplyPlan.
            _billingStages = new UIMatterBillingStage();
            billingStages.ForEach(s =>
            {
                s.ChildStages.ForEach(cs =>
                {
                    // Loaded stages get the same latest-costing rule as the template stages in
                    // LoadLookUpData.
                    if (!string.IsNullOrWhiteSpace(cs.JobTitle) && _jobTitleCostings.ContainsKey(cs.JobTitle))
                    {
                        cs.CostPerHour = _jobTitleCostings[cs.JobTitle];
                    }
                });

                _billingStages.ChildStages.Add(s);
            });
        }

        public void ApplyPlan(UIBillingPlan current)
        {
            // Each template stage is appended as a new UIMatterBillingStage wrapped around that
            // stage's Inner entity.
            foreach (var s in current.BillingPlanStages)
            {
                _billingStages.ChildStages.Add(new UIMatterBillingStage(s.Inner));
            }

            // For open billing, every stage carrying this plan's ID, including any added earlier
            // for the same plan, is stamped commenced now along with its children.
            if (current.OpenBilling)
            {
                _billingStages.ChildStages.Where(s => s.BillingPlanID == current.BillingPlanID)
                    .ForEach(s =>
                    {
                        s.CommencedOn = DateTime.Now;
                        s.ChildStages.ForEach(c =>
                        {
                            c.CommencedOn = DateTime.Now;
                        });
                    });
            }
        }

        public bool ValidateMatterBillingPlan()
        {
            var isValid = true;
            // Only child stages are checked. The inner break stops at the first failed
            // FeeValidation and the outer break then exits, so the result is false as soon as one
            // child fails.
            foreach (var s in _billingStages.ChildStages)
            {
                foreach (var c in s.ChildStages)
                {
                    if (!c.FeeValidation())
                    {
                        isValid = false;
                        break;
                    }
                }

                if (!isValid)
                {
                    break;
                }
            }

            return isValid;
        }

        public async Task SavePlan(bool mandatoryStages)
        {
            await Task.Run(() =>
            {
                // The flag is set on the in-memory matter first. The stages are then saved as
                // translated Inner entities, and finally property 2007 is written with the flag.
                // If the stage save throws, the property update does not run.
                matter.MandatoryStages = mandatoryStages;

                AccountingService.UpdateMatterBillingPlan(matter.MatterID,
                    this._billingStages.ChildStages.Select(s => EntityTranslatorService.Translate<MatterBillingStageData>(s.Inner)).ToList());
                
                BusinessCoreService.UpdateMatterPropertyValues(matter.MatterID,new[]{new PropertyValueUpdateAggregate{PropertyID  = 2007L,PropertyValue = SqlVariant.Wrap(mandatoryStages)}});
            });
        }

        internal void PrintPlan()
        {
            // Nothing is printed when no stages are loaded or applied.
            if (this._billingStages == null || this._billingStages.ChildStages == null ||
                this._billingStages.ChildStages.Count == 0)
            {
                return;
            }

            var context = new ReportContext();
           
            if (matter != null)
            {
                // DivisionID is added to the report context only when a matter is set.
                context.State["DivisionID"] = matter.DivisionID;
            }

            var report = ReportRegistryService.CreateReport<MatterBillingPlanReport>("report://Accounting/MatterBillingPlanReport", context);
            var reportData = new UIMatterBillingPlanReportData
            {
                Matter = matter,
                Client = matter.Client,
                BillingPlanStages = this._billingStages.ChildStages
            };

            report.SetData(reportData);
            this.PrintingService.ShowPrintPreview("Billing Plan Report", report);
        }

        public async Task LoadSummaryData()
        {
            var result = await Task.Run(() =>
            {
                // The summary for the current matter is requested with default report criteria and
                // translated off the UI thread. Its rows reach the view after the await resumes.
                var summary = AccountingService.GetStageBillingReport(new MatterSearchCriteria { MatterID = matter.Inner.MatterID }, new StagedBillingReportCriteria());
                return EntityTranslatorService.Translate<FormattedMatterBillingPlanSummary>(summary);
            });

            View.SetSummaryData(result.Rows);
        }

        internal bool ValidateMandatory()
        {
            // The result is false until both stages and plans are loaded. Otherwise it is true
            // when any stage's BillingPlanID matches a plan flagged MandatoryStages; for example,
            // a stage from plan 3 where plan 3 is mandatory gives true.
            if (_billingStages == null || plans == null)
            {
                return false;
            }

            var billingStages = _billingStages.ChildStages;
            if (billingStages == null)
            {
                return false;
            }

            return billingStages.Any(cs =>
                plans.Any(p => p.BillingPlanID == cs.BillingPlanID && p.MandatoryStages));
        }

     


        /// <summary>
        /// Injected by CompositeUI; LoadLookUpData uses it to find invoice reports.
        /// </summary>
        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

       
    }
}
