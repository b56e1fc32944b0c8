/*
 * Supplies the Security page of the machine configuration options, wrapping a
 * SecurityOptionsTabControl. Initialise loads the default whitelist from the ACL security session
 * and the user-attribute flag from remote configuration into the control, and SaveOptions writes
 * both back. Initialise must succeed before SaveOptions is called, since only Initialise creates
 * the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Config;
using CMS.Security;
using CMS.Ui.Options;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Security
{
    public class SecurityOptionsTabPage : AOptionTab
    {
        private const string WHITELIST_IDENTIFIER = "cms.whitelisting.enabled";
        private const string USER_ATTRIBUTE_WHITELIST_IDENTIFIER = "cms.whitelisting.userattributes.enabled";
        SecurityOptionsTabControl securityControl = null;

        public override OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.MACHINECONFIGSECTION;
        }

        public override string GetTabDescription()
        {
            return string.Empty;
        }

        public override string GetTabName() 
        {
            return "Security";
        }

        public override string GetTabTooltip() 
        {
            return string.Empty;
        }

        public override bool Initialise()
        {
            // Returns false and builds nothing unless the logged-on user has the Administrator
            // role and cms.whitelisting.enabled is set; that setting defaults to false.
            if (!Authentication.Instance.LoggedOnUser.HasRole("Administrator") || !CMSConfigurationSettings.GetConfigBoolean(WHITELIST_IDENTIFIER, false))
            {
                return false;
            }

            IACLSecurityMgmtSession securityMgmt = SessionResolver.Resolve<IACLSecurityMgmtSession>("ACLSecurityMgmtSession");
            List<ISecurityEntity> defaultWhitelist = securityMgmt.GetDefaultWhitelistResources();

            securityControl = new SecurityOptionsTabControl();
            securityControl.DefaultWhitelist = defaultWhitelist;
            securityControl.Dock = DockStyle.Fill;
            this.Controls.Add(securityControl);

            CMS.Business.Configuration.IConfigKey key = BusinessAdapter.Instance.RemoteConfiguration.ReadKey(USER_ATTRIBUTE_WHITELIST_IDENTIFIER);
            // A missing key leaves the check box unchecked. A stored value must be text that
            // bool.Parse accepts, such as "True" or "false", or this throws.
            if (key != null)
            {
                securityControl.WhitelistUserAttributes = bool.Parse(key.Value);
            }

            return true;
        }

        public override bool SaveOptions()
        {
            IACLSecurityMgmtSession securityMgmt = SessionResolver.Resolve<IACLSecurityMgmtSession>("ACLSecurityMgmtSession");
            securityMgmt.SetDefaultWhitelistResources(securityControl.DefaultWhitelist);

            CMS.Business.Configuration.IConfigKey key = BusinessAdapter.Instance.RemoteConfiguration.ReadKey(USER_ATTRIBUTE_WHITELIST_IDENTIFIER);
            // The key is created when missing and updated otherwise; bool.ToString writes "True"
            // or "False", which Initialise reads back with bool.Parse.
            if (key == null)
            {
                BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey(USER_ATTRIBUTE_WHITELIST_IDENTIFIER, securityControl.WhitelistUserAttributes.ToString(), "server", true);                
            }
            else
            {
                BusinessAdapter.Instance.RemoteConfiguration.UpdateKey(USER_ATTRIBUTE_WHITELIST_IDENTIFIER, securityControl.WhitelistUserAttributes.ToString());    
            }
            
            
            return true;
        }
    }
}
