/*
 * Pairs a document's name with a UI wrapper of its access-control list; both are set once in the
 * constructor and read through properties.
 */
namespace CMS.EvlaLin.UI.Views
{
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface.Views;
    using System;

    public class UIWebPortalDocACLResource
    {
        private UIResourceACL _acl;
        private string _resourceName;

        /// <summary>
        /// Only docInfo.Name is kept; opsEnum goes to the wrapper.
        /// </summary>
        public UIWebPortalDocACLResource(IDocumentInfo docInfo, ResourceACL acl, Type opsEnum)
        {
            this._acl = new UIResourceACL(acl, opsEnum);
            this._resourceName = docInfo.Name;
        }

        public string ResourceName =>
            this._resourceName;

        public UIResourceACL ACL =>
            this._acl;
    }
}
