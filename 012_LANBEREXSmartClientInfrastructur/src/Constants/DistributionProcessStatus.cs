/*
 * Distribution stage of an item, with each stage tagged with display text through EnumInfo.
 * Selected and Busy alias ReadyToDistribute and Processing.
 */
using LANBEREX.Infrastructure.Interface;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public enum DistributionProcessStatus
    {
        [EnumInfo("Formatting...")]
        PendingDistribution,
        [EnumInfo("Ready to Send")]
        ReadyToDistribute,
        [EnumInfo("Processing...")]
        Processing,
        [EnumInfo("Succeeded")]
        Succeeded,
        [EnumInfo("Failed")]
        Failed,
        Selected = ReadyToDistribute,
        Busy = Processing
    }
}
