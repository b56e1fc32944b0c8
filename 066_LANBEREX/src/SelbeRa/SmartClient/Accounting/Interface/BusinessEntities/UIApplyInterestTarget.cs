/*
 * Read-only view over ApplyInterestTargetData that exposes its amounts. Matter is settable and is
 * held on the wrapper, not on the inner data.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UIApplyInterestTarget : Decorator <ApplyInterestTargetData>
	{
		public UIApplyInterestTarget(ApplyInterestTargetData inner) : base(inner)
		{

		}

		public FormattedMatter Matter { get; set; }

		public decimal FeeValue
		{
			get { return Inner.FeeValue; }
		}

		public decimal DisbursementValue
		{
			get { return Inner.DisbursementValue; }
		}

		public decimal CostRecoveryValue
		{
			get { return Inner.CostRecoveryValue; }
		}

		public decimal InvoiceBalance
		{
			get { return Inner.InvoiceBalance; }
		}

		public decimal OfficeBalance 
		{
			get { return Inner.OfficeBalance; }
		}

		public decimal Interest 
		{ 
			get { return Inner.Interest; }
		}

		public decimal ApplicableTotal
		{
			// Adds the five balances and leaves out Interest. For example, fees 100, disbursements
			// 20, cost recovery 5, invoice balance 0 and office balance 10 give 135.
			get { return FeeValue + DisbursementValue + CostRecoveryValue + InvoiceBalance + OfficeBalance; }

		}

	}
}
