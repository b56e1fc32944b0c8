// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): the option kinds of the editors.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum PopupBorderStyles { Default, Simple, Flat, Style3D, NoBorder, NoBorders = NoBorder }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum ButtonPredefines { Ellipsis, Delete, OK, Plus, Minus, Redo, Undo, Down, Up, Left, Right, SpinUp, SpinDown, SpinLeft, SpinRight, Combo, DropDown, Close, Clear, Search, Separator, Glyph }
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined, Default }
    public enum CheckBoxStyle { Default, Custom, CheckBox, Radio, SvgCheckBox1, SvgRadio1, SvgToggle1, SvgStar1, SvgHeart1, SvgFlag1, SvgThumb1, SvgLock1 }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum ResizeMode { Default, LiveResize, FrameResize }
    public enum SearchMode { AutoFilter, AutoComplete, OnlyInPopup, AutoSearch }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum InplaceType { Standalone, Grid, Bars, Layout, TreeList, Scheduler }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
    public enum DateEditCalendarViewType { MonthInfo, YearInfo, YearsInfo, YearsGroupInfo, QuarterInfo }
    public enum HighlightStyle { Default, Standard, Skinned }
    public enum BestFitMode { Default, BestFit, BestFitResizePopup, None }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, BeforeText, AfterText }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }
    public enum TokenEditAutoHeightMode { Default, RestrictedExpand, Expand }
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, ZoomInside, ZoomOutside, Squeeze }
    public enum FormatCondition { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
    public enum SimpleButtonImageLocation { Default, TopLeft, TopCenter, MiddleLeft, MiddleCenter, MiddleRight, BottomCenter }
}
