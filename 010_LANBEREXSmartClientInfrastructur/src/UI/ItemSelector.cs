/*
 * Attaches a pick-an-item workflow to a DevExpress host and writes the chosen item back into that
 * host. The host can be a grid column, button edit, repository button edit, lookup edit or search
 * lookup edit. Each constructor stores its host and wires the host's events through shared handler
 * delegates made in Construct. Search lookups also get an AsyncListSource whose nested list server
 * pages results through the FindItems and GetTotalCount overrides, using a keyword pulled from the
 * popup's filter. Button clicks call ShowSelector, which creates the derived IItemListView on
 * demand and shows it floating in the work item's "MultitaskingContextWorkspace"; focus changes
 * call HideSelector. Commits run through CommitItemSelection or CommitItemsSelection, which raise
 * the convert, cancelable committing and committed events behind reentrancy flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraBars.Docking;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using DevExpress.Data.Filtering;
using DevExpress.Data;
using System.ComponentModel;
using System.Drawing;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// Summary description for ItemSelector.
    /// </summary>
    /// <typeparam name="TItem">Type of item.</typeparam>
    public abstract class ItemSelector<TItem> : IBuilderAware
    {
        /// <summary>
        /// Created lazily by ShowMatterSelector through CreateItemListView. It is reset to null
        /// when the workspace closes the view, so the next show builds a new one.
        /// </summary>
        private IItemListView itemListView;
        /// <summary>
        /// Set to true by a successful show and to false by a hide or a workspace close.
        /// HideSelector does nothing while it is false.
        /// </summary>
        private bool isSelectorShowing;
        /// <summary>
        /// Last single item committed from the list view. It becomes null after the text is cleared
        /// with Back or Delete. The click handlers use it only to decide whether to select all
        /// text.
        /// </summary>
        private object selectedItem;
        /// <summary>
        /// Docking settings built on the first show and reused afterwards. They keep the list view
        /// size measured at that time.
        /// </summary>
        private DockingSmartPartInfo matterDockPanelInfo;
        /// <summary>
        /// Set only by the grid column constructor. When gridControl is non-null,
        /// CommitItemSelection writes through the grid's in-place editor instead of a standalone
        /// control.
        /// </summary>
        private ColumnView gridView;
        private GridControl gridControl;
        private GridColumn gridColumn;
        /// <summary>
        /// The grid's in-place editor, captured when the editor for this column is shown, so that
        /// its button handler can be removed again when the editor hides.
        /// </summary>
        private BaseEdit baseEdit;
        private LookUpEdit lookUpEdit;
        private SearchLookUpEdit searchLookUpEdit;
        private RepositoryItemSearchLookUpEdit repositorySearchLookUpEdit;
        private RepositoryItemButtonEdit repositoryItem;
        /// <summary>
        /// Kept as a single instance so that the same delegate can be attached to, and removed
        /// from, each in-place editor the grid creates.
        /// </summary>
        private ButtonPressedEventHandler columnButtonClickHandler;
        /// <summary>
        /// These three delegates are created in Construct and shared by every host type. All hosts
        /// therefore funnel parsing, formatting and value changes into the same three methods.
        /// </summary>
        private ConvertEditValueEventHandler parseEditValueHandler;
        private ConvertEditValueEventHandler formatEditValueHandler;
        private EventHandler editValueChangedHandler;
        private ButtonEdit buttonEdit;
        /// <summary>
        /// _inItemSelectionCommitted and _inCommitItemSelection are set for the duration of their
        /// methods and cleared in finally blocks. A nested call made meanwhile returns at once.
        /// </summary>
        private bool _inItemSelectionCommitted;
        private bool _inItemSelectionCommitting;
        private bool _inCommitItemSelection;
        /// <summary>
        /// Text of the popup's search box when the popup last closed. SetKeyword puts it back when
        /// the popup opens again. It is null until the first close and after ClearSelection.
        /// </summary>
        private string lastUsedKeyword;
        /// <summary>
        /// Server-mode source backed by ItemSelectorListServer. It is assigned to the search
        /// lookup's DataSource each time the popup is about to open.
        /// </summary>
        private AsyncListSource<TItem> source;
        /// <summary>
        /// True while selectorEdit_ParseEditValue runs, so a parse event raised from inside it
        /// returns immediately.
        /// </summary>
        private bool inParsingEditor;
        /// <summary>
        /// When false, parse events are ignored entirely, so typed text never leads to a commit.
        /// </summary>
        private bool parseOnLostFocus = true;
        /// <summary>
        /// Most-recently-used items. For LookUpEdit hosts this list becomes the lookup's item list.
        /// Items committed through a button edit are appended to it once each.
        /// </summary>
        private BindingList<TItem> usedItems = new BindingList<TItem>();

        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gridColumn">DevExpress GridColumn to install selector into.</param>
        public ItemSelector(GridColumn gridColumn)
        {
            // Construct must run first, because the handler delegates attached below are created
            // there and would otherwise be null. The column must already have a ColumnEdit, since
            // it is dereferenced below.
            this.Construct();
            this.gridView = gridColumn.View;
            this.gridControl = this.gridView.GridControl;
            this.gridColumn = gridColumn;
            this.columnButtonClickHandler = new ButtonPressedEventHandler(this.ItemSelector_ButtonClick);

            // Read-only columns get no parse or format hooks, so typing in them never reaches
            // CommitItemSelection.
            if (!gridColumn.ReadOnly)
            {
                this.gridColumn.ColumnEdit.FormatEditValue += this.formatEditValueHandler;
                this.gridColumn.ColumnEdit.ParseEditValue += this.parseEditValueHandler;
            }

            // The grid creates a new in-place editor for each edit session. The column button
            // handler is therefore attached on ShownEditor and removed on HiddenEditor, not once
            // here.
            this.gridView.ShownEditor += new EventHandler(this.gridView_ShownEditor);
            this.gridView.HiddenEditor += new EventHandler(this.gridView_HiddenEditor);
            this.gridView.FocusedColumnChanged += new FocusedColumnChangedEventHandler(this.gridView_FocusedColumnChanged);
            // Leaving the grid hides the selector only when focus did not move into the list view
            // itself; see HideSelector.
            this.gridControl.Leave += new EventHandler(this.gridControl_Leave);
            // A search-lookup column editor additionally receives the paging data source, the
            // keyword handling and the read-only-checked conversion handlers.
            if (this.gridColumn.ColumnEdit is RepositoryItemSearchLookUpEdit)
            {
                this.InitRepositorySearchLookUpEdit((RepositoryItemSearchLookUpEdit)this.gridColumn.ColumnEdit);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lookUpEdit">DevExpress SelectLookupEdit to install selector into.</param>
        protected ItemSelector(SearchLookUpEdit lookUpEdit)
        {
            // Fields still hold their defaults here, so lastUsedKeyword is null and the first
            // source starts unfiltered.
            Construct();
            this.source = new AsyncListSource<TItem>(new ItemSelectorListServer(this, this.lastUsedKeyword));
            this.searchLookUpEdit = lookUpEdit;
            // Popup restores the previous keyword into the search box and Closed saves it, so
            // reopening the popup continues the last search.
            this.searchLookUpEdit.Popup += delegate (object s, EventArgs e)
            {
                this.SetKeyword(s);
            };
            this.searchLookUpEdit.Closed += delegate (object s, ClosedEventArgs e)
            {
                this.SaveKeyword(s);
            };

            // The data source is switched to the server-mode source just before each popup. This
            // also picks up a new source created later by ClearSelection.
            this.searchLookUpEdit.QueryPopUp += delegate (object s, CancelEventArgs e)
            {
                this.searchLookUpEdit.Properties.DataSource = this.source;
            };

            // For this host, ReadOnly is checked once at construction. The repository and button
            // edit variants instead check it on every event.
            if (!this.searchLookUpEdit.Properties.ReadOnly)
            {
                this.searchLookUpEdit.FormatEditValue += this.formatEditValueHandler;
                this.searchLookUpEdit.ParseEditValue += this.parseEditValueHandler;
                this.searchLookUpEdit.EditValueChanged += this.editValueChangedHandler;
            }
            // Keeps the current popup height but fixes the width to the minimum width. For
            // example, a minimum of 300x200 and a size of 500x400 give 500→300, so the result is
            // 300x400.
            Size defaultSize = this.searchLookUpEdit.Properties.PopupFormMinSize;
            Size autoSize = this.searchLookUpEdit.Properties.PopupFormSize;
            this.searchLookUpEdit.Properties.PopupFormSize = new Size(defaultSize.Width, autoSize.Height);
            // Until the first popup opens, the edit is bound to InitialValues, which Construct
            // created as an empty list.
            this.searchLookUpEdit.Properties.DataSource = this.InitialValues;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lookUpEdit">DevExpress SelectLookupEdit to install selector into.</param>
        protected ItemSelector(RepositoryItemSearchLookUpEdit lookUpEdit)
        {
            // No button edit or grid field is set on this path, so the ReadOnly property reports
            // false. The repository item's own ReadOnly is checked inside each wrapped handler
            // instead.
            this.Construct();
            this.InitRepositorySearchLookUpEdit(lookUpEdit);
        }

        /// <summary>
        /// Shared by the repository constructor and the grid column constructor. It creates a fresh
        /// async source and hooks the repository item, so every editor created from it gets the
        /// keyword and paging behaviour.
        /// </summary>
        private void InitRepositorySearchLookUpEdit(RepositoryItemSearchLookUpEdit lookUpEdit)
        {
            this.source = new AsyncListSource<TItem>(new ItemSelectorListServer(this, this.lastUsedKeyword));
            this.repositorySearchLookUpEdit = lookUpEdit;
            this.repositorySearchLookUpEdit.Popup += delegate (object s, EventArgs e)
            {
                this.SetKeyword(s);
            };
            this.repositorySearchLookUpEdit.Closed += delegate (object s, ClosedEventArgs e)
            {
                this.SaveKeyword(s);
            };
            this.repositorySearchLookUpEdit.QueryPopUp += delegate (object s, CancelEventArgs e)
            {
                this.repositorySearchLookUpEdit.DataSource = this.source;
            };
            Size defaultSize = this.repositorySearchLookUpEdit.PopupFormMinSize;
            Size autoSize = this.repositorySearchLookUpEdit.PopupFormSize;
            this.repositorySearchLookUpEdit.PopupFormSize = new Size(defaultSize.Width, autoSize.Height);
            // Construct has just created InitialValues empty, so the async source is chosen. A
            // non-empty list would be bound instead.
            this.repositorySearchLookUpEdit.DataSource = this.InitialValues?.Count == 0 ? this.source : this.InitialValues;
            // Each wrapper reads the repository's ReadOnly when the event fires, so making the
            // repository read-only later also stops conversions and commits.
            this.repositorySearchLookUpEdit.FormatEditValue += delegate (object s, ConvertEditValueEventArgs e)
            {
                if (!this.repositorySearchLookUpEdit.ReadOnly)
                {
                    this.formatEditValueHandler(s, e);
                }
            };
            this.repositorySearchLookUpEdit.ParseEditValue += delegate (object s, ConvertEditValueEventArgs e)
            {
                if (!this.repositorySearchLookUpEdit.ReadOnly)
                {
                    this.parseEditValueHandler(s, e);
                }
            };
            this.repositorySearchLookUpEdit.EditValueChanged += delegate (object s, EventArgs e)
            {
                if (!this.repositorySearchLookUpEdit.ReadOnly)
                {
                    this.editValueChangedHandler(s, e);
                }
            };
            // The box shows the value's ToString rather than a display member, so TItem.ToString
            // decides the visible text. A null value keeps the default display text.
            this.repositorySearchLookUpEdit.CustomDisplayText += delegate (object s, CustomDisplayTextEventArgs e)
            {
                if (e.Value != null)
                {
                    e.DisplayText = e.Value.ToString();
                }
            };
        }

        /// <summary>
        /// Reaches the search box by fixed child positions in the popup window's control tree. It
        /// writes the saved keyword and selects all of it, so new typing replaces the old keyword.
        /// </summary>
        private void SetKeyword(object sender)
        {
            TextEdit edit = ((sender as DevExpress.Utils.Win.IPopupControl)
                .PopupWindow.Controls[3].Controls[0].Controls[7] as TextEdit);
            edit.Text = this.lastUsedKeyword;
            edit.SelectAll();
        }

        /// <summary>
        /// Reads the same nested text box, located as in SetKeyword, when the popup closes.
        /// </summary>
        private void SaveKeyword(object sender)
        {
            TextEdit edit = ((sender as DevExpress.Utils.Win.IPopupControl)
                .PopupWindow.Controls[3].Controls[0].Controls[7] as TextEdit);
            this.lastUsedKeyword = edit.Text;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="buttonEdit">DevExpress button edit to install selector into.</param>
        protected ItemSelector(ButtonEdit buttonEdit)
        {
            // The events hooked below route user actions to the selector. Clicks and the button
            // open it, Back or Delete on empty text commits null, and losing focus may hide it.
            this.Construct();
            this.buttonEdit = buttonEdit;

            this.buttonEdit.DoubleClick += new EventHandler(this.buttonEdit_DoubleClick);
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
            this.buttonEdit.Validated += new EventHandler(this.buttonEdit_Validated);
            this.buttonEdit.KeyDown += new KeyEventHandler(this.buttonEdit_KeyDown);
            this.buttonEdit.KeyPress += new KeyPressEventHandler(this.buttonEdit_KeyPress);
            this.buttonEdit.ButtonClick += new ButtonPressedEventHandler(this.buttonEdit_ButtonClick);
            this.buttonEdit.LostFocus += new EventHandler(this.buttonEdit_Leave);

            // ReadOnly is read when the event fires, so a later change to the edit's read-only
            // state is respected.
            this.buttonEdit.FormatEditValue += delegate (object s, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
            {
                if (!this.buttonEdit.ReadOnly)
                {
                    this.formatEditValueHandler(s, e);
                }
            };

            this.buttonEdit.ParseEditValue += delegate (object s, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
            {
                if (!this.buttonEdit.ReadOnly)
                {
                    this.parseEditValueHandler(s, e);
                }
            };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repositoryItem">DevExpress button edit to install selector into.</param>
        protected ItemSelector(RepositoryItemButtonEdit repositoryItem)
        {
            // There are no read-only checks around these handlers. ShowMatterSelector still
            // refuses to open, because the ReadOnly property reads this repository item.
            this.Construct();
            this.repositoryItem = repositoryItem;
            this.repositoryItem.ButtonClick += new ButtonPressedEventHandler(this.buttonEdit_ButtonClick);
            this.repositoryItem.FormatEditValue += this.formatEditValueHandler;
            this.repositoryItem.ParseEditValue += this.parseEditValueHandler;
            this.repositoryItem.Leave += new EventHandler(this.buttonEdit_Leave);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lookUpEdit">DevExpress LookupEdit to install selector into.</param>
        protected ItemSelector(LookUpEdit lookUpEdit)
        {
            // Only the control is stored; no events are hooked here.
            this.Construct();
            this.lookUpEdit = lookUpEdit;
        }

        /// <summary>
        /// Leaves every field at its default, including null handler delegates and a null
        /// InitialValues.
        /// </summary>
        protected ItemSelector() 
        { 
        }

        /// <summary>
        /// Called first by every host constructor. The delegates it creates are what the
        /// constructors attach, and keeping one instance of each allows detaching later.
        /// </summary>
        private void Construct()
        {
            this.InitialValues = new List<TItem>();
            this.parseEditValueHandler = new ConvertEditValueEventHandler(this.selectorEdit_ParseEditValue);
            this.formatEditValueHandler = new ConvertEditValueEventHandler(this.selectorEdit_FormatEditValue);
            this.editValueChangedHandler = new EventHandler(this.selectorEdit_EditValueChanged);
        }

        /// <summary>
        /// Forgets the keyword and replaces the source with a new, unfiltered one. The new source
        /// reaches a search popup on its next QueryPopUp, where DataSource is reassigned.
        /// </summary>
        public void ClearSelection()
        {
            this.lastUsedKeyword = null;
            this.source = new AsyncListSource<TItem>(new ItemSelectorListServer(this, this.lastUsedKeyword));
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Unhooks host events when the object is finalized. Callers can also call Disconnect
        /// earlier themselves.
        /// </summary>
        ~ItemSelector()
        {
            this.Disconnect();
        }
        #endregion

        #region IBuilderAware Members

        /// <summary>
        /// Runs after ObjectBuilder has built the object, so an override of
        /// CreateSearchLookUpEditView runs on a fully constructed derived instance. The view it
        /// returns becomes the search popup's grid view.
        /// </summary>
        void IBuilderAware.OnBuiltUp(string id)
        {
            if (this.searchLookUpEdit != null)
            {
                this.searchLookUpEdit.Properties.View = this.CreateSearchLookUpEditView();
            }
            else if (this.repositorySearchLookUpEdit != null)
            {
                this.repositorySearchLookUpEdit.View = this.CreateSearchLookUpEditView();
            }
        }

        /// <summary>
        /// Disposes the popup views that OnBuiltUp installed.
        /// </summary>
        void IBuilderAware.OnTearingDown()
        {
            this.searchLookUpEdit?.Properties?.View.Dispose();
            this.repositorySearchLookUpEdit?.View.Dispose();
        }

        #endregion

        #region Worktem
        /// <summary>
        /// Worktem dependency.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { protected get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Fires when Show method is called
        /// </summary>
        public event CancelEventHandler ShowingSelector;

        /// <summary>
        /// Fires when an item has been selected.
        /// </summary>
        public event EventHandler<ConvertItemEventArgs> ConvertSelectedItem;

        /// <summary>
        /// Fires when item is selected and just before it is to be committed in parent.
        /// This event can be canceled and the CommitItemSelection method is not perfromed.
        /// </summary>
        public event EventHandler<SelectEventArgs> ItemSelectionCommitting;

        /// <summary>
        /// Fires when item is selected and the CommitItemSelection method has been performed.
        /// </summary>
        public event EventHandler<SelectEventArgs> ItemSelectionCommitted;

        /// <summary>
        /// Fires when multiple items are selected and the CommitItemSelection method has been performed.
        /// </summary>
        public event EventHandler<SelectEventArgs> MultipleSelectionsCommitted;
        #endregion

        #region Methods

        /// <summary>
        /// Public entry point. It behaves like ShowSelector and does nothing when ReadOnly is true.
        /// </summary>
        public void Show()
        {
            this.ShowSelector();
        }

        /// <summary>
        /// Forced hide, so the panel is hidden regardless of which control holds focus.
        /// </summary>
        public void Hide()
        {
            this.HideSelector(true);
        }

        /// <summary>
        /// Removes handlers added by the grid and button edit constructors. C# delegate removal
        /// matches on target and method, so the new delegate instances created here remove the
        /// earlier ones.
        /// </summary>
        public void Disconnect()
        {
            if (this.gridView != null)
            {
                this.gridView.ShownEditor -= new EventHandler(this.gridView_ShownEditor);
                this.gridView.HiddenEditor -= new EventHandler(this.gridView_HiddenEditor);
                this.gridView.FocusedColumnChanged -= new FocusedColumnChangedEventHandler(this.gridView_FocusedColumnChanged);
                this.gridControl.Leave -= new EventHandler(this.gridControl_Leave);
            }

            if (this.buttonEdit != null)
            {
                this.buttonEdit.DoubleClick -= new EventHandler(this.buttonEdit_DoubleClick);
                this.buttonEdit.Click -= new EventHandler(this.buttonEdit_Click);
                this.buttonEdit.Validated -= new EventHandler(this.buttonEdit_Validated);
                this.buttonEdit.KeyDown -= new KeyEventHandler(this.buttonEdit_KeyDown);
                this.buttonEdit.ButtonClick -= new ButtonPressedEventHandler(this.buttonEdit_ButtonClick);
                this.buttonEdit.LostFocus -= new EventHandler(this.buttonEdit_Leave);
            }

            if (this.repositoryItem != null)
            {
                this.repositoryItem.ButtonClick -= new ButtonPressedEventHandler(this.buttonEdit_ButtonClick);
            }
        }

        /// <summary>
        /// Not forced, so moving focus from the grid into the floating list view keeps the panel
        /// open.
        /// </summary>
        private void gridControl_Leave(object sender, EventArgs e)
        {
            this.HideSelector(false);
        }

        /// <summary>
        /// Forced hide whenever focus moves off this selector's column, wherever focus lands.
        /// </summary>
        void gridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            if (e.PrevFocusedColumn == this.gridColumn)
            {
                this.HideSelector(true);
            }
        }

        private void matterListView_ShowContextMenu(object sender, ContextMenuEventArgs e)
        {
        }

        /// <summary>
        /// Counterpart of gridView_ShownEditor. baseEdit keeps the old editor until the next
        /// ShownEditor replaces it.
        /// </summary>
        void gridView_HiddenEditor(object sender, EventArgs e)
        {
            //if column is not focused, return
            if (this.gridView.FocusedColumn != this.gridColumn)
            {
                return;
            }

            //free button event
            if (this.baseEdit != null && this.baseEdit is ButtonEdit)
            {
                ((ButtonEdit)this.baseEdit).ButtonClick -= this.columnButtonClickHandler;
            }
        }

        void gridView_ShownEditor(object sender, EventArgs e)
        {
            //if column if not focused, return
            if (this.gridView.FocusedColumn != this.gridColumn)
            {
                return;
            }

            //get activee editor
            this.baseEdit = ((ColumnView)sender).ActiveEditor;

            //add handler if baseEdit = buttonEdit
            if (this.baseEdit != null && this.baseEdit is ButtonEdit)
            {
                ((ButtonEdit)this.baseEdit).ButtonClick += this.columnButtonClickHandler;
            }
        }

        /// <summary>
        /// Handler for the button of the grid's in-place editor; it opens the panel through Show.
        /// </summary>
        void ItemSelector_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.Show();
        }

        void buttonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.ShowSelector();
        }

        /// <summary>
        /// Selecting all once an item is chosen lets the next typing replace the chosen item's
        /// text.
        /// </summary>
        void buttonEdit_Click(object sender, EventArgs e)
        {
            //if some selection has been made
            if (this.selectedItem != null)
            {
                //select all text
                ((BaseEdit)sender).SelectAll();
            }
        }

        /// <summary>
        /// A double-click selects the text as a single click does, then opens the selector.
        /// </summary>
        void buttonEdit_DoubleClick(object sender, EventArgs e)
        {
            //if some selection has been made
            if (this.selectedItem != null)
            {
                //select all text
                ((BaseEdit)sender).SelectAll();
            }
            this.ShowSelector();
        }
        /// <summary>
        /// Also hooked to the repository item's Leave. It is not forced, so focus moving into the
        /// list view keeps the panel visible.
        /// </summary>
        void buttonEdit_Leave(object sender, EventArgs e)
        {
            this.HideSelector(false);
        }

        /// <summary>
        /// The test passes printable keys and any key whose code shares bits with Keys.Delete (46).
        /// For example, Back is 8, a control character, but 8 &amp; 46 = 8, so it passes. Resetting
        /// the font removes the bold underline that marks a committed item, because the text is now
        /// being edited.
        /// </summary>
        void buttonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (!char.IsControl((char)e.KeyValue) || (e.KeyCode & Keys.Delete) > 0)
            {
                //reset font to regular
                ((BaseEdit)sender).Properties.Appearance.Font = new Font(((BaseEdit)sender).Properties.Appearance.Font, FontStyle.Regular);

                //if text is empty, fire commit selection event.
                if ((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) && string.IsNullOrEmpty(this.buttonEdit.Text))
                {
                    // Clearing the text with Back or Delete commits null, so the owner learns that
                    // the selection was removed.
                    this.selectedItem = null;
                    this.CommitItemSelection(null);
                }
            }
        }
        void buttonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        void buttonEdit_Validated(object sender, EventArgs e)
        {
            if (this.selectedItem != null)
            {
                int result = String.Compare(this.buttonEdit.Text, this.selectedItem.ToString());
            }
        }
        #endregion

        #region Support for MRU selectors
        /// <summary>
        /// Mark initial MRU selected items.
        /// </summary>
        /// <param name="mruItems"></param>
        protected void InitializeMRU(IEnumerable<TItem> mruItems)
        {
            // Initial items are appended without a duplicate check, whereas later additions check
            // Contains first.
            foreach (TItem item in mruItems)
            {
                this.usedItems.Add(item);
            }

            // Applies only to a selector built on a ButtonEdit that is also a LookUpEdit. The MRU
            // list then becomes that lookup's item list.
            if (this.buttonEdit != null && this.buttonEdit is LookUpEdit)
            {
                LookUpEdit lookup = (LookUpEdit)this.buttonEdit;
                lookup.Properties.DataSource = this.usedItems;
                //if the edit value is data bound, hook its formatting
                if (lookup.DataBindings["EditValue"] != null)
                {
                    // Hooking the binding's Format lets values arriving from the data source join
                    // the MRU list.
                    lookup.DataBindings["EditValue"].Format += mruLookUpEdit_Format;
                }
                lookup.Validated += mruLookUpEdit_Validated;
            }
        }

        /// <summary>
        /// A non-null bound value is added to the list once, and the text is styled bold and
        /// underlined as OnItemSelectionCommitted styles a committed item. A null value leaves the
        /// list and font unchanged.
        /// </summary>
        void mruLookUpEdit_Format(object sender, ConvertEventArgs e)
        {
            if (e.Value != null)
            {
                if (!this.usedItems.Contains((TItem)e.Value))
                {
                    this.usedItems.Add((TItem)e.Value);
                }
                AppearanceObject ap = this.buttonEdit.Properties.Appearance;
                ap.Font = new Font(ap.Font, FontStyle.Bold | FontStyle.Underline);
            }
        }

        /// <summary>
        /// Leaving the lookup commits whatever value it holds, including null, unless ReadOnly is
        /// true.
        /// </summary>
        void mruLookUpEdit_Validated(object sender, EventArgs e)
        {
            if (!this.ReadOnly)
            {
                LookUpEdit lookup = (LookUpEdit)this.buttonEdit;
                this.CommitItemSelection(lookup.EditValue);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Checks the repository item first, then the button edit, then the grid column. A selector
        /// built only on a lookup or search lookup edit reports false.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (this.repositoryItem != null)
                {
                    return this.repositoryItem.ReadOnly;
                }
                else if (this.buttonEdit != null)
                {
                    return this.buttonEdit.Properties.ReadOnly;
                }
                return this.gridColumn != null && this.gridColumn.ReadOnly;
            }
        }
        public bool ParseOnLostFocus
        {
            get
            {
                return this.parseOnLostFocus;
            }
            set
            {
                this.parseOnLostFocus = value;
            }
        }
        #endregion

        #region Implementation of GridEdit
        private void ShowSelector()
        {
            ShowMatterSelector(DockVisibility.Visible);
        }

        /// <summary>
        /// Steps in order: return if read-only, create the list view once, let ShowingSelector
        /// cancel, show or activate the view in the named workspace, then return focus to the grid.
        /// </summary>
        private void ShowMatterSelector(DockVisibility initialVisibility)
        {
            if (this.ReadOnly)
            {
                return;
            }

            //if selector is new, create it
            if (this.itemListView == null)
            {
                // The view is fixed to single selection, and its Leave and commit events are wired
                // once for each newly created view.
                this.itemListView = this.CreateItemListView();
                this.itemListView.ListViewMode = ListViewModes.Single;
                this.itemListView.Leave += new EventHandler(this.itemListView_Leave);
                this.itemListView.ItemSelectionCommit += new EventHandler<SelectEventArgs>(this.selector_EntitySelectionCommit);
                this.itemListView.ShowContextMenu += new EventHandler<ContextMenuEventArgs>(this.matterListView_ShowContextMenu);
            }

            //fire showing seletor event and allow the recipient to cancel if necessary
            CancelEventArgs evArgs = new CancelEventArgs();
            this.OnShowingSelector(evArgs);
            if (evArgs.Cancel)
            {
                return;
            }

            // A workspace with this name must be registered in WorkItem. WorkItem is injected as a
            // service dependency, so it stays null unless the object is built through
            // ObjectBuilder.
            IWorkspace proxyClientContextMRUWorkspace = this.WorkItem.Workspaces["MultitaskingContextWorkspace"];
            // Size is taken from the list view only on the first show; later shows reuse the same
            // settings.
            if (matterDockPanelInfo == null)
            {
                matterDockPanelInfo = this.GetDockingSmartPartInfo();
                matterDockPanelInfo.Width = this.itemListView.Width;
                matterDockPanelInfo.Height = this.itemListView.Height;
            }
            // A view not yet in the workspace is shown floating. A view already there is activated
            // instead of being added a second time.
            if (!proxyClientContextMRUWorkspace.SmartParts.Contains(this.itemListView))
            {
                matterDockPanelInfo.Visiblity = DockVisibility.Visible;
                matterDockPanelInfo.AllowFloating = true;
                matterDockPanelInfo.DockingStyle = DockingStyle.Float;
                proxyClientContextMRUWorkspace.Show(this.itemListView, matterDockPanelInfo);
                // When the workspace closes the list view, the selector forgets it and removes it
                // from the work item, so the next show calls CreateItemListView again.
                proxyClientContextMRUWorkspace.SmartPartClosing += delegate (object sender, WorkspaceCancelEventArgs closingEventArgs)
                {
                    if (closingEventArgs.SmartPart == this.itemListView)
                    {
                        this.isSelectorShowing = false;
                        this.WorkItem.SmartParts.Remove(this.itemListView);
                        this.itemListView = null;
                    }
                };
            }
            else
            {
                proxyClientContextMRUWorkspace.Activate(this.itemListView);
            }
            this.isSelectorShowing = true;

            //show grid editor and select the control
            if (this.gridView != null)
            {
                // After the floating panel appears, focus returns to the grid. The active editor
                // is reopened when there is one; otherwise the grid view itself gets focus.
                if (this.gridView.ActiveEditor != null)
                {
                    this.gridView.ShowEditor();
                }
                else
                {
                    this.gridView.Focus();
                }
            }
        }

        /// <summary>
        /// Callers pass true for explicit hides (Hide and a column change) and false for focus-loss
        /// events. For example, when the grid loses focus to the list view,
        /// itemListView.ContainsFocus is true, so a non-forced call leaves the panel visible.
        /// </summary>
        void HideSelector(bool forced)
        {
            //return if selector is null
            if (this.itemListView == null)
            {
                return;
            }

            //return if selector wasn't showing
            if (!this.isSelectorShowing)
            {
                return;
            }

            //grid focus
            bool isControlFocused = ((this.buttonEdit != null) && this.buttonEdit.ContainsFocus)
                || ((this.gridControl != null) && this.gridControl.ContainsFocus);
            //if process is forced or parent or selected doesn't contain focus, hide control
            if (forced || (!isControlFocused && !this.itemListView.ContainsFocus))
            {
                IWorkspace proxyClientContextMRUWorkspace = this.WorkItem.Workspaces["MultitaskingContextWorkspace"];
                if (proxyClientContextMRUWorkspace == null)
                {
                    return;
                }
                // Only a view still in the workspace is hidden, and isSelectorShowing is cleared
                // only in that case.
                if (proxyClientContextMRUWorkspace.SmartParts.Contains(this.itemListView))
                {
                    proxyClientContextMRUWorkspace.Hide(this.itemListView);
                    this.isSelectorShowing = false;
                }
            }
        }

        void itemListView_Leave(object sender, EventArgs e)
        {
            this.HideSelector(false);
        }

        void itemListView_Closed(object sender, EventArgs e)
        {
            this.HideSelector(true);
        }

        /// <summary>
        /// More than one selected item goes to the batch commit. One item, no items or a null array
        /// go to the single commit with SelectedItem, which is also remembered for the click
        /// handlers.
        /// </summary>
        void selector_EntitySelectionCommit(object sender, SelectEventArgs e)
        {
            if (e.SelectedItems != null && e.SelectedItems.Count() > 1)
            {
                this.CommitItemsSelection(e.SelectedItems);
            }
            else
            {
                this.selectedItem = e.SelectedItem;
                this.CommitItemSelection(this.selectedItem);
            }
        }

        /// <summary>
        /// Each item is converted and offered to ItemSelectionCommitting in turn. A cancel on any
        /// item aborts the whole batch before MultipleSelectionsCommitted and before the hide. The
        /// committed event receives the array as passed in, not the converted values.
        /// </summary>
        void CommitItemsSelection(object[] selectedItems)
        {
            // Shares the flag with CommitItemSelection, so neither commit can start while the
            // other is running.
            if (this._inCommitItemSelection)
            {
                return;
            }

            try
            {
                this._inCommitItemSelection = true;

                foreach (object selectedItem in selectedItems)
                {
                    //convert the item
                    object itemToCommit = selectedItem;
                    ConvertItemEventArgs convertEventArgs = new ConvertItemEventArgs(itemToCommit);
                    this.OnConvertSelectedItem(convertEventArgs);
                    if (convertEventArgs.Handled)
                    {
                        itemToCommit = convertEventArgs.Value;
                    }

                    //allow the recipient to cancel selection
                    SelectEventArgs eventArgs = new SelectEventArgs(itemToCommit);
                    this.OnItemSelectionCommitting(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }
                this.OnItemsSelectionCommitted(selectedItems);

                this.Hide();
            }
            finally
            {
                this._inCommitItemSelection = false;
            }
        }
        /// <summary>
        /// Commits the item to the parent control.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        protected void CommitItemSelection(object selectedItem)
        {
            //return if commit method is already running
            if (this._inCommitItemSelection)
            {
                return;
            }

            try
            {
                // The flag also blocks commits started by handlers of the events raised below
                // while this call is still running.
                this._inCommitItemSelection = true;

                //convert value
                ConvertItemEventArgs convertEventArgs = new ConvertItemEventArgs(selectedItem);
                this.OnConvertSelectedItem(convertEventArgs);
                // A ConvertSelectedItem handler replaces the value only when it sets Handled;
                // otherwise the original item goes on unchanged.
                if (convertEventArgs.Handled)
                {
                    selectedItem = convertEventArgs.Value;
                }

                //allow the recipient to cancel selection
                SelectEventArgs eventArgs = new SelectEventArgs(selectedItem);
                this.OnItemSelectionCommitting(eventArgs);
                if (eventArgs.Cancel)
                {
                    return;
                }

                // if grid edit
                if (this.gridControl != null)
                {
                    // The panel is hidden first, then the column is refocused and its editor
                    // reopened, so the value can be written into the current row and posted.
                    // ItemSelectionCommitted is raised only when an editor could be opened.
                    this.Hide();
                    this.gridView.FocusedColumn = this.gridColumn;
                    this.gridView.ShowEditor();
                    if (this.gridView.ActiveEditor != null)
                    {
                        this.gridView.ActiveEditor.EditValue = selectedItem;
                        this.gridView.PostEditor();
                        this.OnItemSelectionCommitted(selectedItem);
                    }
                    this.gridView.PostEditor();
                }
                else if (this.buttonEdit != null)
                {
                    // The button edit path writes the value before raising the committed event, so
                    // handlers already see the updated edit. Hosts that are neither grid nor
                    // button edit only get the event and the hide.
                    this.buttonEdit.EditValue = selectedItem;
                    this.OnItemSelectionCommitted(selectedItem);
                    this.Hide();
                }
                else
                {
                    this.OnItemSelectionCommitted(selectedItem);
                    this.Hide();
                }
            }
            finally
            {
                this._inCommitItemSelection = false;
            }
        }

        protected virtual void OnConvertSelectedItem(ConvertItemEventArgs args)
        {
            if (this.ConvertSelectedItem != null)
            {
                this.ConvertSelectedItem(this, args);
            }
        }

        /// <summary>
        /// The panel floats and cannot be docked to any side. Its closing handler cancels every
        /// close request of the dock panel. Override this method to change that behaviour.
        /// </summary>
        protected virtual DockingSmartPartInfo GetDockingSmartPartInfo()
        {
            return new DockingSmartPartInfo(this.ItemSelectorTitle, DockingStyle.Float)
            {
                ShowAutoHideButton = true,
                ShowCloseButton = true,
                AllowDockBottom = false,
                AllowDockFill = false,
                AllowDockLeft = false,
                AllowDockRight = false,
                AllowDockTop = false,
                Visiblity = DockVisibility.Visible,
                ClosingEventHandler = delegate (object csender, DockPanelCancelEventArgs ce)
                {
                    ce.Cancel = true;
                }
            };
        }

        protected virtual void OnShowingSelector(CancelEventArgs e)
        {
            if (this.ShowingSelector != null)
            {
                this.ShowingSelector(this, e);
            }
        }
        /// <summary>
        /// Fires when item is selected and just before it is to be committed in parent.
        /// This event can be canceled and the CommitItemSelection method is not perfromed.
        /// </summary>
        protected virtual void OnItemSelectionCommitting(SelectEventArgs e)
        {
            if (_inItemSelectionCommitting)
            {
                return;
            }

            try
            {
                // A handler sets Cancel on the arguments to stop the commit; the calling commit
                // method checks it after this method returns.
                if (this.ItemSelectionCommitting != null)
                {
                    this.ItemSelectionCommitting(this, e);
                }

            }
            finally
            {
                _inItemSelectionCommitting = false;
            }
        }

        /// <summary>
        /// Fires when item is selected and the CommitItemSelection method has been performed.
        /// </summary>
        protected virtual void OnItemSelectionCommitted(object selectedItem)
        {
            // Keeps a committed handler from triggering another committed notification while this
            // one is running.
            if (_inItemSelectionCommitted)
            {
                return;
            }

            try
            {
                _inItemSelectionCommitted = true;

                if (this.ItemSelectionCommitted != null)
                {
                    this.ItemSelectionCommitted(this, new SelectEventArgs(selectedItem));
                }

                //add selected item to recently used items
                if (selectedItem != null && selectedItem != DBNull.Value && this.buttonEdit != null)
                {
                    AppearanceObject ap = this.buttonEdit.Properties.Appearance;
                    ap.Font = new Font(ap.Font, FontStyle.Bold | FontStyle.Underline);
                    if (!this.usedItems.Contains((TItem)selectedItem))
                    {
                        this.usedItems.Add((TItem)selectedItem);
                    }
                }
            }
            finally
            {
                _inItemSelectionCommitted = false;
            }
        }

        /// <summary>
        /// Uses the same flag as OnItemSelectionCommitted, so single and multiple committed
        /// notifications cannot nest inside each other.
        /// </summary>
        private void OnItemsSelectionCommitted(object[] selectedItems)
        {
            if (_inItemSelectionCommitted)
            {
                return;
            }

            try
            {
                _inItemSelectionCommitted = true;

                if (this.MultipleSelectionsCommitted != null)
                {
                    this.MultipleSelectionsCommitted(this, new SelectEventArgs(selectedItems));
                }
            }
            finally
            {
                _inItemSelectionCommitted = false;
            }
        }
        /// <summary>
        /// These events are raised with the selector as sender, after the host editor's own event
        /// has passed through the shared handlers.
        /// </summary>
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Raises ParseEditValue event.
        /// </summary>
        /// <param name="e">Holds event arguments.</param>
        protected virtual void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            if (this.ParseEditValue != null)
            {
                this.ParseEditValue(this, e);
            }
        }

        /// <summary>
        /// Raises FormatEditValue event.
        /// </summary>
        /// <param name="e">Holds event arguments.</param>
        protected virtual void OnFormatEditValue(ConvertEditValueEventArgs e)
        {
            if (this.FormatEditValue != null)
            {
                this.FormatEditValue(this, e);
            }
        }

        /// <summary>
        /// Raises EditValueChanged event.
        /// </summary>
        /// <param name="e">Holds event arguments.</param>
        protected virtual void OnEditValueChanged(EventArgs e)
        {
            if (this.EditValueChanged != null)
            {
                this.EditValueChanged(this, e);
            }
        }

        /// <summary>
        /// Records the host's current value and clears its error, then lets ParseEditValue handlers
        /// convert the text. Exceptions from those handlers become the host's ErrorText. A commit
        /// follows when a handler sets Handled and the value changed.
        /// </summary>
        private void selectorEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //prevent from reentrancy, because ErrorText is set
            if ((this.parseOnLostFocus == false) || inParsingEditor)
                return;

            inParsingEditor = true;
            try
            {
                object oldValue = null;
                if (buttonEdit != null)
                {
                    oldValue = this.buttonEdit.EditValue;
                    buttonEdit.ErrorText = null;
                }
                else if (searchLookUpEdit != null)
                {
                    oldValue = this.searchLookUpEdit.EditValue;
                    searchLookUpEdit.ErrorText = null;
                }
                else if (gridView != null)
                {
                    // Grid hosts without an open editor skip parsing entirely, and the finally
                    // block still clears the flag.
                    if (gridView.ActiveEditor == null)
                        return;
                    oldValue = this.gridView.ActiveEditor.EditValue;
                    gridView.ActiveEditor.ErrorText = null;
                }
                try
                {
                    this.OnParseEditValue(e);
                }
                catch (Exception exc)
                {
                    // Exceptions become error text only for button edit and search lookup hosts.
                    // All other hosts see the exception rethrown.
                    if (buttonEdit != null)
                    {
                        buttonEdit.ErrorText = exc.Message;
                    }
                    else if (searchLookUpEdit != null)
                    {
                        searchLookUpEdit.ErrorText = exc.Message;
                    }
                    else
                    {
                        throw;
                    }
                }
                // != on object compares references. A new object equal in content to the old
                // value, or any boxed value, therefore counts as changed and is committed. A
                // handled parse that returns the same instance does not commit.
                if (e.Handled && (oldValue != e.Value))
                {
                    this.CommitItemSelection(e.Value);
                }
            }
            finally
            {
                inParsingEditor = false;
            }
        }

        /// <summary>
        /// Pass-throughs that let owners subscribe once on the selector instead of on each host
        /// editor.
        /// </summary>
        private void selectorEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            this.OnFormatEditValue(e);
        }

        private void selectorEdit_EditValueChanged(object sender, EventArgs e)
        {
            this.OnEditValueChanged(e);
        }

        /// <summary>
        /// Override this method to create the item list view
        /// </summary>
        /// <returns></returns>
        protected abstract IItemListView CreateItemListView();

        /// <summary>
        /// A view returned here is installed by OnBuiltUp as the grid inside the search popup.
        /// </summary>
        protected virtual GridView CreateSearchLookUpEditView()
        {
            return null;
        }

        /// <summary>
        /// Paging callback used by ItemSelectorListServer. The keyword is the text taken from the
        /// popup filter, or null when there is no filter. The default returns no rows.
        /// </summary>
        protected virtual TItem[] FindItems(string keyword, int pageIndex, int pageSize)
        {
            return new TItem[] { };
        }

        /// <summary>
        /// Total for the same keyword. The list server caches this result until Apply changes the
        /// keyword.
        /// </summary>
        protected virtual int GetTotalCount(string keyword)
        {
            return 0;
        }

        protected abstract string ItemSelectorTitle { get; }

        /// <summary>
        /// Created empty by Construct and only assigned there. It is bound as a search lookup's
        /// data source before the first popup opens.
        /// </summary>
        public IList<TItem> InitialValues { get; private set; }

        /// <summary>
        /// Supplies each item's key to the list server, which uses it to identify rows.
        /// </summary>
        public abstract object GetKey(TItem item);

        #endregion

        /// <summary>
        /// Reduces a filter criterion to a single search text. Contains yields its second operand's
        /// value, Like its right operand's value, and a group its first operand's result; other
        /// function and binary operators yield null. For example, Contains([Name], 'abc') yields
        /// "abc", and a group (A Or B) yields whatever A yields.
        /// </summary>
        private class KeywordVisitor : ICriteriaVisitor<object>
        {
            #region ICriteriaVisitor<object> Members

            public object Visit(FunctionOperator theOperator)
            {
                if (theOperator.OperatorType == FunctionOperatorType.Contains)
                {
                    return theOperator.Operands[1].Accept(this);
                }
                return null;
            }

            public object Visit(OperandValue theOperand)
            {
                return theOperand.Value;
            }

            public object Visit(GroupOperator theOperator)
            {
                return theOperator.Operands[0].Accept(this);
            }

            public object Visit(InOperator theOperator)
            {
                throw new NotImplementedException();
            }

            public object Visit(UnaryOperator theOperator)
            {
                throw new NotImplementedException();
            }

            public object Visit(BinaryOperator theOperator)
            {
                if (theOperator.OperatorType == BinaryOperatorType.Like)
                {
                    return theOperator.RightOperand.Accept(this);
                }
                return null;
            }

            public object Visit(BetweenOperator theOperator)
            {
                throw new NotImplementedException();
            }

            #endregion
        }

        /// <summary>
        /// Server-mode list behind the search popup. Apply stores the keyword from the popup's
        /// filter, GetCount asks the selector for the total, and GetValues asks it for each page.
        /// </summary>
        private class ItemSelectorListServer : AsyncListServer<TItem>
        {
            private ItemSelector<TItem> _selector;
            /// <summary>
            /// Current keyword, set by Apply. _lastUsedKeywords holds the keyword of the last page
            /// fetch and decides whether the count must be refreshed.
            /// </summary>
            private string _keywords;
            private string _lastUsedKeywords;
            private TItem[] result;
            private int count;

            public ItemSelectorListServer(ItemSelector<TItem> selector, string keywords)
            {
                this._selector = selector;
                // Every caller passes lastUsedKeyword at a moment when it is null, so a new server
                // starts unfiltered until Apply runs.
                this._keywords = keywords;
            }

            protected override object GetKey(TItem item)
            {
                return this._selector.GetKey(item);
            }

            /// <summary>
            /// Each requested page is fetched for the current keyword and page index.
            /// </summary>
            protected override TItem[] GetValues(int pageIndex, int pageSize)
            {
                this.result = this._selector.FindItems(this._keywords, pageIndex, pageSize);
                this._lastUsedKeywords = this._keywords;
                return this.result;
            }

            protected override int GetCount()
            {
                // Example: Apply sets "ab" while _lastUsedKeywords is null, so GetTotalCount("ab")
                // runs. A page fetch then sets _lastUsedKeywords to "ab", and later counts reuse
                // the cached number until Apply changes the keyword.
                if (this._lastUsedKeywords == null || this._lastUsedKeywords != this._keywords)
                {
                    this.count = this._selector.GetTotalCount(this._keywords);
                }
                return this.count;
            }

            protected override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo)
            {
                if (filterCriteria != null)
                {
                    KeywordVisitor visitor = new KeywordVisitor();
                    // The visitor's result is cast to string, so the filter's operand value must
                    // be a string or null.
                    this._keywords = (string)filterCriteria.Accept(visitor);
                }
                else
                {
                    this._keywords = null;
                }
            }
        }
    }
}
