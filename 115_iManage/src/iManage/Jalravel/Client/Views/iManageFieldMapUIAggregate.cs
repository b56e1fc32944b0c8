/*
 * Extends a field map with two attribute list entries, one for the alias field and one for the
 * description field.
 */
using iManage.Jalravel.Interface.DataTypes;

namespace iManage.Jalravel.Client.Views
{
    [System.Serializable]
    public class iManageFieldMapUIAggregate : iManageFieldMap
    {
        public DDAttributeListItem AliasEvolveFieldAggregate { get; set; }
        public DDAttributeListItem DescriptionEvolveFieldAggregate { get; set; }
    }
}
