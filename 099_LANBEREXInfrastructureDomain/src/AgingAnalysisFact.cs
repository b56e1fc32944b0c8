/*
 * A flat row of WIP, disbursement and debtor amounts for one matter on a Date and AgingPeriod. It
 * is tagged with client, division, fee earner, responsible and acting persons, introducer, matter
 * category and department strings. Every member is a plain ID, string, number or array with no
 * navigation property, and unlike the other entities shown it has no UniqueID.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AgingAnalysisFact : EntityBase
    {
        public AgingAnalysisFact()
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
        }


        [DataMember] public long AgingAnalysisFactID {get; set;}
        [DataMember] public DateTime Date {get; set;}
        [DataMember] public int AgingPeriod {get; set;}
        [DataMember] public long MatterID {get; set;}
        /// <summary>
        /// FeeEarnerID and IntroducerID are the only nullable IDs; the matter, client, division,
        /// responsible person and acting person IDs are all required.
        /// </summary>
        [DataMember] public long? FeeEarnerID {get; set;}
        [DataMember] public long ClientID {get; set;}
        [DataMember] public long DivisionID {get; set;}
        [DataMember] public long ResponsiblePersonID {get; set;}
        [DataMember] public string ResponsiblePersonDepartment {get; set;}
        [DataMember] public long ActingPersonID {get; set;}
        [DataMember] public string ActingPersonDepartment {get; set;}
        [DataMember] public long? IntroducerID {get; set;}
        [DataMember] public string MatterCategory {get; set;}
        [DataMember] public string FeeEarnerDepartment {get; set;}
        /// <summary>
        /// All seven amounts, from WIP to DebtorCredits, are non-nullable decimals, so every row
        /// carries a value for each of them.
        /// </summary>
        [DataMember] public decimal WIP {get; set;}
        [DataMember] public decimal AdjustedWIP {get; set;}
        [DataMember] public decimal CostRecovery {get; set;}
        [DataMember] public decimal Disbursement {get; set;}
        [DataMember] public decimal AnticipatedDisbursement {get; set;}
        [DataMember] public decimal Debtors {get; set;}
        [DataMember] public decimal DebtorCredits {get; set;}
        /// <summary>
        /// Label IDs are stored as whole arrays on the row and serialized as arrays. Arrays are
        /// reference types, so either array may be null.
        /// </summary>
        [DataMember] public long[] MatterLabelIds {get; set;}
        [DataMember] public long[] ClientLabelIds {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
	}
}
