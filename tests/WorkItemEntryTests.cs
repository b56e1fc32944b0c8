using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's time entry list: the rules its presenter applies to an entry.
    public class WorkItemEntryTests
    {
        class Answering<T> : RealProxy
        {
            readonly Func<string, object[], object> answer;

            public Answering(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void RateLookup_TheEntrysMostSpecificApplicableRateIsOffered()
        {
            var rates = new[]
            {
                new RateDefinition { RateTypeID = 1, Amount = 200m, IsDefault = true },
                new RateDefinition { RateTypeID = 2, Amount = 250m, EmployeeID = 5 },
                new RateDefinition { RateTypeID = 3, Amount = 400m, MatterID = 8 },
                new RateDefinition { RateTypeID = 4, Amount = 350m, MatterID = 7, EmployeeID = 5 },
                new RateDefinition { RateTypeID = 5, Amount = 500m, MatterID = 7, EffectiveTo = new DateTime(2020, 1, 1) },
            };
            var presenter = new WorkItemEntryListViewPresenter { WorkItem = new WorkItem() };
            presenter.AccountingService = (IAccountingService)new Answering<IAccountingService>((name, args) =>
                name == "FindRateSetAggregate" ? new RateSetSimpleAggregate { DefaultRateSetID = 1 }
                : name == "FindRateDefinitions" ? (object)rates
                : throw new InvalidOperationException(name)).GetTransparentProxy();

            // Matter 7's rate for employee 5 outranks the employee's and the default rate; matter 8's does not
            // apply, nor does matter 7's rate that ended before the entry.
            var offered = presenter.FindRateDefinitions(new BillingRateExpressionCriteria
            {
                MatterID = 7, ClientID = 3, EmployeeID = 5, Time = new DateTime(2026, 3, 2)
            });
            Assert.Equal(new[] { 350m }, offered.Select(r => r.Amount));

            // Employee 6 on matter 9, for which no rate is set, is offered the default rate.
            offered = presenter.FindRateDefinitions(new BillingRateExpressionCriteria
            {
                MatterID = 9, ClientID = 3, EmployeeID = 6, Time = new DateTime(2026, 3, 2)
            });
            Assert.Equal(new[] { 200m }, offered.Select(r => r.Amount));
        }

        [Fact]
        public void Timer_OneUnfinalisedEntryIsTimedAtATimeAndGainsItsElapsedTime()
        {
            var workItem = new WorkItem();
            workItem.Items.Add(new AccountingConfig(), "WorkItemItemNames.AccountingConfig");
            workItem.Services.Add<IAccountingClientService>((IAccountingClientService)new Answering<IAccountingClientService>((name, args) =>
                new TaxCodeDefinition[0]).GetTransparentProxy());
            var presenter = new WorkItemEntryListViewPresenter { WorkItem = workItem };
            FormattedWorkItemEntry Entry(WorkItemStatusType status) => new FormattedWorkItemEntry(workItem)
            {
                WorkItemStatus = (short)status, WorkItemTypeID = (short)WorkItemType.ItemisedFee
            };

            // Timing an itemised entry makes it a timed fee; each tick adds the time since the last.
            var first = Entry(WorkItemStatusType.Pending);
            presenter.StartTimer(first);
            Assert.Equal((short)WorkItemType.TimedFee, first.WorkItemTypeID);
            presenter.TimedEntries[first] = DateTime.Now.AddMinutes(-30);
            WorkItemEntryListViewPresenter.OnClockTick();
            Assert.InRange(first.Duration.Value.TotalMinutes, 30, 31);

            // Timing another stops the first; a finalised entry is not timed.
            var second = Entry(WorkItemStatusType.Pending);
            presenter.StartTimer(second);
            var finalised = Entry(WorkItemStatusType.Finalized);
            presenter.StartTimer(finalised);
            Assert.Equal(new[] { second }, presenter.TimedEntries.Keys);
            Assert.Equal((short)WorkItemType.ItemisedFee, finalised.WorkItemTypeID);
            presenter.StopTimer(second);
        }

        [Fact]
        public void Duration_ADayOrMoreShownInTheListIsReadBackAsHours()
        {
            var view = new WorkItemEntryListView();
            object Field(string name) => typeof(WorkItemEntryListView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            ((Timer)Field("autoSaveTimer")).Stop();
            var binding = ((Control)Field("durationTextEdit")).DataBindings["Text"];
            void Raise(string handler, ConvertEventArgs e) => typeof(Binding).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(binding, new object[] { e });

            // 26 hours are shown as 26:05:09, and that text is stored again as 26 hours, not 26 days.
            var shown = new ConvertEventArgs(new TimeSpan(26, 5, 9), typeof(string));
            Raise("OnFormat", shown);
            var keyed = new ConvertEventArgs(shown.Value, typeof(TimeSpan));
            Raise("OnParse", keyed);
            Assert.Equal(new object[] { "26:05:09", new TimeSpan(26, 5, 9) }, new[] { shown.Value, keyed.Value });
        }

        [Fact]
        public void Pricing_ATaxInclusiveTimeEntryIsChargedForItsUnitsAtTheHourlyRate()
        {
            var workItem = new WorkItem();
            workItem.Items.Add(new AccountingConfig(), "WorkItemItemNames.AccountingConfig");
            workItem.Services.Add<IAccountingClientService>((IAccountingClientService)new Answering<IAccountingClientService>((name, args) =>
                new[] { new TaxCodeDefinition { TaxCodeDefinitionID = 2, TaxRate = 0.1m } }).GetTransparentProxy());
            var entry = new FormattedWorkItemEntry(workItem) { WorkItemTypeID = (short)WorkItemType.TimedFee, TaxCode = 2, Units = 4 };
            entry.IsTaxInclusive = true;

            // Four six-minute units at 330 an hour with tax are 132: 120 and 12 tax.
            entry.EditRate = 330m;
            Assert.Equal(new decimal?[] { 120m, 12m }, new[] { entry.Total, entry.Tax });

            // A rate of 300 without tax is keyed as 330 with it.
            entry.Rate = 300m;
            Assert.Equal(330m, entry.EditRate);
            Assert.Equal(new decimal?[] { 120m, 12m }, new[] { entry.Total, entry.Tax });
        }
    }
}
