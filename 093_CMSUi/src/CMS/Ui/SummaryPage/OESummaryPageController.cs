using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Plugin;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Lazy singleton that discovers plugin panels and owns the single summary page instance.
    /// </summary>
    public class OESummaryPageController
    {
        private static OESummaryPageController _instance;
        private static OeSummaryPage _oePageInstance;

        public static OESummaryPageController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OESummaryPageController();
                }
                return _instance;
            }
        }
        
        public OeSummaryPage SummaryPage
        {
            get 
            {
                // A closed page is disposed, so a new one is created on next access instead of
                // reusing the dead form.
                if (_oePageInstance == null || _oePageInstance.IsDisposed)
                {
                    _oePageInstance = new OeSummaryPage();
                }
                return _oePageInstance;
            }
        }

        private object _locker = new object();
       
        private OESummaryPageController()
        {
            

        }


        /// <summary>
        /// Gets a list of the components that want to contribute to the overall Summary Page
        /// </summary>
        /// <returns></returns>
        public List<ISummaryPageComponent> GetContributingCommponents()
        {
            // On any discovery failure the error is logged and whatever was collected so far is
            // returned, never null.
            List<ISummaryPageComponent> contributions = new List<ISummaryPageComponent>();
            try
            {
                PluginManager manager = new PluginManager();
                manager.PluginType = typeof(ISummaryPageComponent);
                manager.InterfacePlugin = true;
                foreach (object obj in manager.GetPlugins())
                {
                    // The plugin manager returns objects; anything not implementing the interface
                    // is skipped.
                    if (obj is ISummaryPageComponent)
                    {
                        contributions.Add(obj as ISummaryPageComponent);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("OESummaryPageController failed to get contributing components", e);
            }

            return contributions;
        }

        public List<ISummaryPageOptionsComponent> GetContributingOptionsComponents()
        {
            List<ISummaryPageOptionsComponent> contributions = new List<ISummaryPageOptionsComponent>();
            try
            {
                PluginManager manager = new PluginManager();
                manager.PluginType = typeof(ISummaryPageOptionsComponent);
                manager.InterfacePlugin = true;
                foreach (object obj in manager.GetPlugins())
                {
                    if (obj is ISummaryPageOptionsComponent)
                    {
                        contributions.Add(obj as ISummaryPageOptionsComponent);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("OESummaryPageController failed to get contributing options components", e);
            }

            return contributions;
        }

        /// <summary>
        /// Opens the OE Summary Page.
        /// </summary>
        /// <param name="onStartup">If true, this function will open the page only if the preference is set to launch on startup.</param>
        public void OpenOESummaryPage(bool onStartup)
        {
            try
            {
                // Startup opening is opt-in: with no stored preference the page stays closed.
                if (onStartup)
                {
                    Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences(OESummaryPageStartupOptions.P_LAUNCH_ON_STARTUP);
                    if (!PreferenceController.GetBooleanValue(prefs, OESummaryPageStartupOptions.P_LAUNCH_ON_STARTUP, false))
                    {
                        return;
                    }
                }
                //don't open up another one
                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == SummaryPage)
                {
                    return;
                }

                //depending on if the page is opening on startup..set default state accordingly
                //messiness during startup screws up setting og WindowState when it is minimized, so we'll default it to minimized, and then this startup
                //isnt't too brutally obvious
                FormWindowState initState = FormWindowState.Minimized;
                FormWindowState defState = FormWindowState.Maximized;
                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                {
                    //initialize this so that they both match the state of the active child form
                    initState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                    defState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                }

                SummaryPage.MdiParent = DesktopMdiParent.Instance.MdiParent;
                // The state is set before Show and again after, so the page appears in the first
                // state and settles in the second.
                SummaryPage.WindowState = initState;
                SummaryPage.Show();
                SummaryPage.BringToFront();
                SummaryPage.WindowState = defState;

                //this is needed to workaround a problem in Care Manager Desktop where we can't set the 
                //windw state of a form on startup when we are unable to open the summary page on startup
                if (onStartup)
                {
                    // A throwaway maximized child is shown and closed at startup only, to apply
                    // the window state as the earlier comment describes.
                    Form form = new Form();
                    form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    form.WindowState = FormWindowState.Maximized;
                    form.Show();
                    form.BringToFront();
                    form.Close();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to open OESummaryPage", e);
            }

            
        }


        public void OnOptionsClick(object sender, EventArgs e)
        {
            try
            {
                
                OESummaryPageOptionsDialog.Instance.StartPosition = FormStartPosition.CenterParent;
                // The options dialog is a shared instance shown modally, centred over its owner.
                OESummaryPageOptionsDialog.Instance.ShowDialog();
            }
            catch (Exception ee)
            {
                CMSLogger.Logger.Error("Failed to open OESummaryPageOptionsDialog", ee);
            }
        }
        
    }
}
