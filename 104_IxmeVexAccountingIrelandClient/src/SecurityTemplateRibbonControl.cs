/*
 * Builds a ribbon page, a group and a button in code. The button's click runs a named action
 * through the injected action catalog, passing the injected WorkItem and the control itself as the
 * caller.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client
{
    /// <summary>
    /// The management ribbon's security templates group: its button opens the security template
    /// manager through the action "O:BusinessCore.ManageSecurityTemplates".
    /// </summary>
    public class SecurityTemplateRibbonControl : XtraUserControl
    {
        internal RibbonPage securityTemplateRibbonPage = new RibbonPage { Name = "securityTemplateRibbonPage", Text = "Management" };
        internal RibbonPageGroup securityTemplateRibbonPageGroup = new RibbonPageGroup { Name = "securityTemplateRibbonPageGroup", Text = "Security" };
        internal BarButtonItem manageSecurityTemplatesBarButtonItem = new BarButtonItem { Name = "manageSecurityTemplatesBarButtonItem", Caption = "Security Templates" };

        public SecurityTemplateRibbonControl()
        {
            // The button is linked into the group and the group into the page. Nothing here adds
            // the page to a ribbon; it is reachable only through the internal field.
            securityTemplateRibbonPageGroup.ItemLinks.Add(manageSecurityTemplatesBarButtonItem);
            securityTemplateRibbonPage.Groups.Add(securityTemplateRibbonPageGroup);
            // The lambda reads both injected properties at click time, so they must be set before
            // the first click.
            manageSecurityTemplatesBarButtonItem.ItemClick += (s, e) => ActionCatalogService.Execute("O:BusinessCore.ManageSecurityTemplates", WorkItem, this, null);
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalogService { get; set; }
    }
}
