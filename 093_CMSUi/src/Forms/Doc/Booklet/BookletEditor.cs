/*
 * Shows one booklet editing window per case or client descriptor inside the desktop MDI parent. A
 * static registry keyed by descriptor ID makes GetInstance and ShowInstance return the existing
 * window for an ID instead of opening a second one. The registry entry is removed by CloseInstance
 * or when the window is disposed. On load, the booklet tab control is initialised in editing mode,
 * optionally with a target descriptor and folder for new booklets, and its dirty event drives the
 * prompt shown on closing. CloseAllInstances closes every registered window, with Cancel removed
 * from that prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Ui.Timesheet;
using CMS.Ui.Doc.Booklet;

using CMS.Business.Domain;

namespace CMS.Ui.Forms.Doc.Booklet {
    /// <summary>
    /// Editor window for the bundles of a case or client, one window per item.
    /// </summary>
    public class BookletEditor : AutoTimesheetForm {
        private BookletTabControl _bookletTabControl;
        private List<IBooklet> _booklets = null;
        private IDDInfoDescriptor _infoDes = null;
        private bool _dirty = false;
        /// <summary>
        /// Stays -1 until it is set through CreateInFolder; it is passed to Initialise only when
        /// CreateInInfo is set.
        /// </summary>
        private int _createInFolder = -1;

        /// <summary>
        /// To stop duplicate Tabs
        /// </summary>
        private static Dictionary<int, BookletEditor> _dialogs = new Dictionary<int, BookletEditor>();

        /// <summary>
        /// Shared by all editors and false only while CloseAllInstances runs. During that time the
        /// closing prompt offers only Yes and No, and a failed save does not cancel the close.
        /// </summary>
        private static bool _cancelButtonEnabled = true;

        #region Initialisation constructors

        /// <summary>
        /// Returns the registered editor for infoDes.ID if one exists, ignoring the booklets passed
        /// in. Otherwise it creates, configures and registers a new editor before anything shows
        /// it. infoDes must be non-null because its ID is read first.
        /// </summary>
        public static BookletEditor GetInstance(IDDInfoDescriptor infoDes, List<IBooklet> booklets) {
            if (_dialogs.ContainsKey(infoDes.ID)) {
                return _dialogs[infoDes.ID];
            }
            else {
                BookletEditor be = new BookletEditor();
                be.Booklets = booklets;
                be.InfoDes = infoDes;
                _dialogs.Add(infoDes.ID, be);
                return be;
            }
        }

        /// <summary>
        /// Uses the same lookup as the two-argument overload. The creation target and folder apply
        /// only to a newly created editor; an existing editor keeps its own.
        /// </summary>
        public static BookletEditor GetInstance(IDDInfoDescriptor infoDes, List<IBooklet> booklets, IDDInfoDescriptor createInInfo, int createInFolder) {
            if (_dialogs.ContainsKey(infoDes.ID)) {
                return _dialogs[infoDes.ID];
            }
            else {
                BookletEditor be = new BookletEditor();
                be.Booklets = booklets;
                be.InfoDes = infoDes;
                be.CreateInInfo = createInInfo;
                be.CreateInFolder = createInFolder;
                _dialogs.Add(infoDes.ID, be);
                return be;
            }
        }

        /// <summary>
        /// Returns false both for an ID with no registered editor and for one whose last dirty
        /// event reported clean.
        /// </summary>
        public static bool UnsavedChangesFor(int infoId) {
            return (BookletEditor._dialogs.ContainsKey(infoId) && BookletEditor._dialogs[infoId]._dirty);
        }

        /// <summary>
        /// Returns at once when the editor is already the active MDI child. Otherwise it attaches
        /// the editor to the MDI parent and shows it maximized.
        /// </summary>
        public static BookletEditor ShowInstance(IDDInfoDescriptor infoDes, List<IBooklet> booklets) {
            BookletEditor be = BookletEditor.GetInstance(infoDes, booklets);

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == be) {
                return be;
            }

            FormWindowState activeWindows = FormWindowState.Minimized;
            FormWindowState windowsToBe = FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null) {
                activeWindows = windowsToBe = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            be.MdiParent = DesktopMdiParent.Instance.MdiParent;
            be.WindowState = FormWindowState.Maximized;
            be.Show();
            be.BringToFront();
            return be;
        }

        /// <summary>
        /// This overload gives the editor the window state of the currently active child. The
        /// editor is shown in that state and set to it again after BringToFront. With no active
        /// child, it is shown minimized and then maximized. Example: an active child in Normal
        /// state gives Normal for both steps.
        /// </summary>
        public static BookletEditor ShowInstance(IDDInfoDescriptor infoDes, List<IBooklet> booklets, IDDInfoDescriptor createInInfo, int createInFolder) {
            BookletEditor be = BookletEditor.GetInstance(infoDes, booklets, createInInfo, createInFolder);

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == be) {
                return be;
            }

            FormWindowState activeWindows = FormWindowState.Minimized;
            FormWindowState windowsToBe = FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null) {
                activeWindows = windowsToBe = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            be.MdiParent = DesktopMdiParent.Instance.MdiParent;
            be.WindowState = activeWindows;
            be.Show();
            be.BringToFront();
            be.WindowState = windowsToBe;
            return be;
        }

        /// <summary>
        /// The registry entry is removed before Close is called, and any exception, including one
        /// from Close, is swallowed.
        /// </summary>
        public static void CloseInstance(int infoId) {

            try {
                if (_dialogs.ContainsKey(infoId)) {
                    BookletEditor be = _dialogs[infoId];

                    // A null entry returns early and leaves the key in the registry.
                    if (be == null)
                        return;

                    _dialogs.Remove(infoId);

                    be.Close();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// The keys are copied into a list first because CloseInstance removes entries, and
        /// removing from the dictionary while enumerating its Keys would throw.
        /// </summary>
        public static void CloseAllInstances() {
            _cancelButtonEnabled = false;

            List<int> idList = new List<int>();
            foreach (int infoId in _dialogs.Keys) {
                idList.Add(infoId);
            }
            foreach (int infoId in idList) {
                CloseInstance(infoId);
            }

            _cancelButtonEnabled = true;
        }

        #endregion

        public BookletEditor() {
            InitializeComponent();
        }

        public List<IBooklet> Booklets
        {
            set { _booklets = value; }
        }

        public IDDInfoDescriptor CreateInInfo
        {
            get;
            set;
        }

        public int CreateInFolder
        {
            get { return _createInFolder; }
            set { _createInFolder = value; }
        }

        /// <summary>
        /// Assigning the same descriptor again does nothing. A case descriptor also becomes the
        /// timesheet case and sets the timesheet text, while a client descriptor only sets the
        /// window title.
        /// </summary>
        public IDDInfoDescriptor InfoDes
        {
            get { return _infoDes; }
            set
            {
                if (InfoDes != null && InfoDes == value)
                    return;

                _infoDes = value;

                if (_infoDes is ICaseInfoDescriptor) {
                    ICaseInfoDescriptor caseDes = _infoDes as ICaseInfoDescriptor;
                    this.TimesheetCase = caseDes;
                    this.Text = TimesheetText = string.Format("Bundle Builder - {0}", caseDes.Name);
                }
                else if (_infoDes is IClientInfoDescriptor) {
                    IClientInfoDescriptor clientDes = (_infoDes as IClientInfoDescriptor);

                    if (clientDes != null) {
                        this.Text = string.Format("Bundle Builder - {0}", clientDes.Name);
                    }
                }
                else {
                    this.Text = "Bundle Builder";
                }
            }
        }

        void View_DirtyEvent(object sender, Events.DirtyEventArgs e) {
            _dirty = e.Dirty;
        }

        /// <summary>
        /// When the last tab is gone, the editor closes itself through CloseInstance, which also
        /// unregisters it.
        /// </summary>
        void _bookletTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            if (this._bookletTabControl.TabPages.Count == 0) {
                CloseInstance(_infoDes.ID);
            }
        }

        #region Overridden methods

        /// <summary>
        /// The title is rebuilt here. For a case, the client is fetched from the session by the
        /// case's ClientId, so case "X" of client "Y" gives "Bundle Builder - X (Y)".
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);

            if (InfoDes != null) {
                if (InfoDes is ICaseInfoDescriptor) {                    
                    IClientInfoDescriptor client = ClientMgmtSessionSingleton.Session
                        .GetClientDescriptor((InfoDes as ICaseInfoDescriptor).ClientId);
                    this.Text = TimesheetText = string.Format("Bundle Builder - {0} ({1})", InfoDes.Name, client.Name);
                }
                else {
                    // Only the descriptor name appears, because the format string refers to
                    // argument 1 and not argument 0.
                    this.Text = string.Format("Bundle Builder - {1}", DomainManager.Instance.CompoundDocument, InfoDes.Name);
                }
            }

            // The mode is set before Initialise. Both handlers are attached afterwards, so dirty
            // or selection changes raised during initialisation are not seen.
            this._bookletTabControl.BookletState = BookletControlState.BookletEditing;

            // Only a non-null CreateInInfo selects the Initialise overload that passes the
            // creation target and folder.
            if (CreateInInfo != null) {
                _bookletTabControl.Initialise(_infoDes, _booklets, CreateInInfo, CreateInFolder);
            }
            else {
                _bookletTabControl.Initialise(_infoDes, _booklets);
            }

            this._bookletTabControl.DirtyEvent += new Events.DirtyEventHandler(View_DirtyEvent);
            this._bookletTabControl.SelectedIndexChanged += new EventHandler(_bookletTabControl_SelectedIndexChanged);
        }

        /// <summary>
        /// Every tab with a view is saved, and any failure shows one warning and keeps the window
        /// open unless the prompt was shown without Cancel.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            // The prompt title is the compound document name followed by the descriptor name in
            // brackets.
            if (this._dirty) {
                DialogResult dr = System.Windows.Forms
                    .MessageBox.Show(this, "Do you want to save your changes?", DomainManager.Instance.CompoundDocument + " (" + _infoDes.Name + ")", (_cancelButtonEnabled ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo), MessageBoxIcon.Question);
                if (dr == DialogResult.Yes) {
                    bool error = false;

                    foreach (BookletTabPage page in this._bookletTabControl.TabPages) {
                        if (page.View == null) {
                            continue;
                        }

                        if (page.View.Controller.Save() == false) {
                            error = true;
                        }
                    }

                    if (error) {
                        MessageBox.Show(this, "Failed to save changes.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (_cancelButtonEnabled) {
                            e.Cancel = true;
                        }
                    }
                }
                else if (dr == DialogResult.Cancel) {
                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Unregisters the descriptor ID so that a later GetInstance creates a fresh editor. Remove
        /// on an absent key does nothing, and any exception during disposal is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                _dialogs.Remove(_infoDes.ID);

                if (disposing) {
                    if (components != null) {
                        components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch (Exception) { }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent() {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this._bookletTabControl = new BookletTabControl();
            this.SuspendLayout();
            //
            // _bookletTabControl
            //
            this._bookletTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bookletTabControl.Location = new System.Drawing.Point(0, 0);
            this._bookletTabControl.Name = "_bookletTabControl";
            this._bookletTabControl.SelectedIndex = 0;
            this._bookletTabControl.Size = new System.Drawing.Size(724, 496);
            this._bookletTabControl.TabIndex = 0;
            //
            // BundleExplorer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 496);
            this.Controls.Add(this._bookletTabControl);
            this.Name = "BundleExplorer";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
