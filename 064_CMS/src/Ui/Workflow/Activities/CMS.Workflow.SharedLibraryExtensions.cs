/*
 * Defines LabelAction, three label operations, each tagged with a display string through EnumInfo.
 */
using System.ComponentModel.Design;
using LANBEREX.Infrastructure.Interface;

namespace CMS.Ui.Workflow.Activities
{
    public enum LabelAction
    {
        [EnumInfo("Add")]
        Add,
        [EnumInfo("Remove Selected")]
        RemoveSelected,
        [EnumInfo("Remove All")]
        RemoveAll
    };
}
