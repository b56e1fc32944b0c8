// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): settings of text editors.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        readonly MaskProperties mask = new MaskProperties();
        readonly MaskSettings maskSettings;
        int maxLength;
        char passwordChar;
        string nullValuePrompt = string.Empty;

        public RepositoryItemTextEdit()
        {
            maskSettings = new MaskSettings(mask);
            mask.Changed += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "TextEdit"; } }

        public MaskProperties Mask { get { return mask; } }
        public MaskSettings MaskSettings { get { return maskSettings; } }
        public bool UseMaskAsDisplayFormat { get { return mask.UseMaskAsDisplayFormat; } set { mask.UseMaskAsDisplayFormat = value; } }
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get { return nullValuePrompt; } set { nullValuePrompt = value ?? string.Empty; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public Image ContextImage { get; set; }
        /// <summary>The alignment of text that Appearance does not set.</summary>
        public virtual HorzAlignment DefaultAlignment { get { return HorzAlignment.Near; } }
        protected virtual bool UseMaskBox { get { return true; } }

        /// <summary>The value under the mask's format when the mask is used for display, else under the display format.</summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if ((mask.UseMaskAsDisplayFormat || format == null || format.IsEmpty) && !IsNullValue(editValue))
            {
                string masked = mask.Format(editValue);
                if (masked != null) return base.GetDisplayText(new FormatInfo(), masked);
            }
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>
        /// This stub's Assign leaves HideSelection and ShowNullValuePromptWhenFocused as they were
        /// on this item, while the DevExpress class copies those settings from the source item too.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemTextEdit;
            if (source == null) return;
            mask.Assign(source.mask);
            maxLength = source.maxLength; passwordChar = source.passwordChar;
            nullValuePrompt = source.nullValuePrompt; NullValuePromptShowForEmptyValue = source.NullValuePromptShowForEmptyValue;
            AllowNullInput = source.AllowNullInput; ValidateOnEnterKey = source.ValidateOnEnterKey; ContextImage = source.ContextImage;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        System.Windows.Forms.ScrollBars scrollBars = System.Windows.Forms.ScrollBars.Vertical;
        bool wordWrap = true, acceptsReturn = true, acceptsTab;

        public override string EditorTypeName { get { return "MemoEdit"; } }
        public System.Windows.Forms.ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnPropertiesChanged(); } }
        public bool AcceptsReturn { get { return acceptsReturn; } set { acceptsReturn = value; OnPropertiesChanged(); } }
        public bool AcceptsTab { get { return acceptsTab; } set { acceptsTab = value; OnPropertiesChanged(); } }
        /// <summary>The lines an in-place memo shows; 0 follows the text.</summary>
        public int LinesCount { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemMemoEdit;
            if (source == null) return;
            scrollBars = source.scrollBars; wordWrap = source.wordWrap; acceptsReturn = source.acceptsReturn; acceptsTab = source.acceptsTab;
            LinesCount = source.LinesCount;
        }
    }
}
