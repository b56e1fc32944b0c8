using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;


namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
    public class SelectAttributeTarget
    {
        /// <summary>
        /// Multiple selection is on by default here. In SelectSecurityEntityTarget, MultipleSelect
        /// defaults to false.
        /// </summary>
        public SelectAttributeTarget()
        {
            this.MultipleSelect = true;
        }

        /// <summary>
        /// Null unless the sender supplies a list.
        /// </summary>
        public List<SecurityAttributeEntry> Attributes { get; set; }

        public bool MultipleSelect { get; set; }

        /// <summary>
        /// Receivers of this target can use this property to pass back the selected items, preferably when this property is set to true.
        /// </summary>
        public IList<SecurityAttributeEntry> SelectedAttributes { get; set; }
    }
}
