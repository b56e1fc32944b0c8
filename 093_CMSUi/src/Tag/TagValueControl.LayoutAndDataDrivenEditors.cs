/*
 * Builds the grid that edits tag values and defines the helper types its cells bind to.
 * InitializeComponent creates a TreeList with tag, value, options and substitute columns, and
 * stores the in-place editors a cell may use: memo, lookup, check box, checked combo and a
 * data-driven popup. It also wires the events that choose an editor per cell, react to value
 * changes and sort tag names. The TreeList's Tag holds the owning control, and the data-driven
 * editor reads it back together with the focused node's tag. The two popup editor pairs register
 * themselves with the DevExpress editor registry from static constructors on both the repository
 * item and the editor, so whichever type is touched first triggers registration.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using CMS.Business;
using CMS.Business.Tag.Language;
using CMS.Ui.Forms;
using CMS.Business.Tag;
using System.Diagnostics.Contracts;
using CMS.Utility;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraPrinting;

#endregion

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : UserControl
    {
        /// <summary>
        /// Orders strings longest first by comparing y's length to x's. For example, Compare("abc",
        /// "a") is 1.CompareTo(3), which is -1, so "abc" sorts ahead of "a". Equal lengths return
        /// 0, and both arguments must be non-null because Length is read directly.
        /// </summary>
        private class StringLengthComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                return y.Length.CompareTo(x.Length);
            }
        }

        /// <summary>
        /// Wraps a WhenTag for the lookup editor, whose display and value members are both "Name".
        /// Value reads and writes straight through to the wrapped tag, so setting it changes that
        /// tag.
        /// </summary>
        public class TagChoiceDataSource : IConvertible
        {
            public ITag Tag
            {
                get { return tag; }
            }

            public string Name
            {
                get { return tag.Name; }
            }

            public string Value
            {
                get { return tag.Value; }
                set { tag.Value = value; }
            }

            /// <summary>
            /// Typed as ITag although the only constructor accepts a WhenTag.
            /// </summary>
            ITag tag = null;

            public TagChoiceDataSource(WhenTag tag)
            {
                this.tag = tag;
            }

            /// <summary>
            /// Returns the tag's value, not its name. Text conversions of a choice therefore yield
            /// the value, while the lookup list shows Name through its DisplayMember.
            /// </summary>
            public override string ToString()
            {
                return Value;
            }

            /// <summary>
            /// Reports String so that callers using IConvertible treat a choice as text; only the
            /// two ToString overloads give a result.
            /// </summary>
            public TypeCode GetTypeCode()
            {
                return TypeCode.String;
            }

            public string ToString(IFormatProvider provider)
            {
                return Value;
            }

            public bool ToBoolean(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public byte ToByte(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public char ToChar(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public DateTime ToDateTime(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public decimal ToDecimal(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public double ToDouble(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public short ToInt16(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public int ToInt32(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public long ToInt64(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public sbyte ToSByte(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public float ToSingle(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public object ToType(Type conversionType, IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public ushort ToUInt16(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public uint ToUInt32(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public ulong ToUInt64(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Wraps an InfoLite entry for the checked combo editor. Plain ToString gives the entry's
        /// name field, while the IConvertible ToString gives InfoLite's own ToString, and these two
        /// can differ.
        /// </summary>
        public class TagForeachDataSource : IConvertible
        {
            public InfoLite Value
            {
                get { return info; }
            }

            InfoLite info = null;

            public TagForeachDataSource(InfoLite info)
            {
                this.info = info;
            }

            /// <summary>
            /// Reads info.name directly, so the wrapped entry must not be null.
            /// </summary>
            public override string ToString()
            {
                return info.name;
            }


            public TypeCode GetTypeCode()
            {
                // Reports Object rather than String, unlike the choice wrapper, because the
                // wrapped value is an InfoLite.
                return TypeCode.Object;
            }

            public string ToString(IFormatProvider provider)
            {
                return info.ToString();
            }

            public bool ToBoolean(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public byte ToByte(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public char ToChar(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public DateTime ToDateTime(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public decimal ToDecimal(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public double ToDouble(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public short ToInt16(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public int ToInt32(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public long ToInt64(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public sbyte ToSByte(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public float ToSingle(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public object ToType(Type conversionType, IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public ushort ToUInt16(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public uint ToUInt32(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public ulong ToUInt64(IFormatProvider provider)
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Builds the tree and its editors between BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout, so the controls apply all settings in one batch. Only the
        /// tag, value, options and substitute columns join the tree; the type and source columns
        /// are configured but not added. AutoNodeHeight is set to false and later to true, and the
        /// later value wins. The tag column sorts ascending through OnCustomSortTagName. The memo
        /// editor closes its popup on Ctrl+T, and the lookup and checked-combo editors close on
        /// Tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tagColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.optionsColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.valueColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemValueMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.replaceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemReplaceCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.typeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.sourceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemValueChoiceEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemValueCheckedComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.repositoryItemValueDataDrivenEdit = new CMS.Ui.Tag.TagValueControl.RepositoryItemDataDrivenEdit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReplaceCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueChoiceEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueCheckedComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueDataDrivenEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tagColumn,
            this.valueColumn,
            this.optionsColumn,
            this.replaceColumn});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.treeList.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.treeList.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.treeList.Name = "treeList";
            this.treeList.OptionsMenu.EnableNodeMenu = false;
            this.treeList.OptionsBehavior.AutoChangeParent = false;
            this.treeList.OptionsBehavior.AutoNodeHeight = false;
            this.treeList.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeList.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeList.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList.OptionsBehavior.ResizeNodes = false;
            this.treeList.OptionsBehavior.SmartMouseHover = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.AutoCalcPreviewLineCount = true;
            this.treeList.OptionsView.ShowFocusedFrame = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowButtons = true;
            this.treeList.ParentFieldName = "~";
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemValueMemoEdit,
            this.repositoryItemValueChoiceEdit,
            this.repositoryItemReplaceCheckEdit,
            this.repositoryItemValueCheckedComboBoxEdit,
            this.repositoryItemValueDataDrivenEdit});
            this.treeList.Size = new System.Drawing.Size(486, 385);
            this.treeList.TabIndex = 0;
            this.treeList.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.OnChangeRepositoryEditItem);
            this.treeList.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.OnCellValueChanging);
            this.treeList.CustomColumnSort += new DevExpress.XtraTreeList.CustomColumnSortEventHandler(this.OnCustomSortTagName);
            this.treeList.Tag = this;
            this.treeList.OptionsBehavior.AutoNodeHeight = true;
            this.treeList.ColumnWidthChanged += new DevExpress.XtraTreeList.ColumnWidthChangedEventHandler(this.TreeList_ColumnWidthChanged);
            // 
            // tagColumn
            // 
            this.tagColumn.Caption = "Tag";
            this.tagColumn.FieldName = "Name";
            this.tagColumn.MinWidth = 74;
            this.tagColumn.Name = "tagColumn";
            this.tagColumn.OptionsColumn.AllowEdit = false;
            this.tagColumn.OptionsColumn.AllowMove = false;
            this.tagColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tagColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.tagColumn.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tagColumn.Visible = true;
            this.tagColumn.VisibleIndex = 0;
            this.tagColumn.Width = 105;
            // 
            // valueColumn
            // 
            this.valueColumn.Caption = "Value";
            this.valueColumn.ColumnEdit = this.repositoryItemValueMemoEdit;
            this.valueColumn.FieldName = "Value";
            this.valueColumn.Name = "Value";
            this.valueColumn.Visible = true;
            this.valueColumn.VisibleIndex = 1;
            this.valueColumn.Width = 186;
            // 
            // optionsColumn
            // 
            this.optionsColumn.Caption = "Options";
            this.optionsColumn.FieldName = "Options";
            this.optionsColumn.Name = "Options";
            this.optionsColumn.Visible = true;
            this.optionsColumn.VisibleIndex = 2;
            this.optionsColumn.OptionsColumn.FixedWidth = true;
            this.optionsColumn.Width = 60;
            // 
            // repositoryItemValueMemoEdit
            // 
            this.repositoryItemValueMemoEdit.AutoHeight = true;
            this.repositoryItemValueMemoEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemValueMemoEdit.HideSelection = false;
            this.repositoryItemValueMemoEdit.Name = "repositoryItemValueMemoEdit";
            this.repositoryItemValueMemoEdit.ShowIcon = false;
            this.repositoryItemValueMemoEdit.AcceptsReturn = true;
            this.repositoryItemValueMemoEdit.AcceptsTab = true;
            this.repositoryItemValueMemoEdit.CloseUpKey = new DevExpress.Utils.KeyShortcut(Shortcut.CtrlT);
            this.repositoryItemValueMemoEdit.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.repositoryItemValueMemoEdit.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.repositoryItemValueMemoEdit.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // replaceColumn
            // 
            this.replaceColumn.Caption = "Substitute";
            this.replaceColumn.ColumnEdit = this.repositoryItemReplaceCheckEdit;
            this.replaceColumn.FieldName = "Replace";
            this.replaceColumn.Name = "replaceColumn";
            this.replaceColumn.OptionsColumn.FixedWidth = true;
            this.replaceColumn.Visible = false;
            this.replaceColumn.VisibleIndex = 3;
            this.replaceColumn.Width = 62;
            // 
            // repositoryItemReplaceCheckEdit
            // 
            this.repositoryItemReplaceCheckEdit.AutoHeight = false;
            this.repositoryItemReplaceCheckEdit.Name = "repositoryItemReplaceCheckEdit";
            this.repositoryItemReplaceCheckEdit.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.repositoryItemReplaceCheckEdit.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.repositoryItemReplaceCheckEdit.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // typeColumn
            // 
            this.typeColumn.Caption = "Type";
            this.typeColumn.FieldName = "TagType";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.OptionsColumn.AllowEdit = false;
            this.typeColumn.OptionsColumn.FixedWidth = true;
            this.typeColumn.Visible = false;
            this.typeColumn.VisibleIndex = 4;
            this.typeColumn.Width = 61;
            // 
            // sourceColumn
            // 
            this.sourceColumn.Caption = "Source";
            this.sourceColumn.FieldName = "Source";
            this.sourceColumn.Name = "sourceColumn";
            this.sourceColumn.OptionsColumn.AllowEdit = false;
            this.sourceColumn.OptionsColumn.FixedWidth = true;
            this.sourceColumn.Visible = false;
            this.sourceColumn.VisibleIndex = 5;
            this.sourceColumn.Width = 70;
            // 
            // repositoryItemValueChoiceEdit
            // 
            this.repositoryItemValueChoiceEdit.AutoHeight = false;
            this.repositoryItemValueChoiceEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemValueChoiceEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Choice", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.False),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Value", 40, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.False)});
            this.repositoryItemValueChoiceEdit.DisplayMember = "Name";
            this.repositoryItemValueChoiceEdit.HideSelection = false;
            this.repositoryItemValueChoiceEdit.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.repositoryItemValueChoiceEdit.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.repositoryItemValueChoiceEdit.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.repositoryItemValueChoiceEdit.Name = "repositoryItemValueChoiceEdit";
            this.repositoryItemValueChoiceEdit.NullText = "";
            this.repositoryItemValueChoiceEdit.PopupWidth = 400;
            this.repositoryItemValueChoiceEdit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            this.repositoryItemValueChoiceEdit.ValidateOnEnterKey = true;
            this.repositoryItemValueChoiceEdit.ValueMember = "Name";
            this.repositoryItemValueChoiceEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.OnChoiceEditCustomiseValue);
            this.repositoryItemValueChoiceEdit.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Tab);
            // 
            // repositoryItemValueCheckedComboBoxEdit
            // 
            this.repositoryItemValueCheckedComboBoxEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemValueCheckedComboBoxEdit.AutoHeight = false;
            this.repositoryItemValueCheckedComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemValueCheckedComboBoxEdit.DisplayMember = "Name";
            this.repositoryItemValueCheckedComboBoxEdit.Name = "repositoryItemValueCheckedComboBoxEdit";
            this.repositoryItemValueCheckedComboBoxEdit.SelectAllItemCaption = "(Select all)";
            this.repositoryItemValueCheckedComboBoxEdit.ValueMember = "Name";
            this.repositoryItemValueCheckedComboBoxEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.OnForeachEditCustomiseValue);
            this.repositoryItemValueCheckedComboBoxEdit.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Tab);
            this.repositoryItemValueCheckedComboBoxEdit.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.repositoryItemValueCheckedComboBoxEdit.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.repositoryItemValueCheckedComboBoxEdit.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // TagValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Name = "TagValueControl";
            this.Size = new System.Drawing.Size(486, 385);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemReplaceCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueChoiceEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueCheckedComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueDataDrivenEdit)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The UserRepositoryItem attribute names Register as this item's registration method. Both
        /// GetDisplayText overloads return an empty string, so a cell using this item shows no text
        /// whatever its edit value is.
        /// </summary>
        [UserRepositoryItem("Register")]
        public class RepositoryItemDataDrivenEdit : RepositoryItemPopupContainerEdit
        {
            /// <summary>
            /// Registry key shared with DataDrivenEdit.EditorTypeName. Both must match for
            /// DevExpress to pair the editor with this repository item.
            /// </summary>
            internal const string EditorName = "DataDrivenEdit";

            static RepositoryItemDataDrivenEdit()
            {
                Register();
            }

            public RepositoryItemDataDrivenEdit()
            {
            }

            /// <summary>
            /// Adds an EditorClassInfo that links the key, DataDrivenEdit, this item,
            /// PopupContainerEditViewInfo and a BaseEditPainter. Each call adds a new entry.
            /// </summary>
            public static void Register()
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(DataDrivenEdit), typeof(RepositoryItemDataDrivenEdit), typeof(PopupContainerEditViewInfo), new BaseEditPainter(), true));
            }

            public override string GetDisplayText(FormatInfo format, object editValue)
            {
                return string.Empty;
            }

            public override string GetDisplayText(object editValue)
            {
                return string.Empty;
            }

            public override string EditorTypeName
            {
                get { return EditorName; }
            }
        }

        /// <summary>
        /// A popup container editor that opens its popup from the keyboard only for data-driven
        /// tags.
        /// </summary>
        public class DataDrivenEdit : PopupContainerEdit
        {
            static DataDrivenEdit()
            {
                RepositoryItemDataDrivenEdit.Register();
            }

            public DataDrivenEdit()
            {
                // Empty EditValue and NullText make a cell with no value show blank instead of
                // placeholder text.
                EditValue = string.Empty;
                Properties.NullText = string.Empty;

                QueryResultValue += OnQueryResultValue;
            }

            void OnQueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
            {
            }

            public override string EditorTypeName
            {
                get { return RepositoryItemDataDrivenEdit.EditorName; }
            }

            /// <summary>
            /// Opens the popup after base key handling, for any key, but only when each check
            /// holds. The editor must sit in a TreeList whose Tag is a TagValueControl, and the
            /// focused node's Tag must be a TagDataSource wrapping an IDataDrivenTag. Any failed
            /// check returns without opening the popup.
            /// </summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);

                TreeList treeList = EditorContainer as TreeList;
                if (treeList == null)
                    return;

                // InitializeComponent sets treeList.Tag to the owning control, which is what this
                // cast expects.
                TagValueControl control = treeList.Tag as TagValueControl;
                if (control == null)
                    return;

                // FocusedNode is read without a null check, so a node must be focused when a key
                // reaches the editor.
                TagDataSource tagInfo = treeList.FocusedNode.Tag as TagDataSource;
                if (tagInfo == null)
                    return;

                IDataDrivenTag dataDrivenTag = tagInfo.Tag as IDataDrivenTag;
                if (dataDrivenTag == null)
                    return;

                ShowPopup();
            }

            #region Overridden
            public override void ShowPopup()
            {
                base.ShowPopup();
            }
            #endregion
        }

        /// <summary>
        /// Repository item for a multiline popup text editor. It is registered as
        /// "DataDrivenButtonEdit" with its own view info, painter and PopupEditAccessible types,
        /// and it uses the standard text edit style.
        /// </summary>
        [UserRepositoryItem("RegisterDataDrivenButtonEdit")]
        public class RepositoryItemDataDrivenButtonEdit : RepositoryItemPopupContainerEdit
        {
            /// <summary>
            /// The default of 0 matches the DefaultValue(0) attribute below.
            /// </summary>
            int _linesCount;
            ScrollBars _scrollBars = ScrollBars.Vertical;

            static RepositoryItemDataDrivenButtonEdit()
            {
                RegisterDataDrivenButtonEdit();
            }

            public RepositoryItemDataDrivenButtonEdit()
            {
                TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            }

            public static void RegisterDataDrivenButtonEdit()
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("DataDrivenButtonEdit", typeof(DataDrivenButtonEdit), typeof(RepositoryItemDataDrivenButtonEdit), typeof(DataDrivenButtonEditViewInfo), new DataDrivenButtonEditPainter(), true, null, typeof(PopupEditAccessible)));
            }

            public override string EditorTypeName { get { return "DataDrivenButtonEdit"; } }
            #region IsNeededKey
            /// <summary>
            /// Returns a value indicating whether specific key should be processed
            /// </summary>
            protected override bool NeededKeysContains(Keys key)
            {
                // Return, Up and Down stay with the editor, while Tab is reported as not needed so
                // the container can move focus.
                if (key == Keys.Return) return true;
                if (key == Keys.Tab) return false;
                if (key == Keys.Up) return true;
                if (key == Keys.Down) return true;
                return base.NeededKeysContains(key);
            }
            /// <summary>
            /// Returns a value indicating whether specific key combination (keyData) should be processed
            /// </summary>
            public override bool IsNeededKey(Keys keyData)
            {
                // Ctrl+Return is rejected before base is asked, so the container handles it even
                // if the base would claim it. The order of these checks matters.
                if (keyData == (Keys.Return | Keys.Control)) return false;
                if (base.IsNeededKey(keyData)) return true;
                //need for not closing popup window when using PgUp PgDn
                if (keyData == Keys.PageUp || keyData == Keys.PageDown) return true;
                return false;
            }
            #endregion IsNeededKey
            #region LinesCount
            [
            DefaultValue(0),
            Description("Gets or sets the number of lines to be displayed in a memo editor when it acts as an in-place control."),
            Category(CategoryName.Behavior)
            ]
            public int LinesCount
            {
                get { return _linesCount; }
                set
                {
                    // Values below 1 are stored as 0: for example, -3 becomes 0 while 1 stays 1.
                    if (value < 1) value = 0;
                    // Returning on an unchanged value avoids an OnPropertiesChanged notification
                    // and the repaint it triggers.
                    if (LinesCount == value) return;
                    _linesCount = value;
                    OnPropertiesChanged();
                }
            }
            #endregion LinesCount
            [
            DefaultValue(ScrollBars.Vertical),
            Category(CategoryName.Behavior),
            Description("Gets or sets a value indicating which scrollbars are displayed.")
            ]
            public ScrollBars ScrollBars
            {
                get { return _scrollBars; }
                set
                {
                    // Setting the same value again causes no change notification.
                    if (ScrollBars == value) return;
                    _scrollBars = value;
                    OnPropertiesChanged();
                }
            }
            /// <summary>
            /// Fixed row height and no mask box keep the in-place editor as a plain multiline box
            /// whose height the tree sets.
            /// </summary>
            public override bool AutoHeight { get { return false; } }
            protected override bool UseMaskBox { get { return false; } }
        }

        /// <summary>
        /// The editor side of the multiline popup text pair, keeping Return and Tab as text input.
        /// </summary>
        public class DataDrivenButtonEdit : PopupContainerEdit
        {
            static DataDrivenButtonEdit()
            {
                RepositoryItemDataDrivenButtonEdit.RegisterDataDrivenButtonEdit();
            }
            public DataDrivenButtonEdit()
            {
                Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            }
            /// <summary>
            /// After base setup, forces the inner text box to be multiline, word-wrapping and
            /// accepting of Tab and Return. When always is false, each flag is assigned only if it
            /// is off. MaskBox can be null before the box exists, hence the early return.
            /// </summary>
            protected override void UpdateMaskBoxProperties(bool always)
            {
                base.UpdateMaskBoxProperties(always);
                if (MaskBox == null) return;
                if (always || !MaskBox.Multiline) MaskBox.Multiline = true;
                if (always || !MaskBox.WordWrap) MaskBox.WordWrap = true;
                if (always || !MaskBox.AcceptsTab) MaskBox.AcceptsTab = true;
                if (always || !MaskBox.AcceptsReturn) MaskBox.AcceptsReturn = true;
            }
            /// <summary>
            /// Treats Return and Tab as input keys so they go into the text. At the repository-item
            /// level, by contrast, Tab is reported as not needed.
            /// </summary>
            protected override bool IsInputKey(Keys keyData)
            {
                bool res = base.IsInputKey(keyData);
                if (res) return true;
                if (keyData == Keys.Return) return true;
                if (keyData == Keys.Tab) return true;
                // Reached only when base returned false and the key is neither Return nor Tab, so
                // the result here is false.
                return res;
            }

            public override string EditorTypeName { get { return "DataDrivenButtonEdit"; } }
            #region Properties
            /// <summary>
            /// Shadows the base Properties with the typed repository item. The as cast yields null
            /// if the base item is of another type.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public new RepositoryItemDataDrivenButtonEdit Properties
            {
                get { return base.Properties as RepositoryItemDataDrivenButtonEdit; }
            }
            #endregion Properties
            /// <summary>
            /// Together with the override below, lets typed Return and Tab insert newlines and tabs
            /// instead of ending the edit.
            /// </summary>
            protected override bool AcceptsReturn { get { return true; } }
            protected override bool AcceptsTab { get { return true; } }
        }
    }
}
