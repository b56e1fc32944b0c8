/*
 * Produces text replacements for a contact. Other model ids decline, compared without regard to
 * case, and an unsaved contact with the invalid id is accepted with nothing added. The contact's
 * attributes are added, and then the attributes of its entity attribute, which holds the address,
 * in the same context. The address's one-to-many collections are added only for a non-empty
 * context that is not one of the contact's own contexts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Person;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Business.Tag
{
    public class ContactTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public ContactTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
            if (ddInfo == null || 0 != string.Compare(ddInfo.ModelId, KnownDataDrivenEntities.CONTACT, true))
            {
                return false;
            }
            // Returning true here marks the contact as handled, so no replacements are made for
            // it.
            if (ddInfo.ID == InfoBase.INVALID_ID)
            {
                return true;
            }
            TextReplacementLogUtil.Debug(string.Format("Contact Convert({0})", info.ID));
            GetAttributesTextReplacements(state, context, alignment, ddInfo, state.GetReplacementAttributes(ddInfo), textReplacementObject);

            /// Get Address contextualised replacements
            IDataDrivenAttribute addressAttribute = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, ddInfo);
            IDataDrivenInfo addressInfo = addressAttribute == null ? null : (addressAttribute.Value as IDataDrivenInfo) ;
            if (addressInfo != null)
            {
                GetAttributesTextReplacements(state, context, alignment, addressInfo, state.GetReplacementAttributes(addressInfo), textReplacementObject);
                /// IM-54552: Company more than once in replecements
                List<string> addressContexts = ContactContexts(state, String.Empty, info as IDataDrivenInfo);
                if (!String.IsNullOrEmpty(context) && !addressContexts.Contains(context))
                {
                    /// Get One2Many collections
                    foreach (IDataDrivenAttribute attribute in state.GetReplacementAttributes(addressInfo))
                    {
                        // Only attributes that inherit the prefix count. This setting defaults to
                        // true when it is missing. Empty collections are skipped.
                        if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.INHERITED_PREFIX, true) && attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count > 0)
                        {
                            GetOne2ManyCollectionTextReplacements(state, context, alignment, addressInfo, attribute, ref textReplacementObject);
                        }
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
