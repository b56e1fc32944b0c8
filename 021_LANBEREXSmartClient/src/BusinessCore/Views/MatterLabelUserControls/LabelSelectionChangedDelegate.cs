/*
 * Parameterless delegate that returns a bool, for label selection changes.
 */
namespace LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls
{
    public delegate bool LabelSelectionChangedDelegate();
}
