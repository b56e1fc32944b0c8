// Stand-in for DevExpress (DevExpress.XtraEditors): conditional-format rules, held for the grid that
// applies them.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Rules here only store their appearance, icon, values and timing; nothing in them reads these
    /// settings or reacts when they change.
    /// </summary>
    public abstract class FormatConditionRuleBase { }

    public class FormatConditionRuleValue : FormatConditionRuleBase
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        public AppearanceObject Appearance { get { return appearance; } }
        public FormatCondition Condition { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public string PredefinedName { get; set; }
    }

    public class FormatConditionIconSetIcon
    {
        public Image Icon { get; set; }
        public string PredefinedName { get; set; }
    }

    /// <summary>Highlights a cell for a while after its value changed.</summary>
    public class FormatConditionRuleDataUpdate : FormatConditionRuleBase
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly FormatConditionIconSetIcon icon = new FormatConditionIconSetIcon();
        public AppearanceObject Appearance { get { return appearance; } }
        public FormatConditionIconSetIcon Icon { get { return icon; } }
        public int HighlightTime { get; set; } = 400;
        public string PredefinedName { get; set; }
    }
}
