/*
 * Holds a named budget set with default and deleted flags. AccountBudget refers to it through its
 * nullable AccountBudgetSetID, but this class has no collection or navigation back to those
 * budgets.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountBudgetSet : EntityBase
    {
        public AccountBudgetSet()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Does nothing, but the constructor and the deserializing hook still call it, so the class
        /// keeps the same initialisation pattern as the other entities.
        /// </summary>
        private void Initialise()
        {
        }


        [DataMember] public long AccountBudgetSetID {get; set;}
        [DataMember] public string DisplayName {get; set;}
        [DataMember] public bool IsDefault {get; set;}
        [DataMember] public bool IsDeleted {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public string CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public string LastUpdatedBy {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
	}
}
