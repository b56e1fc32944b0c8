/*
 * Holds one budget value for a period, with optional links to an account, a budget set, a division
 * and a cost centre, plus employee and matter budget collections. The constructor and the
 * OnDeserializing hook both call Initialise, so the two collections are never null. Unlike
 * Account's collections, these are data members and are serialized along with the budget.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain.Extensions;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountBudget : EntityBase
    {
        public AccountBudget()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            EmployeeBudgets = new ObservableSet<EmployeeBudget>();
            MatterBudgets = new ObservableSet<MatterBudget>();
        }


        [DataMember] public long AccountBudgetID {get; set;}
        /// <summary>
        /// This ID is nullable, as are the budget set, division and cost centre IDs. Only AccountID
        /// has a navigation property in this class.
        /// </summary>
        [DataMember] public long? AccountID {get; set;}
        [DataMember] public long? AccountBudgetSetID {get; set;}
        [DataMember] public string PeriodType {get; set;}
        /// <summary>
        /// This is the only date in the class marked with MaterializeAsTimeZone set to
        /// DateTimeKind.Unspecified; CreatedOn and LastUpdatedOn carry no such attribute.
        /// </summary>
        [DataMember][MaterializeAsTimeZone(DateTimeKind.Unspecified)] public DateTime Period {get; set;}
        [DataMember] public decimal Value {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public string CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public string LastUpdatedBy {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        [DataMember] public long? DivisionID {get; set;}
        [DataMember] public long? CostCentreID {get; set;}
        public virtual Account Account { get; set; }
        [DataMember] public virtual ObservableSet<EmployeeBudget> EmployeeBudgets { get; set; }
        [DataMember] public virtual ObservableSet<MatterBudget> MatterBudgets { get; set; }
	}
}
