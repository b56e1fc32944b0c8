/*
 * Lets the user type one or more user names into a text editor and offers matching names in a
 * drop-down combo docked behind it. Each ordinary key release cancels the running lookup and
 * starts a BackgroundWorker. The worker filters the name dictionary by the text after the last
 * separator and skips users already entered. The completion handler fills and opens the combo and
 * highlights the first entry without committing it. Up and Down move the highlight; Tab or Return
 * commits the name into the text and tells the owning UserComboBox the chosen id, or the empty
 * user when nothing fits. The selected-user and selected-group properties parse the text back by
 * splitting on the separator and looking each name up in the auto-complete collection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.User;
using CMS.Business.Util;
using System.ComponentModel;
using CMS.Ui.Util;
using DevExpress.XtraEditors;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Acts as a container for Combo and Textboxs in order to provided autocomplete users
    /// </summary>
    public class AutoCompleteUserTextBox : UserControl
    {
        /// <summary>
        /// Separates entries in the text. Parsing, appending and committing all use it, and
        /// OnKeyDown checks the same character as a literal.
        /// </summary>
        private const string SEPARATOR = ";";
        private TextEdit textBox;
        private AutoCompleteCombo comboBox;
        /// <summary>
        /// Holds the most recently started lookup; only this worker is cancelled on the next key
        /// release.
        /// </summary>
        private BackgroundWorker currentWorker = null;        
        /// <summary>
        /// Maps display names to user ids, ignoring case. It is sorted, so the worker's suggestions
        /// come out in case-insensitive ordinal order. PerformSelect resolves the committed name
        /// back to an id through it.
        /// </summary>
        private SortedDictionary<string, int> userNameDict = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);        
        /// <summary>
        /// Groups supplied through the SelectedGroups setter; each read of that property starts
        /// from a copy of them.
        /// </summary>
        private List<IUserGroupInfo> groups = new List<IUserGroupInfo>();
        private bool multiSelect = false;
        private UserComboBox userComboBox = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Carries a snapshot of the typed fragment and the already-selected ids into the worker,
        /// so the worker thread never reads the text editor.
        /// </summary>
        private class AutoCompleteWorkerArgs
        {
            public Keys Keys
            {
                get { return this.keys; }
            }

            public string Text
            {
                get { return this.text; }
            }
            public List<int> SelectedUserIds { get; set; }
            string text = string.Empty;
            Keys keys = Keys.Return;            

            public AutoCompleteWorkerArgs(Keys keys, string text)                
            {
                this.keys = keys;
                this.text = text;
            }
        }

        /// <summary>
        /// Name-to-id map used to turn the entered text back into users or groups. The
        /// AutoCompleteItems setter replaces it wholesale.
        /// </summary>
        private SortedDictionary<string, int> originalAutoCompleteCol = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// While false, the next SelectedIndexChanged only moves the highlight and does not commit.
        /// Code that changes the index clears it around the change and then restores the earlier
        /// value.
        /// </summary>
        private bool performUserSelectOnComboIndexChanged = true;
        /// <summary>
        /// Item count from the previous lookup. A different count closes the drop-down before the
        /// list is refilled.
        /// </summary>
        private int prevComboItemsCount = 0;
        /// <summary>
        /// Set on each key down other than Backspace. OnPreviewKeyDown reads it before KeyDown
        /// updates it, so there it reflects the previous key.
        /// </summary>
        bool tabPressed = false;
        private bool displayGroups = false;
        public bool DisplayGroups 
        {
            get { return displayGroups; }
            set { displayGroups = value; }
        }

        /// <summary>
        /// Indicates whether the text can be edited
        /// </summary>
        public bool ReadOnly
        {
            get { return textBox.Properties.ReadOnly;}
            set 
            { 
                // The combo is disabled whenever the text is read-only, so no suggestion can be
                // committed.
                textBox.Properties.ReadOnly = value; 
                comboBox.Enabled = !value;
            }
        }

        /// <summary>
        /// This represents the selected users
        /// </summary>
        List<int> SelectedUserIds
        {
            // Unknown names, and names whose id no longer resolves to a user, are dropped.
            // Duplicates are kept: with only "A" in the collection, text "A; ;B;A" yields A's id
            // twice.
            get
            {
                List<int> selectedUserIds = new List<int>();
                string[] selectedUsers = textBox.Text.Split( new string[]{SEPARATOR},StringSplitOptions.RemoveEmptyEntries);
                for(int i = 0 ; i < selectedUsers.Length ; i++)
                {
                    string name = selectedUsers[i].Trim();
                    if(string.IsNullOrWhiteSpace(name)) continue;
                    if(originalAutoCompleteCol.ContainsKey(name))
                    {
                        IUserInfo user = UserSessionProxy.Instance.GetUserByID(this.originalAutoCompleteCol[name]);
                        if(user != null)
                        {
                            selectedUserIds.Add(user.ID);
                        }
                    }                                                        
                }
                return selectedUserIds;
            }            
        }

        /// <summary>
        /// This represents the selected users
        /// </summary>
        public List<IUserInfo> SelectedUsers
        {
            // Parses like SelectedUserIds but returns the resolved user objects in the order
            // typed.
            get
            {
                List<IUserInfo> users = new List<IUserInfo>();
                string[] selectedUsers = textBox.Text.Split( new string[]{SEPARATOR},StringSplitOptions.RemoveEmptyEntries);
                for(int i = 0 ; i < selectedUsers.Length ; i++)
                {
                    string name = selectedUsers[i].Trim();
                    if(string.IsNullOrWhiteSpace(name)) continue;
                    if(originalAutoCompleteCol.ContainsKey(name))
                    {                        
                        IUserInfo user = UserSessionProxy.Instance.GetUserByID(this.originalAutoCompleteCol[name]);
                        if(user != null)
                        {
                            users.Add(user);
                        }
                        continue;
                    }
                }
                return users;
            }            
        }

        /// <summary>
        /// This represents the selected groups
        /// </summary>
        public List<IUserGroupInfo> SelectedGroups
        {
            // Starts from a copy of the stored group list and appends matches to the copy, so
            // reads do not grow it; the Contains check stops duplicates.
            get
            {
                List<IUserGroupInfo> groups = new List<IUserGroupInfo>(this.groups);
                string[] selectedGroups = textBox.Text.Split(new string[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < selectedGroups.Length; i++)
                {
                    string name = selectedGroups[i].Trim();
                    if (string.IsNullOrWhiteSpace(name)) continue;
                    if (originalAutoCompleteCol.ContainsKey(name))
                    {
                        // Each known name's id is tried as a group id; a name whose id resolves to
                        // no group is skipped.
                        IUserGroupInfo group = UserSessionProxy.Instance.GetUserGroupByID(this.originalAutoCompleteCol[name]);
                        if (group != null &&
                            !groups.Contains(group))
                        {
                            groups.Add(group);
                        }
                        continue;
                    }
                }
                return groups;
            }
            set
            {
                // Stores the given list itself; later reads add typed groups only to copies of it.
                this.groups = value;
            }
        }

        /// <summary>
        /// Represents whether to allow multiple users or groups to be added
        /// </summary>
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        /// <summary>
        /// Write-only. Copies into a fresh case-insensitive dictionary, dropping blank keys and
        /// trimming the rest, so later changes to the caller's map have no effect. If two keys trim
        /// to the same name, the one enumerated last wins.
        /// </summary>
        public SortedDictionary<string,int> AutoCompleteItems		
        {			
            set 
            {
                originalAutoCompleteCol = new SortedDictionary<string,int>(StringComparer.OrdinalIgnoreCase);
                foreach(string item in value.Keys)
                {
                    if(string.IsNullOrWhiteSpace(item)) continue;
                    originalAutoCompleteCol[item.Trim()] = value[item];                    
                }
            }
		}

        /// <summary>
        /// The User Name Dictionary for this automcomplete                
        /// </summary>
        public SortedDictionary<string,int> UserNameDictionary
        {
            // Returns the stored dictionary itself, while the setter builds a trimmed copy the
            // same way AutoCompleteItems does.
            get { return userNameDict; }
            set
            {
                userNameDict = new SortedDictionary<string,int>(StringComparer.OrdinalIgnoreCase);
                foreach(string item in value.Keys)
                {
                    if(string.IsNullOrWhiteSpace(item)) continue;
                    userNameDict[item.Trim()] = value[item];                    
                }
            }
        }

        /// <summary>
        /// Indicates the text of the Users entered
        /// </summary>
        public string Text
        {
            // Getter only, returning the raw untrimmed editor text. It hides rather than overrides
            // the inherited Text, so code holding this as a Control reads the base value.
            get { return textBox.Text; }
        }

        public AutoCompleteUserTextBox(UserComboBox userComboBox)
        {
            //
            // Required for Windows Form Designer support
            //
            this.userComboBox = userComboBox;
            // The owning combo must be stored first: every SetAutoCompleteUser call goes to it, so
            // it must be non-null once keys are handled.
            InitializeComponent();
        }

        /// <summary>
        /// Resets and Sets the specified users
        /// </summary>
        /// <param name="users">Users to set</param>
        /// <param name="allowSelectGroup">Indicates to use the plain friendly name</param>
        public void SetUsers(List<IUserInfo> users, bool allowSelectGroup = false)
        {
            this.textBox.Text = string.Empty;

            /// build up the user names
            Dictionary<string, List<int>> friendlyNames = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

            // Counts friendly names across active and inactive users, so a name shared by two
            // users can be told apart from a unique one.
            List<IUserInfo> allUsers = new List<IUserInfo>();
            allUsers.AddRange(UserSessionProxy.Instance.ActiveUsers);
            allUsers.AddRange(UserSessionProxy.Instance.InactiveUsers);

            foreach (IUserInfo user in allUsers)
            {
                if (string.IsNullOrWhiteSpace(user.FriendlyName))
                    continue;

                if (!friendlyNames.ContainsKey(user.FriendlyName))
                    friendlyNames[user.FriendlyName] = new List<int>();
                friendlyNames[user.FriendlyName].Add(user.ID);
            }

            foreach (IUserInfo user in users)
            {
                if (string.IsNullOrWhiteSpace(user.FriendlyName))
                    continue;

                string userName = string.Empty;
                // A user's plain friendly name is used only when exactly one user has it;
                // otherwise UserNameBuilder supplies the scoped name. With allowSelectGroup true
                // or id -1, the plain name is always used.
                if (!allowSelectGroup && user.ID != -1)
                {
                    userName = friendlyNames.ContainsKey(user.FriendlyName) && friendlyNames[user.FriendlyName].Count == 1 ?
                        user.FriendlyName : UserNameBuilder.BuildScopedFriendlyName(user);
                }
                else
                {
                    userName = user.FriendlyName;
                }

                // In multi-select with more than one user, each name is appended with a separator;
                // otherwise each assignment replaces the text, leaving only the last user's name.
                // Example: users X and Y in multi-select give "X;Y;" here.
                this.textBox.Text = this.multiSelect && users.Count > 1 ?
                    string.Format("{0}{1}{2}", this.textBox.Text, userName, SEPARATOR) : userName;
            }
            // Trims whitespace, then any leading or trailing separators, turning "X;Y;" into
            // "X;Y".
            this.textBox.Text = this.textBox.Text.Trim().Trim(SEPARATOR.ToCharArray());
        }

        /// <summary>
        /// Resets and Sets the specified groups
        /// </summary>
        /// <param name="groups">groups to set</param>
        public void SetGroups(List<IUserGroupInfo> groups)
        {
            // Unlike SetUsers, the text is not cleared first. In multi-select with several groups,
            // each name and a separator are appended directly to whatever text is present.
            foreach (IUserGroupInfo group in groups)
            {
                string name = group.Name;
                this.textBox.Text = this.multiSelect && groups.Count > 1 ? 
                    string.Format("{0}{1}{2}", this.textBox.Text, name, SEPARATOR) : name;
            }
            // Removes surrounding whitespace and then the trailing separator left by the appending
            // loop.
            this.textBox.Text = this.textBox.Text.Trim().Trim(SEPARATOR.ToCharArray());
        }

        /// <summary>
        /// Commits the highlighted suggestion. With no items it does nothing. With no highlight, or
        /// a name missing from the dictionary, it reports the empty user and leaves the text
        /// unchanged.
        /// </summary>
        private void PerformSelect()
        {
            if (comboBox.Items.Count == 0)
                return;
            if (comboBox.SelectedItem == null ||
                !userNameDict.ContainsKey(comboBox.SelectedItem.ToString()))
            {
                userComboBox.SetAutoCompleteUser(UserInfo.EmptyUser.ID);
                return;
            }
            string friendlyName = comboBox.SelectedItem.ToString();
            int userId = userNameDict[friendlyName];

            List<IUserInfo> activeUsers = UserSessionProxy.Instance.ActiveUsers;
            IUserInfo user = UserSessionProxy.Instance.GetUserByID(userId);

            if (multiSelect)
            {
                // The fragment after the last separator is replaced by the chosen name plus a
                // separator: "A;ab" becomes "A;abc;" when "abc" is chosen. With no separator yet,
                // the text becomes "abc;".
                if (textBox.Text.Contains(SEPARATOR))
                {
                    //insert the new item at a point after the last ';' in the textbox
                    textBox.Text = textBox.Text.Remove(textBox.Text.LastIndexOf(SEPARATOR) + 1,
                        textBox.Text.Length - textBox.Text.LastIndexOf(SEPARATOR) - 1);

                    textBox.SelectionStart = textBox.SelectionLength = 0;
                    textBox.Text = textBox.Text.Insert(textBox.Text.LastIndexOf(SEPARATOR) + 1, friendlyName + SEPARATOR);
                }
                else
                {
                    textBox.Text = friendlyName + SEPARATOR;
                }
            }
            else
            {
                textBox.Text = friendlyName;
            }
            // The owner learns the id only after the text is updated. Then the list is closed and
            // emptied, and the caret is put at the end with the editor in front, so typing
            // continues after the committed name.
            userComboBox.SetAutoCompleteUser(userId);
            comboBox.DroppedDown = false;
            comboBox.Items.Clear();
            textBox.SelectionStart = textBox.Text.Length;
            textBox.SelectionLength = 0;
            textBox.BringToFront();
        }

        /// <summary>
        /// Moves the highlight down one item and stops at the last. From no selection (-1) it moves
        /// to item 0. The flag is cleared so the index change does not commit.
        /// </summary>
        private void SelectComboDown()
        {
            if (comboBox.Items.Count > 0)
            {
                if (comboBox.SelectedIndex + 1 <= comboBox.Items.Count - 1)
                {
                    bool lastVal = performUserSelectOnComboIndexChanged;
                    performUserSelectOnComboIndexChanged = false;
                    comboBox.SelectedIndex++;
                    performUserSelectOnComboIndexChanged = lastVal;
                }
            }
        }

        /// <summary>
        /// Moves the highlight up one item and stops at item 0; from no selection nothing happens,
        /// because -2 fails the range check.
        /// </summary>
        private void SelectComboUp()
        {
            if (comboBox.Items.Count > 0)
            {
                if (comboBox.SelectedIndex - 1 >= 0)
                {
                    bool lastVal = performUserSelectOnComboIndexChanged;
                    performUserSelectOnComboIndexChanged = false;
                    comboBox.SelectedIndex--;
                    performUserSelectOnComboIndexChanged = lastVal;
                }
            }
        }

        /// <summary>
        /// Returns the fragment after the last separator, or the whole text when there is none.
        /// "A;B;ab" gives "ab" and "A;" gives an empty string. The fragment is not trimmed, so a
        /// space typed after a separator becomes part of the search prefix.
        /// </summary>
        private string GetCurrentText()
        {
            string text = textBox.Text;

            if (textBox.Text.Contains(SEPARATOR))
            {
                text = textBox.Text.Substring(textBox.Text.LastIndexOf(SEPARATOR) + 1, textBox.Text.Length - textBox.Text.LastIndexOf(SEPARATOR) - 1);
            }
            return text;
        }

        /// <summary>
        /// Returns a fresh copy of the auto-complete collection without the names already typed,
        /// matched after trimming and ignoring case; the stored collection is not changed.
        /// </summary>
        private Dictionary<string, int> CurrentAutoCompleteCollection
        {
            get
            {
                string[] alreadyPresentSelectedUsers = textBox.Text.Split(new string[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, int> removeContent = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (string key in this.originalAutoCompleteCol.Keys)
                {
                    removeContent[key] = this.originalAutoCompleteCol[key];
                }

                for (int i = 0; i < alreadyPresentSelectedUsers.Length; i++)
                {
                    string user = alreadyPresentSelectedUsers[i].Trim();
                    if (removeContent.ContainsKey(user))
                    {
                        removeContent.Remove(user);
                    }
                }
                return removeContent;
            }
        }

        private void OnComboSelectedIndexChanged(object sender, EventArgs e)
        {
            // A false flag here means code changed the index. The flag is set back to true, and
            // the code that cleared it then restores its own saved value.
            if (this.performUserSelectOnComboIndexChanged)
            {
                this.PerformSelect();
            }
            else
            {
                this.performUserSelectOnComboIndexChanged = true;
            }
        }

        private void OnWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled lookup has been superseded by a newer one, so its result is discarded.
            if (e.Cancelled) return;
            try
            {
                // Runs on the UI thread, because the worker was started from a key handler there,
                // so touching the combo is allowed.
                List<string> items = e.Result as List<string>;

                // With no matches, the owner is told that no user is chosen; the combo below is
                // still cleared and hidden.
                if (items.Count == 0)
                {
                    userComboBox.SetAutoCompleteUser(UserInfo.EmptyUser.ID);
                }

                comboBox.SuspendLayout();
                // A change in match count closes the drop-down before the refill; the open state
                // is set again from the new count below.
                if (items.Count != prevComboItemsCount)
                {
                    comboBox.DroppedDown = false;
                }
                prevComboItemsCount = items.Count;
                comboBox.ResumeLayout();
                comboBox.Items.Clear();
                foreach (string item in items)
                {
                    comboBox.Items.Add(item);
                }
                // The combo is shown and dropped down only when there are items.
                comboBox.Visible = comboBox.Items.Count > 0;
                comboBox.DroppedDown = comboBox.Items.Count > 0;
                // autoselect first item
                if (comboBox.Items.Count > 0)
                {
                    // The first item is highlighted without committing, so typing is not
                    // interrupted; Tab or Return later commits it.
                    bool lastVal = performUserSelectOnComboIndexChanged;
                    performUserSelectOnComboIndexChanged = false;
                    comboBox.SelectedItem = comboBox.Items[0];
                    performUserSelectOnComboIndexChanged = lastVal;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs on a worker thread; uses the selected user ids captured with its arguments and
        /// reads the name dictionary.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AutoCompleteWorkerArgs workerArgs = e.Argument as AutoCompleteWorkerArgs;
                string text = workerArgs.Text;
                List<string> keys = new List<string>();
                List<int> selectedUserIds = workerArgs.SelectedUserIds;
                // Keeps each name that starts with the fragment, ignoring case under the current
                // culture, whose id is not already selected. Example: fragment "ab" with names
                // "abc" and "Abd", "Abd" already entered, yields only "abc".
                foreach (string key in this.userNameDict.Keys)
                {
                    if (key.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) &&
                        !selectedUserIds.Contains(userNameDict[key]))
                    {
                        keys.Add(key);
                    }
                }
                e.Result = keys;
                // Zero matches still reaches the completed handler, which clears the combo; only a
                // cancelled lookup is discarded.
                e.Cancel = ((BackgroundWorker)sender).CancellationPending;

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }


        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Back)
            {
                // Backspace leaves the flag unchanged, so after Tab then Backspace the flag still
                // reads as Tab.
                tabPressed = e.KeyCode == Keys.Tab;
                //make sure were not doing multiselect and already have a semi colon in single selection mode then dont let them enter anymore text
                if (!this.multiSelect && this.textBox.Text.EndsWith(";"))
                {
                    if (this.textBox.SelectionStart == this.textBox.Text.Length && this.textBox.Text.Length != 0)
                    {
                        e.SuppressKeyPress = true;
                    }
                }
            }
        }

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab is taken as an input key only while the list is open and the previous key down
            // was not Tab. With the list open, a first Tab therefore stays in the editor and its
            // key-up commits the selection.
            e.IsInputKey = !tabPressed && comboBox.DroppedDown;
        }
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Arrows move the highlight, Tab and Return commit, and every other key, Backspace
                // included, restarts the lookup.
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        //Down arrow selects from combo list
                        SelectComboDown();
                        break;
                    case Keys.Up:
                        //Up arrow selects from combo list
                        SelectComboUp();
                        break;
                    case Keys.Tab:
                    case Keys.Return:
                        //Sets the text box to the combo value
                        PerformSelect();
                        break;
                    default:
                        try
                        {
                            if (currentWorker != null)
                            {
                                // CancelAsync only requests cancellation. OnDoWork reads the
                                // request after filtering, and OnWorkerComplete then discards that
                                // result.
                                currentWorker.CancelAsync();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        string text = GetCurrentText();
                        // An empty fragment, as right after typing a separator, closes and clears
                        // the list and reports the empty user without starting a worker.
                        if (string.IsNullOrEmpty(text))
                        {
                            comboBox.DroppedDown = false;
                            comboBox.Items.Clear();
                            userComboBox.SetAutoCompleteUser(UserInfo.EmptyUser.ID);
                            return;
                        }

                        BackgroundWorker worker2 = new BackgroundWorker();
                        worker2.WorkerSupportsCancellation = true;
                        worker2.DoWork += new DoWorkEventHandler(OnDoWork);
                        AutoCompleteWorkerArgs args = new AutoCompleteWorkerArgs(e.KeyCode, text);
                        worker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkerComplete);
                        // The ids are computed here on the UI thread from the current text, so the
                        // worker can exclude names already entered without reading the editor.
                        args.SelectedUserIds = SelectedUserIds;
                        worker2.RunWorkerAsync(args);
                        // Stored as current only after starting, so the next key release cancels
                        // this worker and not an older one.
                        currentWorker = worker2;
                        currentWorker.WorkerSupportsCancellation = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Unexpected error in autocomplete processing", ex);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.comboBox = new AutoCompleteCombo();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(51, 5);
            this.textBox.Name = "textBox1";
            this.textBox.Size = new System.Drawing.Size(143, 20);
            this.textBox.TabIndex = 0;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // comboBox
            // 
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(51, 4);
            this.comboBox.Name = "comboBox1";
            this.comboBox.Size = new System.Drawing.Size(121, 21);
            this.comboBox.TabIndex = 1;
            this.comboBox.Visible = false;
            this.comboBox.Size = this.textBox.Size;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox.TabStop = false;
            this.comboBox.SelectedIndexChanged += new EventHandler(OnComboSelectedIndexChanged);
            this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.KeyUp += new KeyEventHandler(OnKeyUp);
            this.textBox.KeyDown += new KeyEventHandler(OnKeyDown);
            this.textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
            this.textBox.BringToFront();
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // AutoCompleteUserTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.textBox);
            this.textBox.BringToFront();
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(370, 41);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Suggestion list docked behind the text editor. The control reads its Items and
        /// SelectedItem rather than its text.
        /// </summary>
        class AutoCompleteCombo : ComboBox
        {
            public override string Text
            {
                get//It is necessary to override the getter of Text because if the combo is empty invoking its getter launches an exception
                {
                    try
                    {
                        if (Items.Count > 0)
                        {
                            return base.Text;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }

                }
                set
                {
                    base.Text = value;
                }
            }


            protected override void OnSelectedIndexChanged(EventArgs e)
            {
                base.OnSelectedIndexChanged(e);
            }
        }
    }
}
