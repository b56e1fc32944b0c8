/*
 * Builds the Document page of the options dialog: Initialise registers one control per
 * configuration key, with its label and default, on the base options page. Every control except
 * the first button is passed to RegisterForDirtyNotifications, so a change to it can mark the page
 * as modified. Several buttons open small dialogs that read a setting from
 * CMSConfigurationSettings, let the user edit it, and write it back to AppSettings only when the
 * dialog returns OK. The explorer sorting button instead reads and writes per-user list
 * preferences through PreferenceController, turning stored keys into a column index map, a sort
 * order and a sort column.
 */
using CMS.Business.Doc;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Options.Tab;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Archive.Cleanup;
using CMS.Ui.Options;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Util;
using log4net;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Summary description for DocumentOptionsTabPage.
    /// </summary>
    public class DocumentOptionsTabPage: ACheckBoxOptionsTabPage
	{
        /// <summary>
        /// Config key for showing the check-in dialog; the other keys on this page are inline
        /// literals or constants from UiConstants and the config key classes.
        /// </summary>
        private const string CHECKIN_DIALOG_KEY = "cms.checkin.dialog";

        /// <summary>
        /// Populates the tab; each call pairs a config key with a label and a default, and the
        /// wrapping calls hook the new control into dirty tracking.
        /// </summary>
        public override bool Initialise()
        {
            // This button runs the workarea purge at once instead of holding a value, and it is
            // the only control not registered for dirty notifications.
            RegisterButton("cms.workarea.purge", "Clean Workarea Now", new EventHandler(OnCleanWorkarea));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.workarea.purge.onstartup", "Clean Workarea On Startup", false, IOUnitSpace));

            // The zero-byte file option is offered only to users with the Administrator role;
            // other users never get that checkbox.
            if (Ui.Util.Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
            {
                RegisterForDirtyNotifications(RegisterCheckBox(FenroRaConfigKeys.CMS_DOCUMENT_PREVENT_0_BYTE_FILES, FenroRaConfigKeys.CMS_DOCUMENT_PREVENT_0_BYTE_FILES_DESCRIPTION,false, IOUnitSpace));
            }

            RegisterForDirtyNotifications(RegisterCheckBox(CHECKIN_DIALOG_KEY, "Display Version Check In Dialog", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.CHECKIN_DOCS_MANDATORY_COMMENT_DIALOG_SHOW, "Require a comment on Version Check In Dialog", false, IOUnitSpace));
            // The label includes the domain's singular case name, read once when the page is
            // initialised.
            RegisterForDirtyNotifications(RegisterCheckBox("cms.checkin.dialog.show", "Check In all documents when " + DomainManager.Instance.CaseSingular + " is closing", true, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.CHECKIN_DOCS_ON_APP_CLOSE_KEY, "Check In all documents when the application is closing", false, IOUnitSpace)); 
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_PROMPT_FOR_CHECKOUT_ON_OPEN, "Display Checkout Dialog when opening Documents", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN, "Automatically Checkout Documents before opening", false, IOUnitSpace));
            // This button edits its setting through OnSelectAutoCheckoutDocumentTypes instead of
            // holding a value in a control, yet it is still registered for dirty notifications.
            RegisterForDirtyNotifications(RegisterButton(UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS, "Document Types to Automatically Checkout before opening", new EventHandler(OnSelectAutoCheckoutDocumentTypes)));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.SHOW_MULTI_DOCS_OPEN_WARNING_KEY, "Show multiple document operation warning", true, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.AUTO_REPLY_INTERNAL_MAIL_CHECKIN_KEY, "Auto reply for Internal Mail checkins", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.AUTO_REPLY_INTERNAL_MAIL_DIALOG, "Show Internal Mail screen on auto reply Internal Mail checkins", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_RENAME_ON_COPY, "Allow a document to be renamed when copied", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_RENAME_ON_ADD_QUICK, "Allow Add Quick documents to be renamed", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.assembly.locally", "Create Library documents on the local machine", true, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.library.keep.character.style", "Keep source Character style when importing documents from Library", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.action.open", "Open documents when adding a new document or copying a document", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.template.action.open", "Open documents when adding a new document from a Library", false, IOUnitSpace));
            // The value behind this key is stored in milliseconds, but OnNotifyTimeButtonClicked
            // shows and accepts whole seconds.
            RegisterForDirtyNotifications(RegisterButton("cms.template.action.taskbar.stay", "Notification display time (secs) when adding multiple Library documents", new EventHandler(OnNotifyTimeButtonClicked)));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.template.addfromlibrary.savecontext", "Remember last folder when adding from Library (note this may impact the speed of opening the library form)", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.word.single.window", "Using all Word windows in the taskbar setting", false, IOUnitSpace));
            // Free-text setting with a default of "100"; no validator is attached to it here.
            RegisterForDirtyNotifications(RegisterTextBox("cms.word.single.window.wait", "Wait for Word delay", "100"));
            
            // Each option key maps to a one-entry dictionary of label to default state; only the
            // schema-order ascending option defaults to true, so the radio group starts with that
            // choice marked.
            Dictionary<string, Dictionary<string, bool>> sortOptions = new Dictionary<string, Dictionary<string, bool>>();
            sortOptions["cms.doc.folders.sort.alpha.asc"] = new Dictionary<string, bool> { { "Sort all folders alphabetically in ascending order", false } };
            sortOptions["cms.doc.folders.sort.alpha.desc"] = new Dictionary<string, bool> { { "Sort all folders alphabetically in descending order", false } };
            sortOptions["cms.doc.folders.sort.schema.sub.asc"] = new Dictionary<string, bool> { { "Sort root folders in schema order and sub folders in ascending order", true } };
            sortOptions["cms.doc.folders.sort.schema.sub.desc"] = new Dictionary<string, bool> { { "Sort root folders in schema order and sub folders in descending order", false } };
            RegisterForDirtyNotifications(RegisterRadioButtons("Sort Document Explorer Folders", sortOptions, IOUnitSpace));
            
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_DRAGDROP_DIALOG_KEY, "Display dialog when dragging a file onto a Document Explorer Folder", true, IOUnitSpace));
            // Its default comes from UiConstants rather than from a literal.
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_DRAG_KEY, "Allow documents to be dragged from out of the explorer", UiConstants.EXPLORER_DRAG_KEY_DEFAULT, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_DRAG_AS_LINK_KEY, "Allow Documents to be Dropped as Linked Documents", true, IOUnitSpace));
            // The label takes localised text for the library item name, fetched when the tab is
            // initialised.
            RegisterForDirtyNotifications(RegisterCheckBox("cms.doc.import.checkchildnodes", string.Format("Select all Sub Documents when a Folder is selected in Add From Library or Add {0}", Local.Instance.GetText(LocalisationKey.Library_Template_s_200033)) , false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.addprecedent.display", string.Format("Display Add {0} menu", Local.Instance.GetText(LocalisationKey.Library_Template_s_200033)), false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox(UiConstants.EXPLORER_COPYPASTE_LINKED_DOCUMENTS, "Include Linked Documents when Copying", true, IOUnitSpace));
            
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.create.properties.show", "Display the document properties dialog when a document is created/imported", false, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.checkin.properties.show", "Display the document properties dialog when a document is checked-in", false, IOUnitSpace));
            
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.checkout.cascading", "Enable cascading checkouts", true, IOUnitSpace));
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.checkin.cascading", "Enable cascading checkins", true, IOUnitSpace)); 
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.delete.cascading", "Enable cascading deletes", false, IOUnitSpace));


            RegisterForDirtyNotifications(RegisterCheckBox("cms.wordtopdf.interop", "Convert to PDF using Microsoft Office", false, IOUnitSpace));

            RegisterForDirtyNotifications(RegisterButton("cms.email.import.format", "Set Email Import Name Format", new EventHandler(OnSetEmailFormatSelected)));
            RegisterForDirtyNotifications(RegisterButton("cms.documentexplorer.preferences.saveonexit", "Document Explorer Sorting Preferences", new EventHandler(OnDocumentExplorerPreferencesSelected)));
            
            RegisterForDirtyNotifications(RegisterCheckBox("cms.document.preview.enabled", "Enable Document Preview", false, IOUnitSpace)); 


            RegisterForDirtyNotifications(RegisterCheckBox("cms.paged.document.explorer", "Enable Document Paging", true, IOUnitSpace));
            // Page sizes are offered as strings, with "200" as the default here; the label is
            // padded with trailing spaces to 21 characters, and the Internal Mail label below to
            // 23.
            RegisterForDirtyNotifications(RegisterComboBox("cms.paged.document.explorer.size", "Documents per Page".PadRight(21, ' '), new System.Collections.Generic.List<string>() { "10", "20", "50", "100", "200", "500", "750", "1000" }, "200"));
            RegisterForDirtyNotifications(RegisterComboBox("cms.activity.explorer.page.size", "Activity Items per Page", new System.Collections.Generic.List<string>() {"10", "20", "50", "100", "200", "500", "750", "1000"}, "50"));
            RegisterForDirtyNotifications(RegisterComboBox("cms.paged.internalmail.explorer.size", "Internal Mail per Page".PadRight(23, ' '), new System.Collections.Generic.List<string>() { "10", "20", "50", "100", "200", "500", "750", "1000" }, "50"));
            RegisterForDirtyNotifications(RegisterCheckBox(BrineRenConfigKeys.CMS_DOCUMENT_AUTOMATICALLY_PRINT_EMAILS, BrineRenConfigKeys.CMS_DOCUMENT_AUTOMATICALLY_PRINT_EMAILS_DESCRIPTION, false, IOUnitSpace));

            // Always reports success; the results of the registration calls above are not checked.
            return true;
        }

        /// <summary>
        /// Name, tooltip and description are fixed strings, and the tab type reported below is
        /// Disk.
        /// </summary>
        public override string GetTabName()
        {
            return "Document";
        } 

        public override string GetTabTooltip()
        {
            return "This Tab contains Document options";
        }

        public override string GetTabDescription()
        {
            return "This Tab contains Document options";
        }

        public override OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.Disk;
        }

        /// <summary>
        /// Shows the stored millisecond value as whole seconds and saves seconds back as
        /// milliseconds: the default 10000 shows as "10", a stored 2500 shows as "2" because of
        /// integer division, and entering "5" saves "5000". A parse failure at save time is logged
        /// and the old value is kept.
        /// </summary>
        private void OnNotifyTimeButtonClicked(object sender, EventArgs e)
        {
            try
            {
                SingleInputForm sf = new SingleInputForm();
                sf.Text = DomainManager.Instance.Domain;
                sf.Title = "Notification Display Seconds";
                sf.Description = "Enter the number of seconds notifications should stay visible";
                // The form is given NotifyTimeValidation to check what the user enters.
                sf.Validator = new SingleInputForm.SingleInputFormValidateMethod(NotifyTimeValidation);
                sf.Value = (CMSConfigurationSettings.GetConfigInt("cms.template.action.taskbar.stay", 10000) / 1000).ToString();
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        CMSConfigurationSettings.AppSettings["cms.template.action.taskbar.stay"] = (int.Parse(sf.Value) * 1000).ToString();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                
            }

        }

        /// <summary>
        /// Returns an empty string when the text is a whole number of at least 1 and the error
        /// message otherwise: "3" passes, while "0", "-2" and "abc" are rejected. TryParse
        /// overwrites the starting 10, so that value is never used.
        /// </summary>
        private string NotifyTimeValidation(string text)
        {
            int seconds = 10;
            if (!int.TryParse(text, out seconds) || seconds < 1)
            {
                return "Please enter a valid seconds value greater than 0";
            }
            return string.Empty;
        }

        private void OnSetEmailFormatSelected(object sender, EventArgs e)
        {
            // Falls back to a pattern of date plus subject when no format has been saved.
            String value = CMSConfigurationSettings.GetConfigString("cms.email.import.format", "[[date=yyyy-MM-dd HH.mm]] [subject]");

            EmailFormatInputForm sf = new EmailFormatInputForm();
            sf.Text = DomainManager.Instance.Domain;
            sf.Value = value;
            // Passes a length cap of 120 and a list of characters the form is to reject.
            sf.MaxLength = 120;
            sf.DisallowCharacters = new string[] { "\\", "/", "*", ":", "?", "\"", "<", ">", "|", "€", "~", "£", "$" };
            sf.Title = "Specify the name format for imported emails";
            sf.Description = "The date format can be adjusted with [date=???] [subject] [userinitials] [userfriendlyname] [username] [fromName] [fromEmail] [toName] [toEmail]." +
                              "\nThe date format can take the following form. yyyy for year, MM for month number, dd for day number, HH for hour and mm for minute.";



            // Saved only on OK; cancelling leaves the stored format unchanged.
            if (sf.ShowDialog() == DialogResult.OK)
            {
                CMSConfigurationSettings.AppSettings["cms.email.import.format"] = sf.Value;
            }




        }

        /// <summary>
        /// Edits the comma-separated extension list that the automatic checkout option uses; on OK
        /// the text is saved as entered, with no validation here.
        /// </summary>
        private void OnSelectAutoCheckoutDocumentTypes(object sender, EventArgs e)
        {
            SingleInputForm sf = new SingleInputForm();
            sf.Text = DomainManager.Instance.Domain;
            sf.Title = "Auto Checkout document types";
            sf.Value = CMSConfigurationSettings.GetConfigString(UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS, UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS_DEFAULT);
            sf.Description = "Lists the extensions of all document types that the 'Automatically Checkout Documents before opening' settings applies to. Each extension is separated by a comma.";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                CMSConfigurationSettings.AppSettings[UiConstants.EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS] = sf.Value;
            }
        }

        /// <summary>
        /// Asks for confirmation first and shows the age limit from cms.workarea.purge.days, or 30
        /// when that key is unset; answering No skips the purge.
        /// </summary>
        private void OnCleanWorkarea(object sender, EventArgs e)
        {
            if (MessageBox.Show(string.Format("Are you sure you want to Clean your workarea. This will remove all readonly files older than {0} days from the local machine.", CMSConfigurationSettings.GetConfigInt("cms.workarea.purge.days",30)),
                DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The outer finally restores the default cursor whether the purge succeeds or the
            // inner catch reports a failure.
            try
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Runs on the UI thread inside this click handler, which is why the wait
                    // cursor is shown first.
                    WorkareaPurgeManager.Instance.DoWorkareaPurge();

                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show("A problem occured while attempting to clean your workarea", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the saved Document Explorer list preferences, lets the user change the
        /// save-on-exit flag, the sort order and the sort column, then writes those back. Missing
        /// or unreadable entries leave the defaults of ascending order and column 0.
        /// </summary>
        private void OnDocumentExplorerPreferencesSelected(object sender, EventArgs e)
        {
            bool saveOnExit = CMSConfigurationSettings.GetConfigBoolean("cms.documentexplorer.preferences.saveonexit", true);

            // Loading user preferences
            string listName = "oe.ui.treelist.documentExplorerList";
            Dictionary<string, object> preferences = Ui.Preference.PreferenceController.Instance.ReadPreferences(listName);

            Dictionary<string, int> columnWidths = new Dictionary<string, int>();
            SortOrder order = SortOrder.Ascending;
            int sortColumn = 0;

            foreach (KeyValuePair<string, object> pair in preferences)
            {
                // Load column indexes
                try
                {
                    // A key such as oe.ui.treelist.documentExplorerList.column.Name.index splits
                    // into seven parts, which gives path[5] = Name and path[6] = index.
                    string[] path = pair.Key.Split('.');

                    //postion 5 is the column name and position 6 is width or index
                    if (pair.Key.Contains(".column."))
                    {
                        string columnName = path[5];
                        string wOrI = path[6];

                        // need to remove out the width column unless we want to use it later
                        if (!wOrI.ToLower().Equals("index"))
                        {
                            continue;
                        }

                        // Only index entries reach this line, so the dictionary named columnWidths
                        // holds column indexes; a repeated column name makes Add throw, and that
                        // key is logged and skipped.
                        columnWidths.Add(columnName, int.Parse(pair.Value.ToString()));
                    }
                    else if (pair.Key.Contains(".Sort.Order"))
                    {
                        // Any stored value other than the text of SortOrder.Ascending, None
                        // included, is read as Descending.
                        order = pair.Value.ToString() == SortOrder.Ascending.ToString() ? SortOrder.Ascending : SortOrder.Descending;
                    }
                    else if (pair.Key.Contains(".Sort.Column"))
                    {
                        // A non-numeric value throws here and is logged, which leaves the sort
                        // column at its previous value.
                        sortColumn = int.Parse(pair.Value.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // Errors are caught per key, so one bad entry does not stop the remaining
                    // entries from loading.
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + pair.Key, ex);
                }
            }

            DocumentExplorerSortPreferencesForm sf = new DocumentExplorerSortPreferencesForm(saveOnExit, columnWidths, order, sortColumn);
            sf.Text = DomainManager.Instance.Domain;

            if (sf.ShowDialog() == DialogResult.OK)
            {
                DateTime start = DateTime.Now;
                try
                {
                    // The flag is stored as the lower-case text "true" or "false".
                    CMSConfigurationSettings.AppSettings["cms.documentexplorer.preferences.saveonexit"] = sf.SaveOnClose ? "true" : "false";

                    // The new dictionary holds only the two sort keys, so this dialog does not
                    // write back the column indexes read above.
                    preferences = new Dictionary<string, object>();

                    preferences.Add("oe.ui.treelist.documentExplorerList.Sort.Order", sf.Order);
                    preferences.Add("oe.ui.treelist.documentExplorerList.Sort.Column", sf.SortColumn);

                    Ui.Preference.PreferenceController.Instance.SavePreferences(preferences);
                }
                catch (Exception ex)
                {
                    // A save failure is logged as a warning, and the user is not told.
                    CMSLogger.Logger.Warn("Failed to save user preferences for documentExplorerList", ex);
                }
                // The elapsed time is logged even when saving failed.
                CMSLogger.Logger.Debug("Saved user preferences for documentExplorerList in " + new TimeSpan(DateTime.Now.Ticks - start.Ticks).ToString());
            }
        }
	}
}
