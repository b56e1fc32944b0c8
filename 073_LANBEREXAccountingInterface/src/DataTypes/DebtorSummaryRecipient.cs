using System;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represents the recipients to send out the debtor summary messages to.
    /// </summary>
    [Flags]
    public enum DebtorSummaryRecipient
    {

        /// <summary>
        /// Acting person of the relevant matters.
        /// </summary>
        ActingPerson = 0,

        /// <summary>
        /// Responsible person of the relevant matters.
        /// </summary>
        ResponsiblePerson = 1,

        /// <summary>
        /// Specified person.
        /// </summary>
        SpecifiedPerson = 2
    }
}
