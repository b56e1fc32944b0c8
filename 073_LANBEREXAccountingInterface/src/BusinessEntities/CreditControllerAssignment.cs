/*
 * Assignment of a credit controller, by ID and name, to an assignment identified by a type string
 * and an optional ID.
 */
namespace LANBEREX.Accounting.Interface.BusinessEntities
{
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;

    public class CreditControllerAssignment
    {
        [DataMember]
        public string AssignmentType { get; set; }

        /// <summary>
        /// Nullable, so the assignment may be left without an ID.
        /// </summary>
        [DataMember]
        public long? AssignmentId { get; set; }

        [DataMember]
        public string ControllerName { get; set; }

        [DataMember]
        public long ControllerId { get; set; }
    }
}
