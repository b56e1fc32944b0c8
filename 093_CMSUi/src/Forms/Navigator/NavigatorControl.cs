using System;
using System.Collections.Generic;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Navigator;
using CMS.Ui.Navigator.Case;
using CMS.Ui.Navigator.Client;
using CMS.Ui.Preference;
using CMS.Ui.Project;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using DevExpress.XtraTab;

namespace CMS.Ui.Forms.Navigator {
    /// <summary>Summary description for NavigatorControl.</summary>
    public class NavigatorControl : PreferenceXtraTabControl {
        #region Inner Classes

        /// <summary>
        /// Tab page that hosts the control supplied by a navigator snap-in, titled with the
        /// snap-in's Title.
        /// </summary>
        private class NavigatorSnapInPage : XtraTabPage {
            public NavigatorSnapInPage(INavigatorSnapIn navSnapIn) {
                Text = navSnapIn.Title;

                // The snap-in builds its control for the logged-on user, and that control fills
                // the page.
                System.Windows.Forms.Control control = navSnapIn.Invoke(Authentication.Instance.LoggedOnUser);
                control.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(control);
            }
        }

        #endregion Inner Classes

        #region Constants

        /// <summary> A constant defining whether to use Dynamic sub app loading for the Navigator control.</summary>
        public const string CMS_NAVIGATOR_DYNAMIC = "cms.navigator.dynamic";

        /// <summary> A constant defining the default dynamic loading value for the Navigator control.</summary>
        public const bool CMS_NAVIGATOR_DYNAMIC_DEFAULT = false;

        /// <summary> String containing the name of the control whose preferences are to be configured.</summary>
        public const string P_EXPLORER_NAVIGATOR_CONTROL = "explorerNavigatorControl";

        #endregion Constants

        private static NavigatorControl instance;

        /// <summary>Provides a reference to the single NavigatorControl instance.</summary>
        public static NavigatorControl Instance {
            // Lazily created singleton with no locking, so it must only be reached from the UI
            // thread.
            get {
                if (instance == null) {
                    instance = new NavigatorControl();
                }
                return instance;
            }
        }

        /// <summary>Initialises a new instance of the NavigatorControl class.</summary>
        private NavigatorControl() {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();

            //Retrieve preferences for this control
            LoadPreferences(P_EXPLORER_NAVIGATOR_CONTROL);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            BeginUpdate();

            // need to set once otherwise Xpo threads may infrequently try to initialise 
            // at the same time and will throw an exception
            CMS.Business.Util.AsposeLicenceHelper.SetLicences();

            Text = Local.Instance.GetText(100002);
            HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Right;
            HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
            LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            //Always add the list search navigtor page
            TabPages.Add(ListSearchNavigatorPage.Instance);

            if (CMSConfigurationSettings.GetConfigBoolean(CMS_NAVIGATOR_DYNAMIC, CMS_NAVIGATOR_DYNAMIC_DEFAULT)) {
                List<INavigatorSnapIn> navSnapIns = SnapInManager.Instance.NavigatorSnapIns;
                foreach (INavigatorSnapIn navSnapIn in navSnapIns) {
                    TabPages.Add(new NavigatorSnapInPage(navSnapIn));
                }
            } else {
                String isProject = CMSConfigurationSettings.AppSettings["cms.desktop.project"];
                if (isProject != String.Empty && Convert.ToBoolean(isProject)) {
                    TabPages.Add(new ProjectNavigatorControl());
                } else {
                    TabPages.Add(new ClientNavigatorPage());
                    TabPages.Add(new CaseNavigatorPage());

                    SelectedPageChanging += new TabPageChangingEventHandler(OnSelectedPageChanging);
                }
            }

            SelectedTabPageIndex = 1;

            EndUpdate();
        }

        /// <summary>
        /// The case page is initialised lazily on first selection. Initialised guards against
        /// repeating the work when the page is selected again.
        /// </summary>
        private void OnSelectedPageChanging(object sender, TabPageChangingEventArgs e) {
            if (e.Page is CaseNavigatorPage && !(e.Page as CaseNavigatorPage).Initialised) {
                (e.Page as CaseNavigatorPage).Initialise();
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            // Attempt to add back the Search page back as a preference
            int navPageIndex = SelectedTabPageIndex;

            // A search page is selected, so the saved index is moved one page on. A search page
            // therefore never becomes the remembered page.
            if ((SelectedTabPage is SearchNavigatorPage) || (SelectedTabPage is ListSearchNavigatorPage)) {
                // Example: with the list search page at index 0 selected, 1 is saved.
                navPageIndex = SelectedTabPageIndex + 1;
            }

            // Used only to time the save for the debug log below.
            long tickCount = System.DateTime.Now.Ticks;

            try {
                // A fresh dictionary is built each time, so only these three keys are saved. Keys
                // are matched without regard to case.
                Preferences = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

                Preferences.Add("oe.ui.tabControl." + P_EXPLORER_NAVIGATOR_CONTROL + ".Width", Width);
                Preferences.Add("oe.ui.tabControl." + P_EXPLORER_NAVIGATOR_CONTROL + ".Height", Height);
                Preferences.Add("oe.ui.tabControl." + P_EXPLORER_NAVIGATOR_CONTROL + ".SelectedTabPageIndex", navPageIndex);

                PreferenceController.Instance.SavePreferences(Preferences);
            } catch (Exception ex) {
                // A failed save is logged and does not stop disposal.
                CMSLogger.Logger.Warn("Failed to save user preferences for " + instance, ex);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " +
                                   new TimeSpan(DateTime.Now.Ticks - tickCount));

            // Called after the save so that Width, Height and the selected page are still
            // readable.
            base.Dispose(disposing);
        }
    } // Class
} // Namespace
