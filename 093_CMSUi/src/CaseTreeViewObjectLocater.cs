/*
 * Brings each case in the list into view in the client navigator. It first tries the "My Cases"
 * navigator and otherwise falls back to the all-clients navigator, each time also switching to the
 * matching inner tab. Items that are not case descriptors are skipped.
 */
using System;
using System.Collections;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Client;

using CMS.Business.Doc;
using CMS.Ui.Diary;
using CMS.Ui.Document;
using CMS.Ui.Navigator;
using CMS.Business.Search;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.DataDriven;
using CMS.Ui.Navigator.Client;

namespace CMS.Ui
{
    public class CaseTreeViewObjectLocater : IUiObjectLocater
    {
        /// <summary>
        /// Items are handled in list order. An exception from any item is logged and ends the loop,
        /// so items after it are not located.
        /// </summary>
        public void Locate(ArrayList infos)
        {
            try
            {
                foreach (object o in infos)
                {
                    ICaseInfoDescriptor caseDesc = o as ICaseInfoDescriptor;
                    if (caseDesc != null)
                    {
                        // The list search page must be hosted in the DotNetMagic tab control. If
                        // it is not, the method returns at once and skips every remaining item,
                        // not only this one.
                        Crownwood.DotNetMagic.Controls.TabControl tabControl = ListSearchNavigatorPage.Instance.Parent as Crownwood.DotNetMagic.Controls.TabControl;
                        if (tabControl == null)
                        {
                            return;
                        }

                        // The page is found by its localised title. Its first child control is
                        // expected to be the client navigator tab control; if the cast fails,
                        // tabClientsControl is null.
                        Crownwood.DotNetMagic.Controls.TabPage clientTab = tabControl.TabPages[Local.Instance.GetText(200103)]; // "Clients"
                        ClientNavigatorTabControl tabClientsControl = clientTab.Controls[0] as ClientNavigatorTabControl;

                        // When "cms.use.myview" is false (it defaults to true), nothing at all is
                        // done for the case.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.use.myview", true))
                        {
                            clientTab.Selected = true;
                            MyClientCaseNavigator myClientCaseNav = MyClientCaseNavigator.GetInstance();
                            // The boolean from SelectCase decides the route: true means the case
                            // was selected in the My Cases navigator. The inner tab is matched by
                            // a case-insensitive title comparison, and if no title matches, the
                            // current tab stays selected.
                            if (myClientCaseNav.SelectCase(caseDesc))
                            {
                                foreach (DevExpress.XtraTab.XtraTabPage tabPage in tabClientsControl.TabPages)
                                    if (String.Compare(tabPage.Text, Local.Instance.GetText(200100), true) == 0) // "My Cases"
                                    {
                                        tabClientsControl.SelectedTabPage = tabPage;
                                        break;
                                    }
                            }
                            else
                            {
                                // Need to be able to hide the all Clients for Enterprise Profile
                                // configration setting is set to true by default.
                                if (!CMSConfigurationSettings.GetConfigBoolean("cms.view.allclients.on", true))
                                    return;    

                                // Reached only while "cms.view.allclients.on" is true. When it is
                                // false, the return above leaves the whole method, so later items
                                // in infos are not located either. The inner tab is switched
                                // before SelectCaseNode runs.
                                ClientCaseNavigator allClientCaseNav = ClientCaseNavigator.GetInstance();
                                foreach (DevExpress.XtraTab.XtraTabPage tabPage in tabClientsControl.TabPages)
                                    if (string.Compare(tabPage.Text, Local.Instance.GetText(200101), true) == 0)
                                    {
                                        tabClientsControl.SelectedTabPage = tabPage;
                                        break;
                                    }

                                allClientCaseNav.SelectCaseNode(caseDesc);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the user sees no message.
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
