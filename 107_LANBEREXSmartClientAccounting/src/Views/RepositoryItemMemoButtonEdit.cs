/*
 * Builds a multi-line text editor on the popup container editor, with its repository item, view
 * info and painter registered together under "MemoButtonEdit". Both static constructors call the
 * registration, so it runs whichever type is touched first. The repository item holds the line
 * count and scroll bar settings. The editor copies these into its mask box and forces multiline,
 * word wrap, tab and return acceptance. The view info supplies the memo bounds and a height for
 * the grid row through IHeightAdaptable. Inside a grid, buffered value changes post the value,
 * relayout, reopen the editor and restore the caret.
 */
namespace LANBEREX.SmartClient.Accounting.Views {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.Utils.Drawing;
    /// <summary>
    /// The attribute names the static method that registers this editor.
    /// </summary>
    [UserRepositoryItem("RegisterMemoButtonEdit")]
    public class RepositoryItemMemoButtonEdit : RepositoryItemPopupContainerEdit {
        static RepositoryItemMemoButtonEdit()
        {
            RegisterMemoButtonEdit();
        }

        /// <summary>
        /// Zero means the height follows the whole display text. A positive value fixes the height
        /// at that many lines, measured as the height of an empty string times this count (see
        /// CalcHeight).
        /// </summary>
        int _linesCount = 0;
        ScrollBars _scrollBars = ScrollBars.Vertical;
        public RepositoryItemMemoButtonEdit() {
            this.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            // With buffered firing and a 150 ms delay, EditValueChanged is raised once typing
            // pauses, not on every keystroke.
            EditValueChangedDelay = 150;
            this.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			EditValueChanged += RepositoryItemMemoButtonEdit_EditValueChanged;

        }

		/// <summary>
		/// Acts only when the editor sits directly in a GridControl whose focused view is a column
		/// view with an active MemoButtonEdit. It posts the value and recalculates layout so the
		/// row can take the new height. It then reopens the editor and puts the selection back.
		/// </summary>
		void RepositoryItemMemoButtonEdit_EditValueChanged(object sender, EventArgs e) {
            var edit = (MemoButtonEdit)sender;

            DevExpress.XtraGrid.Views.Base.ColumnView view = null;
            if (edit.Parent is GridControl)
            {
                view = ((GridControl)edit.Parent).FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
            }
            if (view == null)
                return;
            var memoEdit = view.ActiveEditor as MemoButtonEdit;
            if (memoEdit == null)
                return;

            // The selection is read before PostEditor and ShowEditor, because reopening yields a
            // new active editor without the caret position.
            var selectionStart = memoEdit.SelectionStart;
            var selectionLength = memoEdit.SelectionLength;

            // Near the start of the text nothing is resized; for example, a caret at position 3
            // returns here.
            if (selectionStart < 5)
                return;



			// If there is some text already entered in the memo, avoid re-resizing.

			if (view.EditingValueModified)
				return;

            // force post value so that the new size will be corrected the 2nd time this
            // event is fired.
            view.PostEditor();
            // Layout is recalculated after the post so the row height is derived from the posted
            // text.
            view.LayoutChanged();
            view.ShowEditor();
            
            // need to refresh the editor object.
            memoEdit = view.ActiveEditor as MemoButtonEdit;
            if (memoEdit == null)
                return;

            // The saved selection is applied to the newly shown editor, and ScrollToCaret brings
            // the caret back into view in the resized box.
            memoEdit.SelectionStart = selectionStart;
            memoEdit.SelectionLength = selectionLength;
            memoEdit.ScrollToCaret();
		}

        public override BaseEdit CreateEditor() {
			return base.CreateEditor();
        }

        /// <summary>
        /// Registers the editor, repository item, view info, a new painter instance and the
        /// accessibility type under one name; the name matches both EditorTypeName overrides.
        /// </summary>
        public static void RegisterMemoButtonEdit() {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("MemoButtonEdit", typeof(MemoButtonEdit), typeof(RepositoryItemMemoButtonEdit), 
                typeof(MemoButtonEditViewInfo), new MemoButtonEditPainter(), true, null,typeof(DevExpress.Accessibility.PopupEditAccessible)));
        }

        public override string EditorTypeName { get { return "MemoButtonEdit";} }
    
        /// <summary>
        /// Return, Up and Down are kept for the editor, while Tab is explicitly excluded here even
        /// though MemoButtonEdit.IsInputKey accepts it.
        /// </summary>
        protected override bool NeededKeysContains(Keys key) {
            if(key == Keys.Return) return true;
            if(key == Keys.Tab) return false;
            if(key == Keys.Up) return true;
            if(key == Keys.Down) return true;
            return base.NeededKeysContains(key);
        }
        
        /// <summary>
        /// The combined key value is rejected before the base check. Prior and Next (page up and
        /// down) are accepted in addition to the base keys.
        /// </summary>
        public override bool IsNeededKey(Keys keyData) {
            if(keyData == (Keys.LButton| Keys.MButton|Keys.Back|Keys.Control)) return false;
            if(base.IsNeededKey(keyData)) return true;
            if(keyData == Keys.Prior || keyData == Keys.Next) return true;
            return false;
        }
        
        [Description("Gets or sets the number of lines to be displayed in a memo editor when it acts as an in-place control."),
        Category("Behavior"), DefaultValue(0)]
        public int LinesCount { 
            get { return _linesCount;}
            set {
                // Values below 1 are stored as 0; for example, -3 becomes 0 and means height from
                // the text. An unchanged value skips OnPropertiesChanged.
                if(value < 1) value = 0;
                if(LinesCount == value) return;
                _linesCount = value;
                OnPropertiesChanged();
            }
        }
        
        [DefaultValue(ScrollBars.Vertical), Category("Behavior"), Description("Gets or sets a value indicating which scrollbars are displayed.")]
        public ScrollBars ScrollBars {
            get { return _scrollBars; }
            set {
                if(ScrollBars == value) return;
                _scrollBars = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Fixed to false so the editor height is not tied to a single text line.
        /// </summary>
        public override bool AutoHeight {get {return false;}}
        protected override bool UseMaskBox { get { return false; }}
    }

    public class MemoButtonEdit : PopupContainerEdit {
        static MemoButtonEdit()
        {
            RepositoryItemMemoButtonEdit.RegisterMemoButtonEdit();
        }
        public MemoButtonEdit() {
            Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        }

        /// <summary>
        /// The first button is visible only while no popup form is assigned; the count check keeps
        /// an empty button collection from being indexed.
        /// </summary>
        protected override void OnPopupFormValueChanged() {
            if(Properties.Buttons.Count > 0) 
                Properties.Buttons[0].Visible = PopupForm == null;
            base.OnPopupFormValueChanged();
        }

        /// <summary>
        /// With always set, every mask-box property is reassigned. Otherwise only those that differ
        /// are set, and ScrollBars is copied from the repository item.
        /// </summary>
        protected override void UpdateMaskBoxProperties(bool always) {
            base.UpdateMaskBoxProperties(always);
            if(MaskBox == null) return;
            if(always || !MaskBox.Multiline) MaskBox.Multiline = true;
            if(always || !MaskBox.WordWrap) MaskBox.WordWrap = true;
            if(always || !MaskBox.AcceptsTab) MaskBox.AcceptsTab = true;
            if(always || !MaskBox.AcceptsReturn) MaskBox.AcceptsReturn = true;
            if(always || Properties.ScrollBars != MaskBox.ScrollBars) MaskBox.ScrollBars = Properties.ScrollBars;
        }

        /// <summary>
        /// Return and Tab are taken as input so the text box can insert line breaks and tab
        /// characters.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            bool retVal = base.IsInputKey(keyData);
            if(retVal) return true;
            if(keyData == Keys.Return) return true;
            if(keyData == Keys.Tab) return true;
            return retVal;
        }
        public override string EditorTypeName { get { return "MemoButtonEdit"; } }

        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
        new public RepositoryItemMemoButtonEdit Properties { get { return base.Properties as RepositoryItemMemoButtonEdit; } }
        protected override bool AcceptsReturn { get { return true; } }
        protected override bool AcceptsTab { get { return true; } }
    }

    public class MemoButtonEditViewInfo : PopupContainerEditViewInfo, IHeightAdaptable {
        /// <summary>
        /// Shared by all instances and created lazily by DefaultMemoTextOptions.
        /// </summary>
        static TextOptions defaultMemoTextOptions;
        Rectangle memoBounds;
        public MemoButtonEditViewInfo(RepositoryItem item) : base(item) { }

        public new RepositoryItemMemoButtonEdit Item { get { return (RepositoryItemMemoButtonEdit)base.Item; } }
        public Rectangle MemoBounds { get { return memoBounds; } }
        /// <summary>
        /// Memo bounds and mask box start as the content rectangle. Borderless editors get empty
        /// memo bounds and an unshrunk mask box. Bordered ones inset the mask box by one pixel per
        /// side, so content at (0,0,100,20) gives a mask box of (1,1,98,18).
        /// </summary>
        protected override void CalcContentRect(Rectangle bounds) {
            base.CalcContentRect(bounds);
            fMaskBoxRect = memoBounds = ContentRect;
            if(this.BorderPainter is EmptyBorderPainter) {
                memoBounds = Rectangle.Empty;
                return;
            }
            fMaskBoxRect.Inflate(-1, -1);
        }

        protected override int GetTextToolTipWidth() {
            return MaskBoxRect.Width;
        }

        /// <summary>
        /// Clears the memo bounds before the base reset so stale bounds are not painted.
        /// </summary>
        public override void Reset() {
            this.memoBounds = Rectangle.Empty;
            base.Reset();
        }

        protected override bool AllowMaskBoxWhenDisabled {
            get {
                return true;
            }
        }
        public override bool DefaultAllowDrawFocusRect { get { return false; } }

        static TextOptions DefaultMemoTextOptions {
            get {
                if (defaultMemoTextOptions == null)
                    defaultMemoTextOptions = new TextOptions(HorzAlignment.Near, VertAlignment.Center, WordWrap.Wrap, Trimming.None);
                return defaultMemoTextOptions;
            }
        }
        public override TextOptions DefaultTextOptions {
            get {
                // A standalone editor with horizontal or both scroll bars gets a fresh options
                // object with the same settings; all other cases share the cached one.
                if(OwnerEdit == null || OwnerEdit.InplaceType != DevExpress.XtraEditors.Controls.InplaceType.Standalone
                    || (Item.ScrollBars != ScrollBars.Horizontal && Item.ScrollBars != ScrollBars.Both))
                    return DefaultMemoTextOptions;
                return new TextOptions(HorzAlignment.Near, VertAlignment.Center, WordWrap.Wrap, Trimming.None);
            }
        }
        public override bool IsSupportIncrementalSearch {
            get {
                return false;
            }
        }

        /// <summary>
        /// Measures against a probe box 100 pixels tall to find the text width and the border
        /// overhead below the text (100 - rect.Bottom).
        /// </summary>
        int IHeightAdaptable.CalcHeight(GraphicsCache cache, int width) {
            var borderInfo = new BorderObjectInfoArgs(cache);
            borderInfo.Bounds = new Rectangle(0, 0, width, 100);
            Rectangle rect = this.BorderPainter.GetObjectClientRectangle(borderInfo);
            if(!(this.BorderPainter is EmptyBorderPainter))
                rect.Inflate(-1, -1);
            string text = string.Empty;
            int height;
            if(Item.LinesCount == 0) {
                text = this.DisplayText;
                if(text != null && text.Length > 0) {
                    char ch = text[text.Length - 1];
                    // A trailing line break gets a "W" appended so the empty last line is counted
                    // in the measured height.
                    if(ch == '\n' || ch == '\r') text += "W";
                }
            }
            // Text longer than 500 characters is cut to 497 plus "..." before measuring.
            if(text.Length > 500) text = text.Substring(0, 497) + "...";
                height = CalcTextSizeCore(cache, text, rect.Width).Height + 1;
            if(Item.LinesCount != 0) height *= Item.LinesCount;
            // Worked example: a text height of 15 with rect.Bottom at 98 gives 16 + 2 + 1 = 19.
            // With LinesCount 3 the empty-string height gives (15 + 1) * 3 + 2 + 1 = 51.
            return height + (100 - rect.Bottom) + 1;
        }
    }
}
