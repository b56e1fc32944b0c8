/*
 * Builds a submenu of web sites for a client from a configuration string of bracketed entries,
 * each holding a name and an address separated by a vertical bar. The constructor parses the
 * string once and adds one child command per entry. When clicked, a child opens its address either
 * through the shell in the external browser or in the in-app browser form tied to the client's ID.
 * A configuration flag read at click time chooses which.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Ui.Client;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Config;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Ui.MenuCommands;


using log4net;


namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Offers the configured web sites for a client.
    /// </summary>
    public class WebBrowserClientMenuItem : BaseClientMenuCommand
    {
        private class WebsiteAddress
        {
            private string siteName = null;
            private string siteAddress = null;

            /// <summary>
            /// Index 0 becomes the menu text and index 1 the address; an array with fewer than two
            /// elements throws IndexOutOfRangeException, which parseWebsites catches.
            /// </summary>
            public WebsiteAddress(string[] nameAndAddress)
            {
                this.SiteName = nameAndAddress[0];
                this.SiteAddress = nameAndAddress[1];
            }

            public string SiteName
            {
                get
                {
                    return siteName;
                }
                set
                {
                    siteName = value;
                }
            }

            public string SiteAddress
            {
                get
                {
                    return siteAddress;
                }
                set
                {
                    siteAddress = value;
                }
            }
     
        }
        
        private class WebsiteMenuCommand : CMSMenuCommand
        {
            private IClientInfoDescriptor clientInfoDes;

            private string url;
            
            public WebsiteMenuCommand(string menuText, string address, IClientInfoDescriptor clientInfoDes)
            {
                this.Text = menuText;
                url = address;
                this.clientInfoDes = clientInfoDes;
            }

            protected override void OnClick(EventArgs e)
            {
                // The flag defaults to true, so the external browser is used unless configuration
                // turns it off.
                bool externalBrowser = CMSConfigurationSettings.GetConfigBoolean("cms.client.webbrowser.external", true);
                
                Cursor.Current = Cursors.WaitCursor;

                if (externalBrowser)
                {
                    // Process.Start hands the address to the shell, which opens it with the
                    // system's default handler.
                    Process.Start(url);
                }
                else
                {
                    // The client is loaded by ID and its ID is passed to the form; errors from
                    // showing the form are logged and not shown to the user.
                    IClientInfo clientInfo = BusinessAdapter.Instance.Client.GetClientByID(this.clientInfoDes.ID);

                    try
                    {
                        WebBrowserForm.ShowInstance(clientInfo.ID, url);
                    }
                    catch (Exception ex)
                    {
                        CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    }
                }

                Cursor.Current = Cursors.Default;
            }
        }
     
        /// <summary>
        /// Constructor for the given client.
        /// </summary>
        /// <param name="clientInfoDes"></param>
        public WebBrowserClientMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = string.Format("{0}", CMS.Business.Localisation.Local.Instance.GetText(200151));

            string webNames = CMSConfigurationSettings.GetConfigString("cms.client.webbrowser.urls", "");
            // A null value adds no children; an empty string passes this check and parses to an
            // empty list.
            if (webNames == null)
                return;

            List<WebsiteAddress> addresses = parseWebsites(webNames);
            // Null means parsing failed and was logged, so the menu is left with no children.
            if (addresses == null)
                return;

            foreach (WebsiteAddress address in addresses)
            {
                this.MenuCommands.Add(new WebsiteMenuCommand(address.SiteName, address.SiteAddress, this.clientInfoDes));
            }
        }

        private List<WebsiteAddress> parseWebsites(string stringOfAddresses)
        {
            try
            {
                List<WebsiteAddress> addresses = new List<WebsiteAddress>();

                int startIndex = 0;
                while (startIndex < stringOfAddresses.Length)
                {
                    // Length runs from the next '[' to the next ']' inclusive; for "[Home|addr]"
                    // starting at 0, '[' is at 0 and ']' at 10, giving 11.
                    int length = stringOfAddresses.IndexOf(']', startIndex) - stringOfAddresses.IndexOf('[', startIndex) + 1;
                    string websiteAddress = stringOfAddresses.Substring(stringOfAddresses.IndexOf('[', startIndex), length);
                    // Advancing by length steps over each entry when entries follow one another
                    // directly: for "[A|x][B|y]" startIndex goes 0, 5, 10, which ends the loop.
                    startIndex += length;

                    // Stripping the brackets leaves only "name|address" for Split('|').
                    websiteAddress = websiteAddress.Trim(new char[] { '[', ']' });

                    addresses.Add(new WebsiteAddress(websiteAddress.Split('|')));
                }
                return addresses;
            }
            catch (Exception e)
            {
                // A missing bracket makes Substring throw, and a missing '|' throws in the
                // WebsiteAddress constructor; either is logged with the input and turned into a
                // null result.
                CMS.Business.Util.CMSLogger.Logger.Warn("Unable to determine websites from input \"" + stringOfAddresses + "\": " + e) ;
                return null;
            }
            
        }
    }
}
