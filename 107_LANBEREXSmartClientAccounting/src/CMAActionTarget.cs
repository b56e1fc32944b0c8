/*
 * Extends CallbackActionTarget<AccountingEvent> with a ledger ID, an AccountingEvent and a modify
 * flag, and has no logic.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public class CMAActionTarget : CallbackActionTarget<AccountingEvent>
	{
		/// <summary>
		/// Only code in the same assembly can set this; other code can only read it.
		/// </summary>
		public long ControlledMoneyLedgerID { get; internal set; }

        public AccountingEvent EventData { get; set; }

        public bool ModifyEvent { get; set; }
    }
}
