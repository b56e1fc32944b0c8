/*
 * Thin wrapper over a general ledger summary through the generic Decorator, adding no members of
 * its own.
 */
using System.Runtime.Serialization;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedGeneralLedgerSummary : Decorator<GeneralLedgerSummary>
    {
        #region Constructors

        public FormattedGeneralLedgerSummary(GeneralLedgerSummary inner)
            : base(inner)
        {

        }

        #endregion

    }
}
