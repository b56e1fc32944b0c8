using CMS.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Events;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;
using CMS.Ui.Doc.Booklet;
using CMS.Business.Booklet;
using CMS.Business.Security;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;

namespace CMS.Ui.Forms.Doc.Booklet
{
    /// <summary>
    /// This class handles the display of multiple booklets in the application, 
    /// each in their own tabpage of the control. These are usually launched 
    /// from a document toolbar.
    /// </summary>
    public class BookletTabControl : TabControl, INotificationSink, IPreference
    {
        #region Member variables

        public const string P_TAB_CONTROL = "oe.ui.booklet.";
        public const string P_BOOKLET_TAB_CONTROL = "bookletControl";
        public const string P_SELECTED_TAB = ".LastUsed";

        /// <summary>
        /// Event used to notify parent that a booklet is dirty.
        /// </summary>
        [field: NonSerialized]
        public event DirtyEventHandler DirtyEvent;

        private BookletControlState _bookletControlState = BookletControlState.ReadOnly;

        /// <summary>
        /// This is the registration number that is required to register with
        /// the notification manager.
        /// </summary>
        private int _notificationCookie = -1;

        /// <summary>
        /// This is a reference to the form to which we will pass to the bundle wizard
        /// for it to use as its parent. (Currently not used.)
        /// </summary>
        private Form _bookletWizardParentForm = null;

        /// <summary>
        /// The action method to launch when the user has the option to create a new booklet
        /// within the control.
        /// </summary>
        private string _createBookletAction = "CMS.Ui.Brief.LaunchBriefWizardAction,CMSUiLibrary";

        /// <summary>
        /// A reference to a descriptor.
        /// </summary>
        private IDDInfoDescriptor _infoDes = null;

        /// <summary>
        /// Collection of preferences
        /// </summary>
        private Dictionary<string, object> preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BookletTabControl()
        {
            // Registration happens in the constructor, so this control receives booklet events
            // from the moment it exists, including while it has no handle and before Initialise
            // has set the descriptor.
            _notificationCookie = NotificationMgmtSessionSingleton.Session.Register(
                this,
                EnumUtil.GetDescription(NotificationClass.BOOKLET),
                NotificationType.ALL);
        }

        #endregion

        /// <summary>
        /// Initalises the tab control, with a collection of tab pages.
        /// </summary>
        /// <param name="booklets"></param>
        public void Initialise(IDDInfoDescriptor infoDes, List<IBooklet> booklets)
        {
            _infoDes = infoDes;

            // Build the collection of tabpages
            // one for each booklet.
            foreach (IBooklet booklet in booklets)
            {
                BookletTabPage page = new BookletTabPage(booklet, _infoDes);
                // Pages take the state set on this control at this moment; setting BookletState
                // later does not change pages that already exist.
                page.BookletState = _bookletControlState;
                page.InfoDes = _infoDes;
                // If we are launching a booklet from a toolbar
                // This property will be set. Otherwise it defaults
                // to a certain value that defines the "create" 
                // toolbar.
                page.LaunchBookletAction = _createBookletAction;
                this.TabPages.Add(page);

                // Wire up our notification event handler.
                page.DirtyEvent += new CMS.Events.DirtyEventHandler(tabPage_DirtyEvent);
            }

            // NB: no saving performed
            this.LoadPreferences(P_BOOKLET_TAB_CONTROL + "." + _infoDes.ID);
        }

        /// <summary>
        /// Initalises the tab control, with a collection of tab pages.
        /// </summary>
        /// <param name="booklets">The collection of booklets.</param>
        /// <param name="createInInfo">The info # that this booklet is being launched from.this is useful for
        /// when adding new objects to the booklet.</param>
        /// <param name="createInFolder">The folder of the wp that that this booklet is being launched from.this is useful for
        /// when adding new objects to the booklet.</param>
        public void Initialise(IDDInfoDescriptor infoDes, List<IBooklet> booklets, IDDInfoDescriptor createInInfo, int createInFolder)
        {
            _infoDes = infoDes;

            // Build the collection of tabpages
            // one for each booklet.
            foreach (IBooklet booklet in booklets)
            {
                BookletTabPage page = new BookletTabPage(booklet, _infoDes);
                page.BookletState = _bookletControlState;
                page.InfoDes = _infoDes;
                page.CreateInInfo = createInInfo;
                page.CreateInFolder = createInFolder;
                // If we are launching a booklet from a toolbar
                // This property will be set. Otherwise it defaults
                // to a certain value that defines the "create" 
                // toolbar.
                page.LaunchBookletAction = _createBookletAction;
                this.TabPages.Add(page);

                // Wire up our notification event handler.
                page.DirtyEvent += new CMS.Events.DirtyEventHandler(tabPage_DirtyEvent);
            }

            // NB: no saving performed
            this.LoadPreferences(P_BOOKLET_TAB_CONTROL + "." + _infoDes.ID);
        }

        #region Properties

        /// <summary>
        /// Sets which booklet should be highlighted
        /// when the tab control is first displayed.
        ///
        /// This is necessary when the user clicks on a different tab
        /// of a document, but the booklet was already open and
        /// they want to view the previous used booklet.
        /// </summary>
        public int SelectedBooklet
        {
            set
            {
                // The loop casts every page to BookletTabPage, so any other TabPage added here
                // would throw.
                foreach (BookletTabPage page in this.TabPages)
                {
                    // If no booklet has this id, the current selection is left as it is.
                    if (page != null && page.Booklet != null && page.Booklet.ID == value)
                    {

                        this.SelectedTab = page;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Property for storing the handle to the parent form to which we will
        /// pass to any child forms that need to be opened (i.e.: the bundle wizard).
        /// </summary>
        public Form BookletWizardParent
        {
            get { return _bookletWizardParentForm; }
            set { _bookletWizardParentForm = value; }
        }

        /// <summary>
        /// The action method to use when the user wants to launch the new booklet window.
        /// </summary>
        public string CreateBookletAction
        {
            get { return _createBookletAction; }
            set { _createBookletAction = value; }
        }

        /// <summary>
        /// The descriptor id.
        /// </summary>
        public IDDInfoDescriptor InfoDes
        {
            get { return _infoDes; }
        }

        /// <summary>
        /// The user's rights over the booklets.
        /// </summary>
        public BookletControlState BookletState
        {
            get { return _bookletControlState; }
            set { _bookletControlState = value; }
        }

        #endregion

        /// <summary>
        /// Overriding the dispose method, allow some cleanup to be done
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The last used tab is saved before base disposal, while TabPages and SelectedTab are
            // still filled in. Dispose can run more than once, so this may save more than once.
            this.SaveLastUsedBooklet();
            if (disposing && _notificationCookie != -1)
            {
                NotificationMgmtSessionSingleton.Session.Unregister(_notificationCookie);
                _notificationCookie = -1;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Saves the last used booklet (IE the last tab that the user
        /// had open) in the preferences.
        /// </summary>
        public void SaveLastUsedBooklet()
        {
            // Nothing is saved before Initialise has set the descriptor, because the preference
            // key needs its ID.
            if (_infoDes == null)
            {
                return;
            }
            this.SavePreferences(P_BOOKLET_TAB_CONTROL + "." + _infoDes.ID);
        }

        #region Notification Handling

        /// <summary>
        /// Propagates the DirtyEvent message received from a tab page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabPage_DirtyEvent(object sender, DirtyEventArgs e)
        {
            if (this.DirtyEvent != null)
            {
                this.DirtyEvent(sender, e);
            }
        }


        #region INotificationSink Members

        void INotificationSink.OnEvent(ObjectEventArgs newEvent)
        {
            try
            {
                // Notifications can arrive before the window handle exists, and Invoke cannot
                // marshal to a control without a handle, so such events are dropped rather than
                // queued.
                if (!this.IsHandleCreated)
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("'IsHandleCreated == false' in CMS.Ui.Forms.Doc.Booklet.BookletTabControl.CMS.Business.Notification.INotificationSink.OnEvent(ObjectEventArgs newEvent)");
                    }

                    return;
                }

                // Only booklet-class events are handled; the class match ignores case, the same
                // way the registration in the constructor names the class.
                if (newEvent == null || String.Compare(newEvent.EventClass, EnumUtil.GetDescription(NotificationClass.BOOKLET), true) != 0)
                {
                    return;
                }

                int bookletId = -1;

                // The event payload can be either the booklet itself or just its integer id; any
                // other payload type is ignored, so nothing is added or removed.
                if (newEvent.EventObject is IBooklet)
                {
                    bookletId = ((IBooklet)newEvent.EventObject).ID;
                }
                else if (newEvent.EventObject is int)
                {
                    bookletId = (int)newEvent.EventObject;
                }
                else
                {
                    return;
                }

                switch (newEvent.EventType)
                {
                    case NotificationType.CREATE:
                        // Create a new tabpage for this booklet that has been created.
                        // We do not want to show all booklets.
                        IBooklet booklet = BookletMgmtSessionSingleton.Instance.GetBooklet(bookletId);

                        //If we could not get hold of the booklet, return.
                        if (booklet == null)
                        {
                            return;
                        }

                        // Don't add booklets to a BookletTabControl if they belong to a different descriptor.
                        if (booklet.InfoId != this.InfoDes.ID)
                        {
                            return;
                        }

                        // Create the new tab.
                        BookletTabPage bookletPage = new BookletTabPage(booklet, _infoDes);
                        bookletPage.BookletState = _bookletControlState;
                        bookletPage.InfoDes = _infoDes;

                        // Invoke the method on the control thread.
                        this.Invoke(new ThreadSafeTabPageDelegate(ThreadSafeAddTabPage), bookletPage);
                        // Wire up our event handler.
                        bookletPage.DirtyEvent += new CMS.Events.DirtyEventHandler(tabPage_DirtyEvent);
                        break;

                    case NotificationType.DELETE:
                        // Delete needs only the id, so an event that carries an int works even
                        // after the booklet itself is gone.
                        this.Invoke(new ThreadSafeDeleteBookletDelegate(ThreadSafeDeleteBooklet), bookletId);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so that a failure here never goes back into
                // the notification manager that raised the event.
                CMSLogger.Logger.Error(ex.StackTrace);
            }
        }

        #endregion

        private delegate void ThreadSafeTabPageDelegate(TabPage tabPage);

        /// <summary>
        /// Runs on the UI thread through Invoke; a new booklet's tab is selected straight away.
        /// </summary>
        private void ThreadSafeAddTabPage(TabPage tabPage)
        {
            if (tabPage == null)
            {
                return;
            }

            this.TabPages.Add(tabPage);
            this.SelectedTab = tabPage;
        }

        private delegate void ThreadSafeDeleteBookletDelegate(int bookletId);

        private void ThreadSafeDeleteBooklet(int bookletId)
        {
            // Only the first page whose booklet id matches is removed; the method returns at once,
            // so the collection is never changed while the loop is still running over it.
            foreach (BookletTabPage page in this.TabPages)
            {
                if (page == null)
                {
                    continue;
                }

                // Page.Booklet is used without a null check here, unlike in the SelectedBooklet
                // setter.
                if (page.Booklet.ID == bookletId)
                {
                    this.TabPages.Remove(page);
                    return;
                }
            }
        }

        #endregion //Notification Handling

        #region Preferences

        #region IPreference Members

        public bool SavePreferences(string instance)
        {
            long tv0 = System.DateTime.Now.Ticks;

            try
            {
                if (this.SelectedTab is BookletTabPage)
                {
                    BookletTabPage page = this.SelectedTab as BookletTabPage;
                    // The dictionary is replaced, not merged into, so only the last-used key is
                    // written; any other loaded preferences are not saved back.
                    this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    // Key example: for instance "bookletControl.42" the key is
                    // "oe.ui.booklet.bookletControl.42.LastUsed", and the value is the selected
                    // booklet's id.
                    this.Preferences.Add(P_TAB_CONTROL + instance + P_SELECTED_TAB, page.Booklet.ID);

                    PreferenceController.Instance.SavePreferences(this.Preferences);
                }
                else
                {
                    CMSLogger.Logger.Warn("Failed to save user preferences for " + instance + " - Tab is not of type BookletTabPage.");
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to save user preferences for " + instance, e);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + TimeSpan.FromTicks((long)(System.DateTime.Now.Ticks - tv0)));

            // This always returns true, even when nothing was saved or saving failed; failures
            // show up only in the log.
            return true;
        }

        public bool LoadPreferences(string instance)
        {
            long tv0 = System.DateTime.Now.Ticks;

            // The read uses the prefix "oe.ui.booklet." plus the instance, which matches the
            // prefix SavePreferences writes under, so a saved key comes back here.
            this.Preferences = PreferenceController.Instance.ReadPreferences(P_TAB_CONTROL + instance);

            try
            {
                foreach (KeyValuePair<string, object> preference in this.Preferences)
                {
                    // This matches by substring, so any returned key that contains ".LastUsed" is
                    // treated as a booklet id.
                    if (preference.Key.Contains(P_SELECTED_TAB))
                    {
                        // A value that does not parse throws, and the catch below ends the whole
                        // loop; ids with no matching tab leave the default selection in place.
                        int bundleId = int.Parse(preference.Value.ToString());

                        foreach (TabPage page in this.TabPages)
                        {
                            if (page is BookletTabPage)
                            {
                                if ((page as BookletTabPage).Booklet.ID == bundleId)
                                {
                                    this.SelectedTab = page;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to load user preferences for " + instance, e);
            }

            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + TimeSpan.FromTicks((long)(System.DateTime.Now.Ticks - tv0)));

            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get { return preferences; }
            set { preferences = value; }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// This class is a tab page specifically build to display
    /// a booklet and contains the BundleTreeControl.
    /// </summary>
    public class BookletTabPage : TabPage
    {
        #region Member variables

        private bool initialised = false;
        private BundleTreeControl treeControl = null;
        private IBooklet booklet = null;
        private BookletControlState bookletControlState = BookletControlState.ReadOnly;
        private Form bookletWizardParent = null;
        private string launchBookletAction = "CMS.Ui.Brief.LaunchBriefWizardAction,CMSUiLibrary";
        private IDDInfoDescriptor infoDes = null;
        private int createInFolder = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for creating a new tab page that displays a booklet.
        /// </summary>
        /// <param name="booklet">The booklet to display.</param>
        /// <param name="infoDes">The descriptor that the booklet belongs to.</param>
        public BookletTabPage(IBooklet booklet, IDDInfoDescriptor infoDes)
        {
            this.booklet = booklet;
            this.infoDes = infoDes;
            // The booklet must not be null, because its name is read at once to set the tab text.
            this.Title = booklet.Name;
        }

        #endregion

        /// <summary>
        /// Sets the text of the tabpage for display.
        /// </summary>
        public string Title
        {
            set
            {
                // Rename events from the tree go through this same setter, so the prefix stays on
                // the tab text after a rename.
                this.Text = String.Format("Bundle Title: {0}", value);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Initialise the component, can be called by any class that derives
        /// from tab page.
        /// </summary>
        public void InitialiseComponent()
        {
            this.treeControl = new BundleTreeControl();
            this.treeControl.BundleName = this.booklet.Name;
            this.treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeControl.Location = new System.Drawing.Point(0, 0);
            this.treeControl.Name = "bookletViewer1";
            this.treeControl.Size = new System.Drawing.Size(446, 200);
            this.treeControl.TabIndex = 0;
            this.treeControl.Text = "";

            this.Controls.Add(this.treeControl);
            this.Location = new System.Drawing.Point(4, 22);
            this.Size = new System.Drawing.Size(438, 398);
            this.TabIndex = 0;
            this.UseVisualStyleBackColor = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property for storing the handle to the parent form to which we will
        /// pass to any child forms that need to be opened (i.e.: the bundle wizard).
        /// </summary>
        public Form BookletWizardParent
        {
            get { return bookletWizardParent; }
            set { bookletWizardParent = value; }
        }

        /// <summary>
        /// The action method to call when the user wants to launch the booklet wizard.
        /// </summary>
        public string LaunchBookletAction
        {
            get { return launchBookletAction; }
            set { launchBookletAction = value; }
        }

        /// <summary>
        /// The descriptor that this booklet belongs to.
        /// </summary>
        public IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set { infoDes = value; }
        }

        /// <summary>
        /// The descriptor that a booklet should be launched from if it is launched
        /// in the context of a document.
        /// </summary>
        public IDDInfoDescriptor CreateInInfo { get; set; }

        /// <summary>
        /// The folder that a booklet should be launched from if it is launched
        /// in the context of a document.
        /// </summary>
        public int CreateInFolder
        {
            get { return createInFolder; }
            set { createInFolder = value; }
        }

        /// <summary>
        /// The user's rights in this booklet.
        /// </summary>
        public BookletControlState BookletState
        {
            get { return bookletControlState; }
            set { bookletControlState = value; }
        }

        /// <summary>
        /// The tree view control that is displayed in this tabpage.
        /// </summary>
        public IBookletView View
        {
            get { return this.treeControl; }
        }

        /// <summary>
        /// The Booklet being dispayed in this tab page
        /// </summary>
        public IBooklet Booklet
        {
            get { return booklet; }
        }

        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The tree is built lazily on the first paint, so tabs that are never shown never
            // create a tree or a controller or subscribe to anything.
            if (initialised)
            {
                return;
            }

            try
            {
                // If this throws, nothing is retried; initialised is still set below, so the page
                // stays empty instead of failing again on every repaint.
                this.InitialiseComponent();

                // Initialise the BundleTreeControl.
                IBookletController controller = new BookletController();

                // These values are copied when the tree is first built; changing
                // LaunchBookletAction, BookletWizardParent or BookletState after the first paint
                // has no effect on the tree.
                this.treeControl.LaunchBookletAction = launchBookletAction;
                this.treeControl.BundleWizardParent = bookletWizardParent;
                this.treeControl.Controller = controller;
                // This method needs to subscribe to some notifications
                controller.SetView(this.treeControl, this.infoDes, this.booklet, bookletControlState, this.CreateInInfo, this.CreateInFolder);

                // Watch out for dirty events.
                treeControl.Controller.DirtyEvent += new DirtyEventHandler(OnTreeControlDirtyEvent);
                // Watch out for rename events.
                treeControl.Controller.RenameEvent += new RenameEventHandler(OnTreeControlRenameEvent);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            initialised = true;
        }

        #region Event Handling

        private void OnTreeControlDirtyEvent(object sender, DirtyEventArgs e)
        {
            if (this.DirtyEvent != null)
            {
                this.DirtyEvent(sender, e);
            }
        }

        /// <summary>
        /// Handler for handling the rename event on the tree view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeControlRenameEvent(object sender, RenameEventArgs e)
        {
            // The tab title follows renames made in the tree, so the tab text stays in step with
            // the booklet name.
            this.Title = e.NewName;
        }

        /// <summary>
        /// Event used to notify parent that the tree view is dirty.
        /// </summary>
        [field: NonSerialized]
        public event DirtyEventHandler DirtyEvent;

        #endregion
    }
}
