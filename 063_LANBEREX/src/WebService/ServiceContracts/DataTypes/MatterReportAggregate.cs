/*
 * Flat report row for a matter. Every member is a scalar, GUID, byte array, string or nullable
 * value, with no nested domain objects. The client, the billing contacts and each person role are
 * flattened into separate ID, name, department and initials fields, and labels arrive as single
 * strings. Nothing here ties an ID to its matching name fields, so whoever fills the row must keep
 * them consistent.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterReportAggregate
    {
        /// <summary>
        /// MatterID, ClientID, ClientEntityID and DivisionID are non-nullable, so an unassigned one
        /// serializes as 0 instead of being absent.
        /// </summary>
        [DataMember]
        public Int64 MatterID { get; set; }
        [DataMember]
        public Guid MatterUniqueID { get; set; }
        [DataMember]
        public Byte[] MatterTimestamp { get; set; }
        [DataMember]
        public Int64 ClientID { get; set; }
        [DataMember]
        public Int64 ClientEntityID { get; set; }
        [DataMember]
        public Guid ClientUniqueID { get; set; }
        [DataMember]
        public Int64 DivisionID { get; set; }
        [DataMember]
        public String ClientName { get; set; }
        [DataMember]
        public String ClientAddress { get; set; }
        [DataMember]
        public String ClientComment { get; set; }
        /// <summary>
        /// Label IDs and label names are each held as a single string rather than an array. This
        /// contract fixes no format for them.
        /// </summary>
        [DataMember]
        public String ClientLabelIDs { get; set; }
        [DataMember]
        public String MatterLabelIDs { get; set; }
        [DataMember]
        public String ClientLabelNames { get; set; }
        [DataMember]
        public String ClientReference { get; set; }
        /// <summary>
        /// The billing entity IDs are nullable, while their contact name and address strings are
        /// set separately. A null ID and non-null contact strings can coexist, because the contract
        /// enforces no link between them.
        /// </summary>
        [DataMember]
        public Nullable<Int64> MatterBillingEntityID { get; set; }
        [DataMember]
        public String MatterBillingContactName { get; set; }
        [DataMember]
        public String MatterBillingContactAddress { get; set; }
        // Client Billing Address (Accounts Entity)
        [DataMember]
        public Nullable<Int64> ClientBillingEntityID { get; set; }
        [DataMember]
        public String ClientBillingContactName { get; set; }
        [DataMember]
        public String ClientBillingContactAddress { get; set; }
        [DataMember]
        public String MatterNumber { get; set; }
        [DataMember]
        public String MatterComment { get; set; }
        [DataMember]
        public String PrimaryContact { get; set; }
        [DataMember]
        public String MatterTitle { get; set; }
        /// <summary>
        /// MatterStatus is a numeric Int16, while Status further down is a string. The two travel
        /// independently.
        /// </summary>
        [DataMember]
        public Int16 MatterStatus { get; set; }
        [DataMember]
        public String FeeBasis { get; set; }
        [DataMember]
        public String ResponsiblePerson { get; set; }
        /// <summary>
        /// Each person role pairs a nullable ID with display strings. Introducer has no department
        /// or initials fields.
        /// </summary>
        [DataMember]
        public Nullable<Int64> ResponsiblePersonID { get; set; }
        [DataMember]
        public String ResponsiblePersonDepartment { get; set; }
        [DataMember]
        public String ResponsiblePersonInitials { get; set; }
        [DataMember]
        public Nullable<Int64> IntroducerID { get; set; }
        [DataMember]
        public String Introducer { get; set; }
        [DataMember]
        public String IntroducingPerson { get; set; }
        [DataMember]
        public Nullable<Int64> ActingPersonID { get; set; }
        [DataMember]
        public String ActingPerson { get; set; }
        [DataMember]
        public String ActingPersonDepartment { get; set; }
        [DataMember]
        public String ActingPersonInitials { get; set; }
        [DataMember]
        public Nullable<Int64> AssistingPersonID { get; set; }
        [DataMember]
        public String AssistingPersonDepartment { get; set; }
        [DataMember]
        public String AssistingPerson { get; set; }
        [DataMember]
        public String AssistingPersonInitials { get; set; }
        /// <summary>
        /// Both dates are nullable, so a matter with no recorded instruction or completion date
        /// carries null.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> InstructionDate { get; set; }

        [DataMember]
        public Nullable<DateTime> CompletionDate { get; set; }

        [DataMember]
        public String MatterCategory { get; set; }
        [DataMember]
        public String Status { get; set; }
        [DataMember]
        public String DebtorStatus { get; set; }


    }
}
