/*
 * Pairs an employee budget with an account budget so both records travel together in one data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class EmployeeBudgetAggregate
    {
        [DataMember]
        public EmployeeBudget EmployeeBudget { get; set; }

        [DataMember]
        public AccountBudget AccountBudget { get; set; }
    }
}
