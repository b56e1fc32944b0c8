/*
 * Bundles an employee summary, a separately carried nullable employee ID and a list of budget
 * aggregates, each of which pairs an employee budget with an account budget.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class AccountingEmployeeAggregate
    {
        [DataMember]
        public EmployeeSimpleAggregate Employee { get; set; }

        [DataMember]
        public Nullable<long> EmployeeID { get; set; }

        [DataMember]
        public IList<EmployeeBudgetAggregate> Budgets { get; set; }
    }
}
