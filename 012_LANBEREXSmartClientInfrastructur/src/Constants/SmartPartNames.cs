/*
 * Smart part names for the multitasking and single-panel layout views.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class SmartPartNames
    {
        public const string MultitaskingLayoutView = "MultitaskingLayoutView";
        public const string SinglePanelLayoutView = "SinglePanelLayoutView";
    }
}
