/*
 * Serializable settings for the work-item entry view, adding two stored values to those inherited
 * from BaseConfig.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    public class WorkItemEntryViewConfig : BaseConfig
    {
        [DataMember]
        public bool ShowBudgetTargets { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null rather than zero.
        /// </summary>
        [DataMember]
        public short? WorkItemExplorerDockVisibility { get; set; }
    }
}
