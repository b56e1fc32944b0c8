/*
 * Implements an "Advanced" search tab in which the user picks a searchable category and builds
 * rows of field, match-type and term controls, which are turned into a query string in an editable
 * text box. Initialise stores the outer search box, loads the categories into the category combo
 * and wires the Add button and the Enter key on the query box. The first row is added when the
 * control's handle is created. Choosing a category refills every row's field list, and edits to a
 * row's term rebuild the query through Display. All these steps share _termControlItems, whose
 * order sets both the on-screen layout and the order of the OR clauses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using CMS.Business.Util;
using CMS.Business.Search;
using CMS.Util;

namespace CMS.Ui.Forms
{
    public class SearchOptionsPanel : ASearchTab
    {
        #region private [members]

        /// <summary>
        /// Outer search box handed in by Initialise and null until then. Enter copies the query
        /// text into it and calls its DoSearch.
        /// </summary>
        private ISearchTextBox _searchTextBox = null;

        /// <summary>
        /// Category combo. Its selected SearchableEntityComboItem supplies each row's field list,
        /// the TYPE clause in Display and the single result of SelectedEntities.
        /// </summary>
        private ComboBox _cboEntities;
        private Label label3;
        private Panel panel2;
        private GroupBox gbTerms;
        private Button _btnAdd;
        /// <summary>
        /// Host panel for the term-row controls created at runtime. Clear and OnRemoveTermClick
        /// take row controls off this panel, not off the form.
        /// </summary>
        private Panel _pnlTerms;
        /// <summary>
        /// Shows the generated query and can be edited by hand. Each Display call overwrites it,
        /// and Enter sends its current text as it stands.
        /// </summary>
        private TextBox _txtSearch;
        private Label _lblSearchText;
        /// <summary>
        /// The three column labels _lblFields, _lblSearchFor and _lblTerms give the X, Y and width
        /// of the first row's controls. Later rows take X from row one and Y from the last row.
        /// </summary>
        private Label _lblFields;
        private Label _lblSearchFor;
        private Label _lblTerms;

        //combo, remove
        private List<TermControlCollection> _termControlItems = new List<TermControlCollection>();
        private IContainer components = null;
        private Panel panel3;
        private Panel _topPanel;
        #endregion

        #region ctors
        /// <summary>
        /// Builds only the designer controls. Categories and event handlers are added by
        /// Initialise, and term rows are added once the handle exists.
        /// </summary>
        public SearchOptionsPanel()
        {
            InitializeComponent();
        }
        #endregion
        #region public [properties]
        public override PluginType PluginType
        {
            get { return PluginType.PrimaryCoreProduct; }
        }

        #region Initialise

        /// <summary>
        /// Each call stores the box and runs CustomInitializeComponent again. A second call
        /// therefore appends every category to the combo again and attaches each handler a second
        /// time.
        /// </summary>
        public override void Initialise(ISearchTextBox searchTextBox)
        {
            _searchTextBox = searchTextBox;
            CustomInitializeComponent();
        }

        #endregion

        public override ICollection<SearchableEntityInfo> SelectedEntities
        {
            get 
            {
                // A hidden tab reports no entity, so a search that reads this tab while it is not
                // shown gets an empty collection rather than the last choice.
                if (Visible == false)
                {
                    //Hidden should always return an empty collection
                    return new List<SearchableEntityInfo>(0);
                }

                SearchableEntityComboItem selItem = _cboEntities.SelectedItem as SearchableEntityComboItem;
                if (selItem == null)
                {
                    return new List<SearchableEntityInfo>(0);
                }

                // Returns at most one entity, because the category combo is single-select.
                return new List<SearchableEntityInfo>() { selItem.SearchEntity };
            }
        }

        public override ICollection<SearchableAttributeInfo> SelectedAttributes
        {
            get 
            {
                // Yields one attribute per row whose field combo has a selection, in row order.
                // The term text is not checked here, so a row with a field but no term still
                // counts. Two rows with the same field give two entries.
                List<SearchableAttributeInfo> selectedAttributes = new List<SearchableAttributeInfo>();

                if (Visible == false)
                {
                    //Hidden should always return empty
                    return selectedAttributes;
                }

                foreach (TermControlCollection termControls in _termControlItems)
                {
                    if (termControls != null && termControls.FieldsCombo != null &&
                        termControls.FieldsCombo.SelectedItem != null)
                    {
                        SearchableAttributeInfoComboItem attrItem = termControls.FieldsCombo.SelectedItem as SearchableAttributeInfoComboItem;
                        if (attrItem != null)
                        {
                            selectedAttributes.Add(attrItem.AttributeInfo);
                        }
                    }
                }

                return selectedAttributes;
            }
        }

        public override string TabName
        {
            get { return "Advanced"; }
        }

        public override bool PanelEnabled
        {
            get { return true; }
        }

        public override string TabTooltip
        {
            get { return "Advanced search to allow specific searches to be defined"; }
        }

        public override string PluginId
        {
            get { return "adv"; }
        }
        #endregion

        #region SetSearch

        /// <summary>
        /// Incoming search text is ignored by this tab. Its query text comes only from Display
        /// building it out of the row controls.
        /// </summary>
        public override void SetSearch(string searchText)
        {
        }

        #endregion

        #region Clear

        public override void Clear()
        {
            try
            {
                // Clearing the selection may fire OnEntityTypeSelectedIndexChanged. That handler
                // returns at once on a null item, so the rows are not refilled here.
                _cboEntities.SelectedItem = null;

                foreach (TermControlCollection termControls in _termControlItems)
                {
                    _pnlTerms.Controls.Remove(termControls.AppendTypeCombo);
                    _pnlTerms.Controls.Remove(termControls.FieldsCombo);
                    _pnlTerms.Controls.Remove(termControls.TermCombo);
                    _pnlTerms.Controls.Remove(termControls.RemoveButton);
                }
                // The list is emptied only after each row's four controls have been taken off
                // _pnlTerms. The controls are found through this list, so the order matters.
                _termControlItems.Clear();
                _txtSearch.Text = string.Empty;

                // Adds one fresh row. Because the list is now empty, the position getters fall
                // back to the label positions, so the row lands in the first-row slot.
                OnAddTermClick(this, new EventArgs());
            }
            catch(Exception err)
            {
                // Any exception is logged and swallowed, which can leave the panel part-cleared.
                CMSLogger.Logger.Error(err);
            }
        }
        #endregion


        #region private [methods]
        #region MoveAddTermButton

        /// <summary>
        /// Puts the Add button 5 px below the last row's field combo, at the same X. For example, a
        /// combo at Y 22 with height 21 puts the button at Y 48. With no rows, the button keeps its
        /// current place.
        /// </summary>
        private void MoveAddTermButton()
        {
            if (this._termControlItems.Count == 0)
            {
                return;
            }

            //dynamically moves the add button to the bottom of the relevant              
            TermControlCollection controlItem = this._termControlItems[this._termControlItems.Count - 1];
            if (controlItem == null)
            {
                return;
            }
            _btnAdd.Location =  new Point(controlItem.FieldsCombo.Location.X, 
                                          controlItem.FieldsCombo.Location.Y + controlItem.FieldsCombo.Height + 5);
        }
        #endregion

        #region OnHandleCreated

        /// <summary>
        /// Adds the first term row once a window handle exists. WinForms raises this each time the
        /// handle is created, so a recreated handle adds one more row.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.OnAddTermClick(this, new EventArgs());
        }
        #endregion

        #region OnEntityTypeSelectedIndexChanged

        /// <summary>
        /// Runs when the category changes. It empties the field and term item lists of every row,
        /// renames the group box after the category and refills each row's field combo with the
        /// category's fields. Because the item lists are cleared, any field chosen before is
        /// dropped, and the rebuilt query carries no term clauses until fields are picked again.
        /// </summary>
        private void OnEntityTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox entityTypeCombo = sender as ComboBox;
            if (entityTypeCombo == null)
            {
                return;
            }

            SearchableEntityComboItem item = entityTypeCombo.SelectedItem as SearchableEntityComboItem;
            if (item == null)
            {
                return;
            }

            try
            {
                foreach (TermControlCollection ctrlCollection in this._termControlItems)
                {
                    ctrlCollection.FieldsCombo.Items.Clear();
                    ctrlCollection.TermCombo.Items.Clear();
                }

                gbTerms.Text = item.SearchEntity.DisplayName;

                foreach (TermControlCollection ctrlCollection in this._termControlItems)
                {
                    // Field combos start disabled when a row is added before any category is
                    // chosen. They are enabled here as soon as a category supplies fields.
                    ctrlCollection.FieldsCombo.Enabled = true;
                    //setting a reference to this control collection always, only appropriate one will have data put in it
                    ctrlCollection.TermCombo.Tag = ctrlCollection;
                    ctrlCollection.FieldsCombo.Tag = ctrlCollection;

                    foreach (SearchableAttributeInfo entityField in item.SearchEntity.Fields)
                    {
                        ctrlCollection.FieldsCombo.Items.Add(new SearchableAttributeInfoComboItem(entityField));
                    }
                }

                // Rebuilds the query so it shows the new TYPE value at once.
                Display();
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
            }
        }
        #endregion

        #region Display

        /// <summary>
        /// Rebuilds the query text from the current controls. TYPE comes first, then each fixed
        /// additional field joined with PadddedAnd, then, if any row is complete, PadddedAnd and
        /// one bracket group holding each complete row in its own brackets, joined with PadddedOr.
        /// For example, rows (Name, ALL_WORDS, "John") and (City, ANY_WORDS, "") give Add TYPE,
        /// PadddedAnd, OpenBracket, OpenBracket, Add Name John, CloseBracket, CloseBracket. The
        /// City row is skipped because its term is empty.
        /// </summary>
        private void Display()
        {
            try
            {
                // With no category selected, the query text is left unchanged.
                SearchableEntityComboItem selectedEntity = _cboEntities.SelectedItem as SearchableEntityComboItem;
                if (selectedEntity == null)
                {
                    return;
                }

                // A new parser on each call means the text is always regenerated from scratch, so
                // hand edits in _txtSearch are lost on the next rebuild.
                SearchTextParser stringParser = new SearchTextParser();
                // The category's search type is always the first clause and uses ANY_WORDS.
                stringParser.Add("TYPE", selectedEntity.SearchEntity.SearchType, SearchFieldsAppendType.ANY_WORDS);

                //add the explicit additional parts here
                if (selectedEntity.SearchEntity.AdditionalSearchFields != null)
                {
                    foreach (SearchableAttributeInfo attrInfo in selectedEntity.SearchEntity.AdditionalSearchFields)
                    {
                        stringParser.PadddedAnd();
                        // Additional fields carry fixed values from the category itself, not from
                        // the user, and are matched as exact phrases.
                        stringParser.Add(attrInfo.SearchName, attrInfo.Value, SearchFieldsAppendType.EXACT_PHRASE);
                    }
                }

                // This pre-scan decides whether the outer group is needed, so PadddedAnd and the
                // outer brackets are emitted only when at least one row will produce a clause. A
                // row counts only when both its field and its term text are set.
                bool hasBracketed = false;
                foreach (TermControlCollection termControls in this._termControlItems)
                {
                    SearchableAttributeInfoComboItem attrItem = termControls.FieldsCombo.SelectedItem as SearchableAttributeInfoComboItem;
                    if (attrItem != null && !string.IsNullOrEmpty(termControls.TermCombo.Text))
                    {
                        //We need to check every term, if they are set and actually have data
                        hasBracketed = true;
                        break;
                    }
                }

                if (hasBracketed)
                {
                    stringParser.PadddedAnd();
                    stringParser.OpenBracket();
                }

                // Counts the clauses emitted so far, so PadddedOr goes between row clauses and
                // never before the first one.
                int termsOutput = 0;
                foreach (TermControlCollection termControls in this._termControlItems)
                {
                    SearchableAttributeInfoComboItem attrItem = termControls.FieldsCombo.SelectedItem as SearchableAttributeInfoComboItem;
                    if (attrItem == null || string.IsNullOrEmpty(termControls.TermCombo.Text))
                    {
                        continue;
                    }

                    if (termsOutput != 0)
                    {
                        stringParser.PadddedOr();
                    }

                    stringParser.OpenBracket();

                    // The match type chosen on the row. OnAddTermClick sets it to index 0,
                    // ALL_WORDS, when the row is created.
                    AppendTypeComboItem appendItem = termControls.AppendTypeCombo.SelectedItem as AppendTypeComboItem;

                    stringParser.Add(attrItem.AttributeInfo.SearchName, termControls.TermCombo.Text, appendItem.AppendType);
                    termsOutput++;

                    //close the term i.e. name like John
                    stringParser.CloseBracket();
                }

                if (hasBracketed)
                {
                    stringParser.CloseBracket();
                }

                // Reached only on success. On an exception, the error is logged and the previous
                // query text stays.
                _txtSearch.Text = stringParser.Text;
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
            }
        }
        #endregion

        #region IsLastItemTermEmpty
        /// <summary>
        /// We should have a custom UI control that enforces this prettier.
        /// </summary>
        private bool IsLastTermEmpty()
        {
            // Reads the row at Count-1, so it needs at least one row. On an empty list, the
            // indexer throws ArgumentOutOfRangeException.
            TermControlCollection termCtrlCollection = this._termControlItems[this._termControlItems.Count-1];
            if(termCtrlCollection == null || termCtrlCollection.TermCombo == null)
            {
                return true;
            }

            string text = termCtrlCollection.TermCombo.Text;
            if(string.IsNullOrEmpty(text))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region CustomInitializeComponent

        /// <summary>
        /// Loads the categories from the SearchableEntitiesManager singleton in the order it
        /// returns them, skipping null entries and those with no display name. Adding items does
        /// not change the selection, so the index-changed handler attached first does not fire
        /// during loading.
        /// </summary>
        private void CustomInitializeComponent()
        {
            //load the entities that are searchable by default, and have a displaytext
            SearchableEntitiesCollection entities = CMS.Search.SearchableEntitiesManager.Instance.GetSearchableEntities();

            _cboEntities.SelectedIndexChanged += new EventHandler(OnEntityTypeSelectedIndexChanged);

            foreach(SearchableEntityInfo entityInfo in entities)
            {
                if(entityInfo == null || string.IsNullOrEmpty(entityInfo.DisplayName))
                {
                    continue;
                }

                _cboEntities.Items.Add(new SearchableEntityComboItem(entityInfo));
            }
            _btnAdd.Click += new EventHandler(OnAddTermClick);
            _txtSearch.KeyDown += new KeyEventHandler(OnSearchTextKeyDown);
        }
        #endregion

        #region Position Getters for Term Controls
        /// <summary>
        /// Gets the X location must always be the same. 
        /// IF this were allowed to change it would create extra blank size to the left of the controls
        /// </summary>        
        private int GetSearchForX()
        {
            // The append-type column's X comes from row one when rows exist, otherwise from the
            // Search For label at 228.
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[0].AppendTypeCombo.Location.X;
            }
            return this._lblSearchFor.Location.X;
        }

        /// <summary>
        /// Gets the Y location must be set to the lowest term control on the page.
        /// </summary>        
        private int GetSearchForY()
        {
            if (_termControlItems.Count > 0)
            {
                // The next row sits under the last row. With the label at Y 3 and height 13, the
                // first append combo gets 16 plus 13/2, which is 22. With a 21 px combo, the
                // second row gets 43 plus 6, which is 49.
                return _termControlItems[this._termControlItems.Count - 1].AppendTypeCombo.Location.Y
                    + this._termControlItems[this._termControlItems.Count - 1].AppendTypeCombo.Height;
            }
            return this._lblSearchFor.Location.Y + _lblSearchFor.Height;
        }

        /// <summary>
        /// Gets the X location must always be the same
        /// </summary>        
        private int GetFieldComboX()
        {
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[0].FieldsCombo.Location.X;
            }
            return this._lblFields.Location.X;
        }

        /// <summary>
        /// Gets the Y location must be set to the lowest term control on the page.
        /// </summary>        
        private int GetFieldComboY()
        {
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[this._termControlItems.Count - 1].FieldsCombo.Location.Y
                    + _termControlItems[this._termControlItems.Count - 1].FieldsCombo.Height;
            }

            return this._lblFields.Location.Y + _lblFields.Height;
        }

        /// <summary>
        /// Gets the X location must always be the same
        /// </summary>        
        private int GetTermX()
        {
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[0].TermCombo.Location.X;
            }
            return this._lblTerms.Location.X;
        }

        /// <summary>
        /// Gets the X location must always be the same
        /// </summary>        
        private int GetButtonX()
        {
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[0].RemoveButton.Location.X;
            }
            // With no rows, this falls back to the Term label's X.
            return this._lblTerms.Location.X;
        }

        /// <summary>
        /// Gets the Y location must be set to the lowest term control on the page.
        /// </summary>        
        private int GetTermY()
        {
            if (_termControlItems.Count > 0)
            {
                return _termControlItems[this._termControlItems.Count - 1].TermCombo.Location.Y
                    + _termControlItems[this._termControlItems.Count - 1].TermCombo.Height;
            }

            return this._lblTerms.Location.Y + _lblTerms.Height;
        }
        #endregion

        #region OnFieldComboSelectedIndexChanged

        /// <summary>
        /// Picking a field unlocks the row's match-type and term combos. It does not rebuild the
        /// query; that happens when a term combo loses focus or a key is released in the term.
        /// </summary>
        private void OnFieldComboSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox fieldsCombo = sender as ComboBox;
            if (fieldsCombo == null)
            {
                return;
            }

            TermControlCollection ctrlCol = fieldsCombo.Tag as TermControlCollection;
            if (ctrlCol == null)
            {
                //If we cannot match the source ctrl tag to the right ctrl collection we cant do anything
                return;
            }

            ctrlCol.AppendTypeCombo.Enabled = true;
            ctrlCol.TermCombo.Enabled = true;
        }
        #endregion

        #region OnAddTermClick

        /// <summary>
        /// Builds one term row: a field combo, a match-type combo, an editable term combo and a
        /// Remove button. Each control is positioned with the getters before the new row is added
        /// to _termControlItems, so the getters measure the previous last row. Reversing that order
        /// would place the row on top of itself.
        /// </summary>
        private void OnAddTermClick(object sender, EventArgs e)
        {
            try
            {
                //The search field to search over
                ComboBox lstFields = new ComboBox();
                // The field combo's drop-down is half the panel's width, so long field names can
                // show in full.
                lstFields.DropDownWidth = base.Width / 2;

                //Set a default location for the controls           
                lstFields.Enabled = _cboEntities.SelectedItem != null;
                lstFields.DropDownStyle = ComboBoxStyle.DropDownList;
                // The Y offset adds half the label height, 13/2 = 6 px, so rows are spaced apart.
                lstFields.Location = new Point(GetFieldComboX(), GetFieldComboY() + this._lblFields.Height / 2);
                _pnlTerms.Controls.Add(lstFields);
                lstFields.SelectedIndexChanged += new EventHandler(OnFieldComboSelectedIndexChanged);
                
                // The field combo takes its width from the Fields label, 200 px, so the column
                // matches its header.
                lstFields.Size = new Size(_lblFields.Width, lstFields.Height);

                //The type of concatonating for this term to others, and/or/exactly
                ComboBox lstAppendType = new ComboBox();
                // Stays disabled until a field is chosen in OnFieldComboSelectedIndexChanged.
                lstAppendType.Enabled = false;
                lstAppendType.DropDownStyle = ComboBoxStyle.DropDownList;
                lstAppendType.Items.Add(new AppendTypeComboItem(SearchFieldsAppendType.ALL_WORDS));
                lstAppendType.Items.Add(new AppendTypeComboItem(SearchFieldsAppendType.ANY_WORDS));
                lstAppendType.Items.Add(new AppendTypeComboItem(SearchFieldsAppendType.EXACT_PHRASE));
                lstAppendType.Location = new Point(GetSearchForX(), GetSearchForY() + _lblTerms.Height / 2);
                _pnlTerms.Controls.Add(lstAppendType);
                // Losing focus triggers Display, so a change of match type shows up in the query.
                lstAppendType.LostFocus += new EventHandler(OnTermComboLostFocus);
                lstAppendType.SelectedIndex = 0;
                lstAppendType.Size = new Size(_lblSearchFor.Width, lstAppendType.Height);

                //The search term to enter
                ComboBox txtTerm = new ComboBox();
                // The term combo keeps the default editable style, so free text can be typed. It
                // stays disabled until a field is picked.
                txtTerm.Enabled = false;
                txtTerm.Location = new Point(GetTermX(), GetTermY() + _lblTerms.Height / 2);
                _pnlTerms.Controls.Add(txtTerm);
                txtTerm.LostFocus += new EventHandler(OnTermComboLostFocus);
                // Every key release rebuilds the query; Enter also runs the search.
                txtTerm.KeyUp += new KeyEventHandler(OnTermTextKeyUp);
                txtTerm.Size = new Size(_lblTerms.Width, txtTerm.Height);

                //The remove button
                Button button = new Button();
                button.Text = "Remove";
                // Placed 10 px to the right of the term combo on the same Y. For example, a term
                // combo at X 438 and width 250 puts the button at X 698.
                button.Location = new Point(txtTerm.Location.X + txtTerm.Width + 10, txtTerm.Location.Y);
                _pnlTerms.Controls.Add(button);
                button.Click += new EventHandler(OnRemoveTermClick);

                SearchableEntityComboItem selectedItem = _cboEntities.SelectedItem as SearchableEntityComboItem;

                if (selectedItem != null)
                {
                    // Fields are filled only when a category is already chosen. Otherwise
                    // OnEntityTypeSelectedIndexChanged fills them later.
                    foreach (SearchableAttributeInfo entityField in selectedItem.SearchEntity.Fields)
                    {
                        lstFields.Items.Add(new SearchableAttributeInfoComboItem(entityField));
                    }
                }

                //Wrap them up to make it easier to handle i.e. clearing etc
                TermControlCollection collection = new TermControlCollection(lstFields, txtTerm, lstAppendType, button);
                // The Tags let OnFieldComboSelectedIndexChanged and OnRemoveTermClick find their
                // row.
                lstFields.Tag = collection;
                button.Tag = collection;

                _termControlItems.Add(collection);
                MoveAddTermButton();
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
            }
        }
        #endregion

        /// <summary>
        /// Removes the row that owns the clicked Remove button and rebuilds the query.
        /// </summary>
        private void OnRemoveTermClick(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // The row is found through the button's Tag, which OnAddTermClick sets. A sender
            // without that Tag is ignored.
            TermControlCollection termControls = button != null ? button.Tag as TermControlCollection : null;
            if (termControls == null)
            {
                return;
            }

            try
            {
                _pnlTerms.Controls.Remove(termControls.AppendTypeCombo);
                _pnlTerms.Controls.Remove(termControls.FieldsCombo);
                _pnlTerms.Controls.Remove(termControls.TermCombo);
                _pnlTerms.Controls.Remove(termControls.RemoveButton);
                // Once the row leaves the list, Display and the position getters no longer see it.
                _termControlItems.Remove(termControls);
                // When the last remaining row is removed, the list is empty and the Add button
                // stays where it was.
                MoveAddTermButton();
                Display();
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
            }
        }

        /// <summary>
        /// Sends the text exactly as it stands in the query box, with no rebuild first, so hand
        /// edits are searched as typed.
        /// </summary>
        private void OnSearchTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                //We only handle the enter key
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                _searchTextBox.Text = _txtSearch.Text;
                _searchTextBox.DoSearch();
            }
        }

        /// <summary>
        /// Shared by the match-type and term combos of every row.
        /// </summary>
        private void OnTermComboLostFocus(object sender, EventArgs e)
        {
            Display();
        }

        private void OnTermTextKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                // The query is rebuilt before it is copied, so the search uses the text that was
                // just typed.
                Display();
                _searchTextBox.Text = _txtSearch.Text;
                _searchTextBox.DoSearch();
            }
            else
            {
                Display();
            }
        }

        /// <summary>
        /// Holds the four controls of one row. They are fixed at construction and read by Clear,
        /// Display, the position getters and the remove handler.
        /// </summary>
        private class TermControlCollection
        {
            public ComboBox FieldsCombo { get; private set; }
            public ComboBox TermCombo { get; private set; }
            public ComboBox AppendTypeCombo { get; private set; }
            public Button RemoveButton { get; private set; }

            public TermControlCollection(ComboBox fieldsCombo, ComboBox termCombo, ComboBox appendTypeCombo, Button removeButton)
            {
                this.FieldsCombo = fieldsCombo;
                this.TermCombo = termCombo;
                this.AppendTypeCombo = appendTypeCombo;
                this.RemoveButton = removeButton;
            }
        }

        /// <summary>
        /// Wraps a category so the combo shows its DisplayName through ToString. A null category
        /// shows as empty.
        /// </summary>
        private class SearchableEntityComboItem 
        {
            public SearchableEntityInfo SearchEntity
            {
                get { return this._searchableEntityInfo; }
            }
            private SearchableEntityInfo _searchableEntityInfo = null;

            public SearchableEntityComboItem(SearchableEntityInfo searchEntityInfo)
            {
                _searchableEntityInfo = searchEntityInfo;
            }

            public override string ToString()
            {
                return _searchableEntityInfo != null ? _searchableEntityInfo.DisplayName : string.Empty;
            }
        }

        /// <summary>
        /// Wraps a field so the combo shows its DisplayName, while Display reads SearchName from
        /// AttributeInfo.
        /// </summary>
        private class SearchableAttributeInfoComboItem
        {
            public SearchableAttributeInfo AttributeInfo
            {
                get { return _searchableAttrInfo; }
            }
            private SearchableAttributeInfo _searchableAttrInfo = null;
            
            public SearchableAttributeInfoComboItem(SearchableAttributeInfo attrSearchInfo)
            {
                _searchableAttrInfo = attrSearchInfo;
            }

            public override string ToString()
            {
                return _searchableAttrInfo != null ? _searchableAttrInfo.DisplayName : string.Empty;
            }
        }

        /// <summary>
        /// Shows an append type by the text EnumUtil.GetDescription gives for the enum value. The
        /// field's default of ALL_WORDS is always replaced by the constructor.
        /// </summary>
        private class AppendTypeComboItem 
        {
            public SearchFieldsAppendType AppendType
            {
                get { return this._appendType; }
            }
            private SearchFieldsAppendType _appendType = SearchFieldsAppendType.ALL_WORDS;

            public AppendTypeComboItem(SearchFieldsAppendType appendType) 
            {
                _appendType = appendType;
            }

            public override string ToString()
            {
                return EnumUtil.GetDescription(_appendType);
            }
        }

        #endregion


        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the cleanup falls to base.Dispose,
            // which disposes the child controls still held in Controls collections.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing); 
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this._cboEntities = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this._lblSearchText = new System.Windows.Forms.Label();
            this._txtSearch = new System.Windows.Forms.TextBox();
            this.gbTerms = new System.Windows.Forms.GroupBox();
            this._pnlTerms = new System.Windows.Forms.Panel();
            this._lblTerms = new System.Windows.Forms.Label();
            this._lblSearchFor = new System.Windows.Forms.Label();
            this._lblFields = new System.Windows.Forms.Label();
            this._btnAdd = new System.Windows.Forms.Button();
            this._topPanel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.gbTerms.SuspendLayout();
            this._pnlTerms.SuspendLayout();
            this._topPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Category";
            // 
            // _cboEntities
            // 
            this._cboEntities.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboEntities.FormattingEnabled = true;
            this._cboEntities.Location = new System.Drawing.Point(59, 3);
            this._cboEntities.Name = "_cboEntities";
            this._cboEntities.Size = new System.Drawing.Size(217, 21);
            this._cboEntities.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this._topPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(826, 186);
            this.panel2.TabIndex = 0;
            // 
            // _lblSearchText
            // 
            this._lblSearchText.AutoSize = true;
            this._lblSearchText.Location = new System.Drawing.Point(282, 6);
            this._lblSearchText.Name = "_lblSearchText";
            this._lblSearchText.Size = new System.Drawing.Size(65, 13);
            this._lblSearchText.TabIndex = 4;
            this._lblSearchText.Text = "Search Text";
            // 
            // _txtSearch
            // 
            this._txtSearch.Location = new System.Drawing.Point(353, 3);
            this._txtSearch.Name = "_txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(445, 20);
            this._txtSearch.TabIndex = 0;
            // 
            // gbTerms
            // 
            this.gbTerms.AutoSize = true;
            this.gbTerms.Controls.Add(this._pnlTerms);
            this.gbTerms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTerms.Location = new System.Drawing.Point(0, 0);
            this.gbTerms.Name = "gbTerms";
            this.gbTerms.Size = new System.Drawing.Size(826, 157);
            this.gbTerms.TabIndex = 1;
            this.gbTerms.TabStop = false;
            this.gbTerms.Text = "Include Only";
            // 
            // _pnlTerms
            // 
            this._pnlTerms.AutoScroll = true;
            this._pnlTerms.Controls.Add(this._lblTerms);
            this._pnlTerms.Controls.Add(this._lblSearchFor);
            this._pnlTerms.Controls.Add(this._lblFields);
            this._pnlTerms.Controls.Add(this._btnAdd);
            this._pnlTerms.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlTerms.Location = new System.Drawing.Point(3, 16);
            this._pnlTerms.Name = "_pnlTerms";
            this._pnlTerms.Size = new System.Drawing.Size(820, 138);
            this._pnlTerms.TabIndex = 0;
            // 
            // _lblTerms
            // 
            this._lblTerms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblTerms.Location = new System.Drawing.Point(438, 3);
            this._lblTerms.Name = "_lblTerms";
            this._lblTerms.Size = new System.Drawing.Size(250, 13);
            this._lblTerms.TabIndex = 2;
            this._lblTerms.Text = "Term";
            // 
            // _lblSearchFor
            // 
            this._lblSearchFor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblSearchFor.Location = new System.Drawing.Point(228, 3);
            this._lblSearchFor.Name = "_lblSearchFor";
            this._lblSearchFor.Size = new System.Drawing.Size(200, 13);
            this._lblSearchFor.TabIndex = 1;
            this._lblSearchFor.Text = "Search For";
            // 
            // _lblFields
            // 
            this._lblFields.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblFields.Location = new System.Drawing.Point(18, 3);
            this._lblFields.Name = "_lblFields";
            this._lblFields.Size = new System.Drawing.Size(200, 13);
            this._lblFields.TabIndex = 0;
            this._lblFields.Text = "Fields";
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(18, 32);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(94, 20);
            this._btnAdd.TabIndex = 3;
            this._btnAdd.Text = "Add Term";
            this._btnAdd.UseVisualStyleBackColor = true;
            // 
            // _topPanel
            // 
            this._topPanel.Controls.Add(this._txtSearch);
            this._topPanel.Controls.Add(this._lblSearchText);
            this._topPanel.Controls.Add(this.label3);
            this._topPanel.Controls.Add(this._cboEntities);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(826, 29);
            this._topPanel.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTerms);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 29);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(826, 157);
            this.panel3.TabIndex = 6;
            // 
            // SearchOptionsPanel
            // 
            this.Controls.Add(this.panel2);
            this.Name = "SearchOptionsPanel";
            this.Size = new System.Drawing.Size(826, 186);
            this.panel2.ResumeLayout(false);
            this.gbTerms.ResumeLayout(false);
            this._pnlTerms.ResumeLayout(false);
            this._pnlTerms.PerformLayout();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
