/*
 * Builds and prints a list of trust transfers, either from a transfer event or from report data
 * that is already assembled. The event overload loads both accounts and checks whether any
 * transfer item carries an invoice ID. If one does, it reads the invoices and pairs each with its
 * amount to pay; if none does, it reads the matters and pairs each with its allocated amount. Both
 * paths take the division from the first record fetched, then hand a TrustTransferListReportData
 * to the second overload. That overload renders the report and either appends it to a
 * caller-supplied list or opens a print preview.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using SelbeRa.Accounting.Resources;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using System;
using LANBEREX.BusinessCore.Interface.DataTypes;
using DevExpress.XtraPrinting;
using InvoiceSearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria;
using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
	public class TrustOfficeTransferController : WorkItemController
	{

		public void PrintTransferList(TrustOfficeTransferEvent aEvent, IList<XtraReport> output = null)
		{
			// The source and target accounts are each fetched by ID and wrapped for display,
			// whichever direction the transfer takes.
			var sourceAccount = new FormattedAccount(AccountingService.GetAccount(aEvent.EventInfo.SourceAccountID).Account);
			var targetAccount = new FormattedAccount(AccountingService.GetAccount(aEvent.EventInfo.TargetAccountID).Account);
			// One item with an invoice ID is enough to choose the invoice path; items without one
			// are then dropped by the filter in the search below.
			var trustToOffice = aEvent.EventInfo.TransferItems.Any(ti => ti.InvoiceID.HasValue);
			long divisionID;
			IList<UITrustToOfficeTarget> targets = null;
			IList<UIMatterAccountSummary> matters = null;

			if (trustToOffice)
			{
				var invoices = AccountingService.FindInvoicesByCriteria(new InvoiceSearchCriteria
				{
					InvoiceIDs = aEvent.EventInfo.TransferItems.Where(ti => ti.InvoiceID.HasValue).Select(ti => ti.InvoiceID.Value).ToArray()
				}, new PageInfo());
				// First() throws when the search returns no invoices, so the event must reference
				// at least one invoice that can be found.
				divisionID = invoices.Select(iv => iv.Matter.Matter.DivisionID).First();
				targets = invoices.Select(ivs => new UITrustToOfficeTarget(Ets.Translate<FormattedInvoice>(ivs))
				{
					AmountToPay = new Decimal?(aEvent.EventInfo.TransferItems.Where(ti =>
					{
						long? invoiceId = ti.InvoiceID;
						long invoiceId1 = ivs.Invoice.InvoiceID;
						
						// The HasValue test keeps items without an invoice ID from matching: for a
						// null ID and invoice 0, GetValueOrDefault gives 0 == 0, but false for
						// HasValue makes the result false.
						return invoiceId.GetValueOrDefault() == invoiceId1 & invoiceId.HasValue;
					}).Select(ti => ti.AmountToPay).First())
				}).ToArray();
			}
			else
			{
				// Paging runs from 0 to int.MaxValue so that every listed matter is returned in
				// one page.
				var matterList = BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria()
				{
					MatterIDs = aEvent.EventInfo.TransferItems.Where(ti => ti.MatterID.HasValue).Select(ti => ti.MatterID.Value).ToArray()
				}, new PageInfo(0, int.MaxValue));
				// As on the invoice path, First() throws when no matter is returned.
				divisionID = matterList.Results.Select(mt => mt.Matter.DivisionID).First();
				matters = matterList.Results.Select(ma => new UIMatterAccountSummary(new MatterAccountSummary(), new FormattedMatter(Ets.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma)))
				{
					AmountAllocated = new Decimal?(aEvent.EventInfo.TransferItems.Where(ti =>
					{
						long? matterId = ti.MatterID;
						long matterId1 = ma.Matter.MatterID;
						return matterId.GetValueOrDefault() == matterId1 & matterId.HasValue;
					}).Select(ti => ti.AmountToPay).First())
				}).ToArray();
			}

			// Only one of Targets and Matters is filled; the other stays null, matching the path
			// chosen by TrustToOffice.
			var data = new TrustTransferListReportData()
			{
				TrustToOffice = trustToOffice,
				SourceAccount = sourceAccount,
				TargetAccount = targetAccount,
				DivisionID = divisionID,
				Targets = targets != null ? new List<UITrustToOfficeTarget>(targets) : null,
				Matters = matters != null ? new List<UIMatterAccountSummary>(matters) : null
			};

			PrintTransferList(data, output);
		}

		public void PrintTransferList(TrustTransferListReportData reportData, IList<XtraReport> output = null)
		{
			var context = new ReportContext();
			// The report is created with the division in its context state, so that
			// division-specific settings can be applied.
			context.State["DivisionID"] = reportData.DivisionID;

			var report = this.ReportRegistryService.CreateReport<TrustTransferListReport>("report://Accounting/TrustTransferListReport", context);
			report.SetData(reportData);
			report.CreateDocument();

			// With a list supplied, the rendered report is collected and no preview is shown;
			// otherwise the preview title depends on the transfer direction.
			if (output != null)
				output.Add(report);
			else if (reportData.TrustToOffice)
				PrintingService.ShowPrintPreview(UIResources.TrustToOfficeTransferList, report);
			else
				PrintingService.ShowPrintPreview(UIResources.OfficeToTrustTransferList, report);
		}
		#region Services

		/// <summary>
		/// Printing service
		/// </summary>
		[ServiceDependency]
		public IPrintingService PrintingService { get; set; }

		/// <summary>
		/// Report registry service
		/// </summary>
		[ServiceDependency]
		public IReportRegistryService ReportRegistryService { get; set; }

		/// <summary>
		/// Accounting web service
		/// </summary>
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }
		/// <summary>
		/// BusinessCore web service
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }

		/// <summary>
		/// Entity translator service
		/// </summary>
		[ServiceDependency]
		public IEntityTranslatorService Ets { get; set; }

		#endregion
	}
}
