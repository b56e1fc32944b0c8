// Stand-in for DevExpress (DevExpress.XtraEditors): the picture, hyperlink, colour, token and progress
// editors, each on the nearest WinForms control, and the repository items of editors that grids use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Repository items store editor settings and call OnPropertiesChanged when most of them
    /// change, and the editors below read their Properties to set up a plain WinForms inner control
    /// and show values in it. ShowValue turns an edit value into what the inner control displays,
    /// and GetDisplayText turns it into text for grids.
    /// </summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        ContentAlignment pictureAlignment = ContentAlignment.MiddleCenter;
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
        public ContentAlignment PictureAlignment { get { return pictureAlignment; } set { pictureAlignment = value; OnPropertiesChanged(); } }
        /// <summary>
        /// ShowMenu, ShowZoomSubMenu, ShowScrollBars, AllowScrollViaMouseDrag and ZoomPercent are
        /// only stored here, and PictureEdit shows no context menu, scroll bars or zoom. DevExpress
        /// PictureEdit uses these settings to show its menu and to zoom and scroll the picture.
        /// </summary>
        public bool ShowMenu { get; set; } = true;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public bool ShowScrollBars { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
        public double ZoomPercent { get; set; } = 100;
    }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ImageEdit"; } }
        public PictureSizeMode SizeMode { get; set; }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "MemoExEdit"; } }
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool ShowIcon { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        /// <summary>The size the popup opens with when PopupFormSize is not set.</summary>
        public Size PopupStartSize { get; set; }
    }

    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "RichTextEdit"; } }
        public bool ShowCaretInReadOnly { get; set; }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        static readonly object openLink = new object();
        string caption = string.Empty;
        Color linkColor = Color.Blue;

        public override string EditorTypeName { get { return "HyperLinkEdit"; } }
        protected override EditorButton CreateDefaultButton() { return null; }

        /// <summary>The text shown instead of the link when set.</summary>
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public Color LinkColor { get { return linkColor; } set { linkColor = value; OnPropertiesChanged(); } }
        public bool SingleClick { get; set; }
        public ProcessWindowStyle BrowserWindowStyle { get; set; }
        public bool StartLinkOnClickingEmptySpace { get; set; } = true;
        public HorzAlignment ImageAlignment { get; set; }
        public Image Image { get; set; }

        public event OpenLinkEventHandler OpenLink { add { Events.AddHandler(openLink, value); } remove { Events.RemoveHandler(openLink, value); } }
        protected internal virtual void RaiseOpenLink(OpenLinkEventArgs e) { (Events[openLink] as OpenLinkEventHandler)?.Invoke(EventSender, e); }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            return caption.Length > 0 ? caption : base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemHyperLinkEdit;
            if (source == null) return;
            caption = source.caption; linkColor = source.linkColor; SingleClick = source.SingleClick; BrowserWindowStyle = source.BrowserWindowStyle;
            StartLinkOnClickingEmptySpace = source.StartLinkOnClickingEmptySpace;
        }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        Color automaticColor = Color.Black;
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public Color AutomaticColor { get { return automaticColor; } set { automaticColor = value; OnPropertiesChanged(); } }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var color = ColorEdit.ToColor(editValue, automaticColor);
            return base.GetDisplayText(new FormatInfo(), color.IsNamedColor ? color.Name : ColorTranslator.ToHtml(color));
        }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        public override string EditorTypeName { get { return "ColorPickEdit"; } }
    }

    public class TokenEditTokenCollection : System.Collections.ObjectModel.Collection<TokenEditToken>
    {
        public event EventHandler CollectionChanged;
        protected override void InsertItem(int index, TokenEditToken item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(TokenEditToken[] tokens) { foreach (var token in tokens) Add(token); }
    }

    public class RepositoryItemTokenEdit : RepositoryItem
    {
        readonly TokenEditTokenCollection tokens = new TokenEditTokenCollection();
        readonly List<string> separators = new List<string>();
        public RepositoryItemTokenEdit() { tokens.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName { get { return "TokenEdit"; } }
        /// <summary>The tokens that can be chosen.</summary>
        public TokenEditTokenCollection Tokens { get { return tokens; } }
        /// <summary>The strings that end a token as it is typed.</summary>
        public List<string> Separators { get { return separators; } }
        public int MaxExpandLines { get; set; } = 3;
        public TokenEditAutoHeightMode AutoHeightMode { get; set; }

        /// <summary>The token with this description (case-insensitive), or null.</summary>
        internal TokenEditToken FindToken(string description)
        {
            return tokens.FirstOrDefault(t => string.Equals(t.Description, description, StringComparison.CurrentCultureIgnoreCase));
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100, step = 10;
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return step; } set { step = value; OnPropertiesChanged(); } }
        public bool PercentView { get; set; } = true;
        public bool ShowTitle { get; set; }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int position = editValue == null || editValue is DBNull ? minimum : Convert.ToInt32(editValue);
            string text = PercentView && maximum > minimum ? (100 * (position - minimum) / (maximum - minimum)) + "%" : position.ToString();
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText ?? string.Empty;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class PictureEdit : BaseEdit
    {
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        PictureBox Box { get { return (PictureBox)InnerControl; } }
        protected override Control CreateInnerControl() { return new PictureBox(); }

        /// <summary>The picture; the value as an image (an image, or bytes of one).</summary>
        public Image Image
        {
            get { return Box.Image; }
            set { EditValue = value; }
        }

        protected override void ShowValue(object value)
        {
            var box = Box;
            Image image = value as Image;
            var bytes = value as byte[];
            if (image == null && bytes != null && bytes.Length > 0)
            {
                try { image = Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { image = null; }
            }
            box.Image = image;
        }

        protected override void OnPropertiesChanged()
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: Box.SizeMode = Properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; break;
            }
            base.OnPropertiesChanged();
        }
    }

    public class HyperLinkEdit : ButtonEdit
    {
        Font linkFont;

        public override string EditorTypeName { get { return "HyperLinkEdit"; } }
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }

        public event OpenLinkEventHandler OpenLink { add { Properties.OpenLink += value; } remove { Properties.OpenLink -= value; } }

        protected override void OnPropertiesChanged()
        {
            var box = MaskBox;
            box.ForeColor = Properties.LinkColor;
            box.Font = linkFont ?? (linkFont = new Font(Font, FontStyle.Underline));
            box.Cursor = Cursors.Hand;
            base.OnPropertiesChanged();
        }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            inner.MouseMove += (s, e) => CheckMouseCursorShape(e.Location);
        }

        /// <summary>Sets the cursor the view info gives for the point.</summary>
        protected virtual void CheckMouseCursorShape(Point pt)
        {
            MaskBox.Cursor = ViewInfo.GetMouseCursor(pt);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.SingleClick) ShowBrowser(EditValue);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (!Properties.SingleClick) ShowBrowser(EditValue);
        }

        /// <summary>Raises OpenLink; unless a handler took it, opens the link with the system's program for it.</summary>
        public virtual void ShowBrowser(object linkValue)
        {
            var e = new OpenLinkEventArgs(linkValue);
            Properties.RaiseOpenLink(e);
            var link = Convert.ToString(e.EditValue);
            if (e.Handled || string.IsNullOrWhiteSpace(link)) return;
            try { Process.Start(new ProcessStartInfo(link) { UseShellExecute = true, WindowStyle = Properties.BrowserWindowStyle }); }
            catch (Win32Exception) { }
        }
    }

    /// <summary>A text editor whose popup is a memo for long text.</summary>
    public class MemoExEdit : PopupBaseEdit
    {
        /// <summary>
        /// The memo always accepts Return and never Tab, because Properties.AcceptsReturn and
        /// AcceptsTab are never applied to it. DevExpress MemoExEdit follows those settings.
        /// </summary>
        readonly TextBox memo = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None };

        public override string EditorTypeName { get { return "MemoExEdit"; } }
        public new RepositoryItemMemoExEdit Properties { get { return (RepositoryItemMemoExEdit)base.Properties; } }

        protected override bool IsTextEditorDisabled { get { return true; } }

        protected override Control GetPopupControl()
        {
            memo.Text = Convert.ToString(EditValue);
            memo.ReadOnly = Properties.ReadOnly;
            memo.WordWrap = Properties.WordWrap;
            memo.ScrollBars = Properties.ScrollBars;
            memo.Size = Properties.PopupStartSize.IsEmpty ? new Size(Math.Max(Width, 200), 150) : Properties.PopupStartSize;
            return memo;
        }

        protected override object GetPopupValue() { return memo.Text; }
    }

    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        protected override bool IsTextEditorDisabled { get { return true; } }

        public event EventHandler ColorChanged;

        internal static Color ToColor(object value, Color automatic)
        {
            if (value is Color) return (Color)value;
            if (value is int) return Color.FromArgb((int)value);
            return automatic;
        }

        /// <summary>The colour; the automatic colour for no value.</summary>
        public Color Color
        {
            get { return ToColor(EditValue, Properties.AutomaticColor); }
            set { EditValue = value; }
        }

        protected override void ShowValue(object value)
        {
            base.ShowValue(value);
            var color = ToColor(value, Properties.AutomaticColor);
            MaskBox.BackColor = color.A == 0 ? SystemColors.Window : color;
            MaskBox.ForeColor = color.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }

        /// <summary>The popup is a colour dialog.</summary>
        public override void ShowPopup()
        {
            // Here the popup is the WinForms ColorDialog, shown modally. DevExpress ColorEdit
            // instead drops down its own colour palette under the editor.
            if (Properties.ReadOnly) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(query);
            if (query.Cancel) return;
            using (var dialog = new ColorDialog { Color = Color })
            {
                Properties.RaisePopup(EventArgs.Empty);
                bool accept = dialog.ShowDialog(FindForm()) == DialogResult.OK;
                var closeUp = new CloseUpEventArgs(dialog.Color, accept, accept ? PopupCloseMode.Normal : PopupCloseMode.Cancel);
                Properties.RaiseCloseUp(closeUp);
                if (accept && closeUp.AcceptValue) ChangeEditValue(closeUp.Value, true);
                UpdateDisplay();
                Properties.RaiseClosed(new ClosedEventArgs(closeUp.CloseMode));
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ColorPickEdit : ColorEdit
    {
        public override string EditorTypeName { get { return "ColorPickEdit"; } }
        public new RepositoryItemColorPickEdit Properties { get { return (RepositoryItemColorPickEdit)base.Properties; } }
    }

    public class TokenEditToken
    {
        public TokenEditToken() { }
        public TokenEditToken(string description, object value) { Description = description; Value = value; }
        public string Description { get; set; }
        public object Value { get; set; }
        public override string ToString() { return Description; }
    }

    /// <summary>Tokens typed as their descriptions, separated by the separators; the value is their values joined by ", ".</summary>
    public class TokenEdit : BaseEdit
    {
        public override string EditorTypeName { get { return "TokenEdit"; } }
        public new RepositoryItemTokenEdit Properties { get { return (RepositoryItemTokenEdit)base.Properties; } }

        /// <summary>
        /// The tokens are plain text in a TextBox, with the token descriptions offered as
        /// suggestions. DevExpress TokenEdit draws each chosen token as a separate box.
        /// </summary>
        protected override Control CreateInnerControl() { return new TextBox(); }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            inner.TextChanged += (s, e) => OnInnerValueChanged();
        }

        string[] Separators { get { return Properties.Separators.Count > 0 ? Properties.Separators.ToArray() : new[] { "," }; } }

        /// <summary>The chosen tokens, in order.</summary>
        public List<TokenEditToken> SelectedItems
        {
            get
            {
                var names = InnerControl.Text.Split(Separators, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
                return names.Select(n => Properties.FindToken(n)).Where(t => t != null).Distinct().ToList();
            }
        }

        protected override object GetInnerValue()
        {
            var values = SelectedItems.Select(t => Convert.ToString(t.Value)).ToList();
            return values.Count == 0 ? null : string.Join(", ", values);
        }

        protected override void ShowValue(object value)
        {
            var names = Convert.ToString(value).Split(',').Select(v => v.Trim()).Where(v => v.Length > 0)
                .Select(v => Properties.Tokens.FirstOrDefault(t => Convert.ToString(t.Value) == v)?.Description ?? v);
            string text = string.Join(Separators[0] + " ", names);
            if (InnerControl.Text != text) InnerControl.Text = text;
        }

        protected override void OnPropertiesChanged()
        {
            var box = (TextBox)InnerControl;
            box.ReadOnly = Properties.ReadOnly;
            box.AutoCompleteCustomSource.Clear();
            box.AutoCompleteCustomSource.AddRange(Properties.Tokens.Select(t => t.Description ?? string.Empty).ToArray());
            box.AutoCompleteMode = AutoCompleteMode.Suggest;
            box.AutoCompleteSource = AutoCompleteSource.CustomSource;
            base.OnPropertiesChanged();
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() { base.EditValue = 0; }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        ProgressBar Bar { get { return (ProgressBar)InnerControl; } }
        protected override Control CreateInnerControl() { return new ProgressBar(); }
        protected override Size DefaultSize { get { return new Size(100, 18); } }

        /// <summary>The progress, between Properties.Minimum and Properties.Maximum.</summary>
        public int Position
        {
            get { return EditValue == null || EditValue is DBNull ? Properties.Minimum : Convert.ToInt32(EditValue); }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        protected override void ShowValue(object value)
        {
            var bar = Bar;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value == null || value is DBNull ? bar.Minimum : Convert.ToInt32(value)));
        }

        protected override void OnPropertiesChanged()
        {
            var bar = Bar;
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Step = Properties.Step;
            base.OnPropertiesChanged();
        }
    }
}
