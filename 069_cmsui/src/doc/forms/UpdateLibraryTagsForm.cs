/*
 * Lets the user pick document libraries that have tags and that the logged-on user may access,
 * gather the tags their documents use, type replacement text in the second column, and send the
 * renames back to those libraries. OnLoad fills the checked library list. Find Tags hands FindTags
 * to the thread pool while a modal progress window shows, and FindTags reads and writes the
 * controls only inside Invoke delegates on the UI thread. Import and Export move the New Tag
 * column to and from an XML file of tag elements keyed by name. Update sends the checked libraries
 * and an old-to-new map of simple tags to UpdateTags, then resets the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms.List;
using CMS.Business.Tag.Language;
using System.Threading;
using System.Xml;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Config;
using System.IO;
using System.Xml.XPath;

namespace cms.ui.doc.forms
{
    /// <summary>
    /// A dialogue for viewing and editing Document tags.
    /// </summary>
    public partial class UpdateLibraryTagsForm : CMSForm
    {
        /// <summary>
        /// A way to sort and display tags.
        /// </summary>
        public class PrecedentTagListViewItem : ListViewItem
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="tag">tag item.</param>
            public PrecedentTagListViewItem(ITag tag)
                : base(new[] { tag.Data, tag.Data })
            {
                // Both columns start out as the tag's Data text, so a row counts as unedited until
                // the second column changes; the ITag itself goes into ListViewItem.Tag so TagItem
                // can hand it back without a separate lookup.
                Tag = tag;
            }

            /// <summary>
            /// Get tag item.
            /// </summary>
            public ITag TagItem
            {
                get
                {
                    // The as-cast yields null if Tag holds anything other than an ITag.
                    return Tag as ITag;
                }
            }
        }

        /// <summary>
        /// Entry object for the checked list box, which displays each item through ToString, so the
        /// user sees the library name; the handlers read Library back from CheckedItems to build
        /// the list passed to GetTags and UpdateTags.
        /// </summary>
        public class LibraryCheckedItem
        {
            /// <summary>
            /// attributes
            /// </summary>
            private IDocumentLibraryInfoDescriptor libDes;

            public IDocumentLibraryInfoDescriptor Library
            {
                get
                {
                    return libDes;
                }
            }

            public LibraryCheckedItem(IDocumentLibraryInfoDescriptor libDes)
            {
                this.libDes = libDes;
            }

            public override string ToString()
            {
                return libDes.Name;
            }
        }

        /// <summary>
        /// Write-only; it must be set before the form loads, because OnLoad is where the matching
        /// library gets pre-checked.
        /// </summary>
        public IDocumentLibraryInfoDescriptor Library
        {
            set { library = value; }
        }

        IDocumentLibraryInfoDescriptor library = null;

        /// <summary>
        /// The kind of library the tags are set up for (a new library's, as the add command opens it).
        /// </summary>
        public LibraryTagDlgType Type { get; set; }

        /// <summary>
        /// True once the documents' tags were updated.
        /// </summary>
        public bool IsResultOk { get; private set; }

        public UpdateLibraryTagsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers are attached here on load rather than in InitializeComponent; only the Close
        /// button's Click is wired by the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Events
            findTagsButton.Click += OnFindTagsButtonClick;
            updateDocumentsButton.Click += OnUpdateDocumentsButtonClick;
            tagListViewEx.CellTextChanged += OnTagItemTextChanged;
            resetButton.Click += OnResetButtonClick;
            importButton.Click += OnImportButtonClick;
            exportButton.Click += OnExportButtonClick;

            // Load libraries
            Dictionary<string, IDocumentLibraryInfo> dictionary = new Dictionary<string, IDocumentLibraryInfo>();
            // Libraries are keyed by name, so if two cached libraries share a name, the one met
            // later in the cache replaces the earlier and only one entry appears.
            foreach (IDocumentLibraryInfo info in DocumentLibraryUtil.Instance.LibraryCache.Values)
            {
                // Feature libraries and libraries without tags are left out of the list.
                if (info.IsFeature || !info.HasTags) continue;
                // A library is listed only if the logged-on user passes the access check for it.
                if (!DocumentLibraryUtil.Instance.AllowAccess(Authentication.Instance.LoggedOnUser, info, false)) continue;
                dictionary[info.Name] = info;
            }
            // Sorting the names makes the check list alphabetical, whatever order the cache
            // enumerates in.
            List<string> names = new List<string>(dictionary.Keys);
            names.Sort();
            foreach (string name in names)
            {
                // Add returns the new item's index, which SetItemChecked needs to tick it.
                int index = libraryCheckedListBox.Items.Add(new LibraryCheckedItem(new DocumentLibraryInfoDescriptor(dictionary[name])));
                // IDs are compared because each entry wraps a freshly made descriptor, so it can
                // never be the same object as the library property.
                if (library != null && dictionary[name].ID == library.ID)
                {
                    libraryCheckedListBox.SetItemChecked(index, true);
                }
            }
            findTagsButton.Enabled = true;
            // Update stays off until Find Tags or Import puts rows in the list.
            updateDocumentsButton.Enabled = false;
        }

        /// <summary>
        /// Closes the form with a cancel exit code.
        /// </summary>
        /// <param name="sender">The control that fired the event.</param>
        /// <param name="e">Event arguments for converting to specializations or accessing additional
        /// custom properties.</param>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Escape ends up here too.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handler for Import tag list button
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void OnImportButtonClick(object sender, EventArgs e)
        {
            try
            {
                // SelectTextFile returns null when the dialog is cancelled; File.Exists returns
                // false for null, so a cancel simply returns.
                string importFile = SelectTextFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));

                if (!System.IO.File.Exists(importFile))
                {
                    return;
                }

                // read this in to dictionary
                Dictionary<string, string> newTags = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                XPathDocument doc;
                // DTDs are ignored and there is no resolver, so the reader fetches no external
                // references while the file is parsed.
                using (XmlReader reader = XmlReader.Create(importFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    doc = new XPathDocument(reader);
                }
                XPathNavigator nav = doc.CreateNavigator();
                // Matches tag elements whose parent is a tags element anywhere in the file, the
                // same shape Export writes; a missing name attribute gives an empty-string key.
                XPathNodeIterator iter = nav.Select("//tags/tag");

                while (iter.MoveNext())
                {
                    string name = iter.Current.GetAttribute("name", string.Empty);
                    string val = iter.Current.Value;
                    newTags[name] = val;
                }

                // construct dictionary of existing Tags
                Dictionary<string, PrecedentTagListViewItem> existingTags = new Dictionary<string, PrecedentTagListViewItem>(StringComparer.OrdinalIgnoreCase);

                // Current rows are indexed by tag name, case-insensitively, so imported names
                // match rows regardless of case.
                foreach (PrecedentTagListViewItem item in tagListViewEx.Items)
                {
                    existingTags[item.TagItem.Name] = item;
                }                

                // With an empty list no question is asked and every imported tag is added as a new
                // row.
                bool addNew = true;

                // only prompt user to add to existing list when there are there are other tags existing.
                if (existingTags.Count > 0)
                {
                    DialogResult msgBoxRes = MessageBox.Show("There are existing tags in the list. Please choose Yes if you would like to update and add new tags or No if you would just like to just update tags.",
                                         DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (msgBoxRes == DialogResult.No)
                    {
                        addNew = false;
                    }
                }

                // Trace: the list holds "Client" and the file has client=Customer and Date=Today;
                // answering No sets Client's New Tag to Customer and drops Date, while Yes also
                // adds a Date row showing Today.
                foreach (var key in newTags.Keys)
                {
                    if (existingTags.ContainsKey(key))
                    {
                        PrecedentTagListViewItem tagListViewItem = existingTags[key];
                        tagListViewItem.SubItems[1].Text = newTags[key];
                    }
                    else if (addNew)
                    {
                        // add to the tag list
                        PrecedentTagListViewItem tagListViewItem = new PrecedentTagListViewItem(new PrimitiveTag(key, "<", ">"));
                        // The row is added first and its second column overwritten afterwards,
                        // because the constructor fills both columns with the tag's Data.
                        tagListViewEx.Items.Add(tagListViewItem);
                        tagListViewItem.SubItems[1].Text = newTags[key];
                    }
                }

                // Same call FindTags makes after filling the list; column 1 is the New Tag column
                // the user edits.
                tagListViewEx.AddEditableCell(-1, 1);
                // Unlike FindTags, import leaves the library list and Find Tags enabled.
                updateDocumentsButton.Enabled = tagListViewEx.Items.Count > 0;
                resetButton.Enabled = true;                
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred importing Document tags.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handler for Export tag list button
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void OnExportButtonClick(object sender, EventArgs e)
        {
            try
            {
                // get config item whether to export items
                bool exportAll = CMSConfigurationSettings.GetConfigBoolean("cms.tags.update.export.all", false);

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = "xml";
                saveFileDialog.Filter = @"Text file (*.xml)|*.xml|All files (*.*)|*.*";
                saveFileDialog.AddExtension = true;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = @"Where do you want to save the file?";
                saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string exportPath = saveFileDialog.FileName;

                // Encoding.Unicode writes UTF-16; the output is a tags root holding one tag
                // element per row, whose name attribute is the tag name and whose text is the New
                // Tag value, which is what Import reads back.
                using (var writer = new XmlTextWriter(exportPath, Encoding.Unicode))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartElement("tags");

                    foreach (PrecedentTagListViewItem item in tagListViewEx.Items)
                    {
                        // Empty replacements are written only when the export-all setting is on.
                        if (!exportAll && string.IsNullOrEmpty(item.SubItems[1].Text))
                        {
                            continue;
                        }

                        writer.WriteStartElement("tag");
                        writer.WriteAttributeString("name", item.TagItem.Name);
                        // WriteValue escapes markup characters in the text, so the file stays
                        // well-formed whatever the user typed.
                        writer.WriteValue(item.SubItems[1].Text);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred exporting the Document tags.", @DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Event handler for editing of the source tag to rename to within a list item.
        /// </summary>
        /// <param name="sender">The control that fired the event.</param>
        /// <param name="e">Event arguments for converting to specializations or accessing additional
        /// custom properties.</param>
        private void OnTagItemTextChanged(object sender, EventArgs e)
        {
            try
            {
                var listTagItem = sender as ListViewItem;
                if (listTagItem == null) return;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clear the page and reenable for another tag update.
        /// </summary>
        /// <param name="sender">The control that fired the event.</param>
        /// <param name="e">Event arguments for converting to specializations or accessing additional
        /// custom properties.</param>
        private void OnResetButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Undoes the lock FindTags applies: libraries can be rechosen and searched again,
                // and all rows are removed.
                libraryCheckedListBox.Enabled = true;
                findTagsButton.Enabled = true;
                resetButton.Enabled = false;
                ClearTagList();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disable library selection and find existing tags in the selected library.
        /// </summary>
        /// <param name="sender">The control that fired the event.</param>
        /// <param name="e">Event arguments for converting to specializations or accessing additional
        /// custom properties.</param>
        private void OnFindTagsButtonClick(object sender, EventArgs e)
        {
            // Without at least one checked library there is nothing to search, so no worker is
            // started.
            if (libraryCheckedListBox.CheckedItems.Count == 0)
            {
                MessageBox.Show(@"Please select at least one library",
                    @DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow pw = new ProgressWindow();
                pw.Text = @"Find Tags";
                pw.Style = ProgressBarStyle.Marquee;
                object[] threadData = { pw };
                // The worker is queued before ShowDialog because ShowDialog keeps this handler
                // waiting in a modal loop until the window is closed; FindTags receives the window
                // through the object array and reports to it as an IProgressCallback.
                ThreadPool.QueueUserWorkItem(FindTags, threadData);
                pw.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred finding Document tags.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Find Tags
        /// </summary>
        protected void FindTags(Object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            var objects = threadState as object[];
            if (objects == null)
            {
                return;
            }

            // If the window is not an IProgressCallback, the worker returns before Begin and the
            // list is left unchanged.
            var progressCallback = objects[0] as IProgressCallback;
            if (progressCallback == null)
            {
                return;
            }
            try
            {
                progressCallback.Begin();

                progressCallback.SetText("Analysing relevant documents. Please wait...");
                List<IDocumentLibraryInfoDescriptor> ilds = new List<IDocumentLibraryInfoDescriptor>();
                Dictionary<string, PrecedentTagListViewItem> existingTags = new Dictionary<string, PrecedentTagListViewItem>(StringComparer.OrdinalIgnoreCase);

                // Invoke runs the delegate on the UI thread and waits for it, so ilds and
                // existingTags are filled before GetTags runs; controls must not be read from the
                // pool thread.
                Invoke((MethodInvoker)delegate
                {

                foreach (LibraryCheckedItem item in libraryCheckedListBox.CheckedItems)
                {
                    ilds.Add(item.Library);
                }

                foreach (PrecedentTagListViewItem item in tagListViewEx.Items)
                {
                    existingTags[item.TagItem.Name] = item;
                }
                });

                // The slow fetch runs on the pool thread, outside any Invoke, so the progress
                // window keeps responding.
                List<ITag> iTags = DocumentLibraryUtil.Instance.Assembly.GetTags(ilds);
                var collapsedTags = TagHelper.CollapseTags(iTags);

                // Cancellation is checked only once, after the fetch, and returning here still
                // runs the finally block that calls End.
                if (progressCallback.UserCanceled)
                {
                    return;
                }

                // Group 'em
                var sortedTags = new Dictionary<string, List<ITag>>();
                foreach (ITag itag in collapsedTags)
                {
                    if (!sortedTags.ContainsKey(itag.Data))
                    {
                        sortedTags[itag.Data] = new List<ITag>(); // new Grouping
                    }
                    sortedTags[itag.Data].Add(itag);
                }

                // Let 'em all in
                var joinedTags = new List<ITag>();
                foreach (var tg in sortedTags.Keys)
                {
                    joinedTags.AddRange(sortedTags[tg]);
                }


                // Add 'em to the list
                Invoke((MethodInvoker)delegate
                {
                tagListViewEx.BeginUpdate();
                // addedTagNames holds names taken from unpacked if tags; newIfs holds every name
                // this pass has turned into a row; both are matched with CurrentCultureIgnoreCase.
                var addedTagNames = new List<string>();
                var newIfs = new List<string>();

                foreach (var tag in joinedTags)
                {
                    // Is there an if tag to unpack?
                    if (tag.Profile != 0 || existingTags.ContainsKey(tag.Name))
                    {
                        if (tag is IfTag)
                        {
                            var unpackedTag = tag;

                            foreach (ITag itag in unpackedTag.Tags)
                            {
                                if (addedTagNames.Contains(itag.Name, StringComparer.CurrentCultureIgnoreCase)) continue;
                                if (!tagListViewEx.Items.Contains(new PrecedentTagListViewItem(new PrimitiveTag(tag.Name, "'", "'"))))
                                {
                                    tagListViewEx.Items.Add(new PrecedentTagListViewItem(new PrimitiveTag(itag.Name, "'", "'")));
                                    newIfs.Add(itag.Name);
                                }
                                addedTagNames.Add(itag.Name);
                            }
                        }
                    }
                    // Trace: an if tag "Client" with children "Client" and "Date" adds rows for
                    // both children, and the if tag itself is then skipped because "Client" is
                    // already in addedTagNames.
                    if (addedTagNames.Contains(tag.Name, StringComparer.CurrentCultureIgnoreCase)) continue;
                    if (newIfs.Contains(tag.Name, StringComparer.CurrentCultureIgnoreCase)) continue;
                    tagListViewEx.Items.Add(new PrecedentTagListViewItem(tag));
                    newIfs.Add(tag.Name);
                }

                tagListViewEx.AddEditableCell(-1, 1);
                // Enabled from the collapsed tag count rather than the number of rows now in the
                // list.
                updateDocumentsButton.Enabled = collapsedTags.Count > 0;
                // Library choice stays locked while these rows stand, so Update applies to the
                // same libraries that were searched; Reset unlocks it.
                libraryCheckedListBox.Enabled = false;
                findTagsButton.Enabled = false;
                resetButton.Enabled = true;
                tagListViewEx.EndUpdate();
                });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred finding Document tags.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on normal completion, on the cancel return and after errors.
                if (progressCallback != null)
                {
                    progressCallback.End();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Event handler for the update of the Document tags from the displayed list.
        /// </summary>
        /// <param name="sender">The control that fired the event.</param>
        /// <param name="e">Event arguments for converting to specializations or accessing additional
        /// custom properties.</param>
        private void OnUpdateDocumentsButtonClick(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Dictionary<string, string> newTags = new Dictionary<string, string>();

                int complexTags = 0;

                foreach (PrecedentTagListViewItem item in tagListViewEx.Items)
                {
                    // The old name is built as Opening + Name + Closing; with "<", "Client", ">"
                    // it is "<Client>", and a New Tag of " Customer " trims to "Customer".
                    var oldTagName = (item.TagItem.Opening + item.TagItem.Name + item.TagItem.Closing).Trim();
                    var newTagName = item.SubItems[1].Text.Trim();
                    // A row counts as changed only when both names are non-blank and the
                    // case-sensitive culture comparison finds them different, so "Client" to
                    // "client" is a change.
                    if (!string.IsNullOrWhiteSpace(oldTagName) && !string.IsNullOrWhiteSpace(newTagName) && string.Compare(oldTagName, newTagName, false) != 0)
                    {
                        // Only Profile 0 tags go into the map; others are just counted so the user
                        // can be warned.
                        if (item.TagItem.Profile == 0)
                        {
                            // The map uses the default comparer, so keys differing only in case
                            // stay separate.
                            newTags[oldTagName] = newTagName;
                        }
                        else
                        {
                            complexTags++;
                        }
                    }
                }

                // Check for any modified complex tags - these won't be updated
                if (complexTags > 0)
                {
                    DialogResult result = MessageBox.Show(
                        "Only simple tags can be modified.\r\n" +
                        string.Format("{0} non-simple tags have been modified. These will be ignored.\r\n", complexTags) +
                        "Do you wish to continue?",
                        DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.No)
                    {
                        // Returning here skips the reset at the end of the method, so the user's
                        // edits remain in the list.
                        return;
                    }
                }

                // This return also skips the reset, leaving the list in place.
                if (newTags.Count == 0 || libraryCheckedListBox.CheckedItems.Count == 0)
                {
                    MessageBox.Show("Nothing to update", @DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                List<IDocumentLibraryInfoDescriptor> ilds = new List<IDocumentLibraryInfoDescriptor>();

                foreach (LibraryCheckedItem item in libraryCheckedListBox.CheckedItems)
                {
                    ilds.Add(item.Library);
                }

                // IsResultOk is set only if UpdateTags returns without throwing.
                DocumentLibraryUtil.Instance.Assembly.UpdateTags(ilds, newTags);
                IsResultOk = true;
                
                MessageBox.Show("Document tags updated. Please check logs to make sure all documents were updated successfully.", @DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred running the Document tags update.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Sits after the try block, so it runs after a successful update and after a caught
            // error, clearing the list and unlocking library choice; the early returns above skip
            // it.
            OnResetButtonClick(null, null);
        }

        /// <summary>
        /// Select a .txt file to import
        /// </summary>
        /// <param name="initialDirectory">initial directory to look into</param>
        /// <returns>absolute path of the selected file, null if no file is selected</returns>
        private string SelectTextFile(string initialDirectory)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = @"xml files (*.xml)|*.xml|All files (*.*)|*.*";
            fileDialog.InitialDirectory = initialDirectory;
            fileDialog.Title = @"Select a text file";
            // Null on cancel, which OnImportButtonClick handles through its File.Exists check.
            return (fileDialog.ShowDialog() == DialogResult.OK) ? fileDialog.FileName : null;
        }

        /// <summary>
        /// Clear the list view.
        /// </summary>
        private void ClearTagList()
        {
            // Removes from the last index down so that each removal leaves the indices still to
            // visit unchanged.
            for (int i = tagListViewEx.Items.Count - 1; i >= 0; --i)
            {
                tagListViewEx.Items[i].Remove();
            }
        }
    }

    /// <summary>
    /// The kinds of library whose tags the form sets up.
    /// </summary>
    public enum LibraryTagDlgType
    {
        PERSONAL_FEATURE_LIBRARY
    }
}
