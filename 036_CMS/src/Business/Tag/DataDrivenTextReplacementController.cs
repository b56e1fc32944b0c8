/*
 * Acts as the general converter for data-driven infos: it adds the info's attributes and composite
 * replacements in the given context. It declines non-data-driven infos, clients, cases,
 * contact-model infos, users, user roles, PersonInfo and documents by returning false.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Tag
{
    public class DataDrivenTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public DataDrivenTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            if ((((!(info is IDataDrivenInfo) || info is IClientInfo || info is ICaseInfo))
                || (info is IDataDrivenInfo && 0 == string.Compare((info as IDataDrivenInfo).ModelId, KnownDataDrivenEntities.CONTACT, true)))
                 || info is User.IUserInfo || info is User.IUserRoleInfo || info is Person.PersonInfo ||
                 info is Doc.IDocumentInfo)
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("{0} Convert({1})", info.ModelId, info.ID));
            IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
            GetAttributesTextReplacements(state, context, alignment, ddInfo, state.GetReplacementAttributes(ddInfo), textReplacementObject);
            GetCompositeTextReplacements(context, ddInfo, ref textReplacementObject);
            return true;
        }
        #endregion
    }
}
