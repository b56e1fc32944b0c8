/*
 * Holds shared data-driven constants; DD_MODEL_ICON is the literal "icon".
 */
using System;

namespace CMS.Ui.DataDriven
{
    public static class DataDrivenConstants
    {
        public const String DD_MODEL_ICON = "icon";
    }
}
