/*
 * Holds the serializable credit controller settings: the rule used to assign controllers, a
 * fallback controller id and a list of individual assignments. The nested enum lists the available
 * rules, each with a display label given through EnumInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.BusinessEntities;

namespace LANBEREX.Accounting.Library.Configuration
{
    [DataContract]
    public class CreditControllersConfig
    {
        public CreditControllersConfig()
        {
        }

        public enum AssignmentTypes
        {
            [EnumInfo("Default Controller Only")]
            DefaultControllerOnly,

            [EnumInfo("Client Partner")]
            ClientPartner,

            [EnumInfo("Responsible Person")]
            ResponsiblePerson,

            [EnumInfo("Responsible Person's Department")]
            ResponsiblePersonsDepartment,

            [EnumInfo("Division Of Matter")]
            DivisionofMatter,

            [EnumInfo("Matter Category")]
            MatterCategory
        }

        /// <summary>
        /// Kept as a plain string, so nothing here limits it to the names in AssignmentTypes.
        /// </summary>
        [DataMember]
        public string AssignmentType
        {
            get;
            set;
        }

        [DataMember]
        public long DefaultControllerId { get; set; }

        [DataMember]
        public List<CreditControllerAssignment> ControllerAssignments { get; set; }
    }
}
