using System;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CAB = Microsoft.Practices.CompositeUI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.ExtensionMethods;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterFileNotesViewPresenter : BaseAccountingPresenter<IMatterFileNotesView>
    {
        private FormattedMatter matter;
        private IList<TaskType> taskTypes;

        #region Views Event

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
            // The results are wrapped in a BindingList so the lookup control can bind to them
            // directly.
            taskTypes = new System.ComponentModel.BindingList<TaskType>(AccountingService.FindWorkItemTaskTypes(new WorkItemTaskTypeCriteria()));
            View.UpdateLookUps(taskTypes);
        }
        #endregion

        /// <summary>
        /// Runs whenever another view raises the matter-changed topic, replacing the selected
        /// matter before the view is refreshed.
        /// </summary>
        [CAB.EventBroker.EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender,
            EventArgs<FormattedMatter> e)
        {
            matter = e.Data;
            View.UpdateView(matter);
        }

        public void LoadFileNotes(DateTime? entryDateBound1, DateTime? entryDateBound2)
        {
            // Returns without touching the view when the matter has no ID, so the file notes list
            // keeps what it showed before. This dereferences matter, which is only set once the
            // matter-changed event has arrived.
            if (matter.MatterID == 0) return;
            var workItemCriteria = new WorkItemEntrySearchCriteria
            {
                MatterID = matter.MatterID,
                FileNotesOnly=true,
                EntryDateBound1=entryDateBound1,
                EntryDateBound2=entryDateBound2,
            };
            IList<FormattedWorkItemEntry> allwa = EntityTranslatorService
                .Translate<IList<WorkItemEntry>>(AccountingService.FindWorkItemEntries(workItemCriteria))
                .Select(wa => new FormattedWorkItemEntry(wa, WorkItem)).ToList();
            View.UpdateView(allwa);
        }
    }

    public class AmountSummaryItem
    {
        const string defaultFormat = "{0:c2}";
        /// <summary>
        /// Passing null tax forwards to the full constructor, so the tax column stays blank.
        /// </summary>
        public AmountSummaryItem(string name, decimal? value, string format = null)
            : this(name, value, null, format)
        {}
        public AmountSummaryItem(string name, decimal? value, decimal? tax, string format = null)
        {
            Name = name;
            ValueAmount = value;
            TaxAmount = tax;
            // A null format falls back to currency with two decimals, so callers can leave it out.
            Format = format ?? defaultFormat;
        }
        public string Name { get; set; }
        public decimal? ValueAmount { get; set; }
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// Nulls count as zero here, so TotalAmount is never null: value 100 with no tax gives 100,
        /// and value 100 with tax 20 gives 120.
        /// </summary>
        public decimal? TotalAmount => ValueAmount.GetValueOrDefault() + TaxAmount.GetValueOrDefault(); 
        public string Value => string.Format(Format, ValueAmount);
        /// <summary>
        /// A null TaxAmount formats as an empty string, while Total still shows the value alone.
        /// </summary>
        public string Tax => string.Format(Format, TaxAmount);
        public string Format { get; private set; }
        public string Total => string.Format(Format, TotalAmount);
    }

}
