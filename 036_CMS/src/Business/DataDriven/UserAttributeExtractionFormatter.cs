/*
 * Reads one property of the user referenced by the formatter's single source attribute. The
 * formula is reduced to its lowercase letters and digits and used as a property selector. Five
 * names map to IUserInfo properties directly. Any other name is looked up among the attribute
 * pairs of the user entity, which is loaded either server-side or through the client session.
 * Anything unresolvable yields an empty string.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This formatter has no try/catch, so exceptions from the persistence or session lookup reach
    /// the caller.
    /// </summary>
    [Serializable]
    public class UserAttributeExtractionFormatter : AttributeCalculationFormatter
    {
        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string DisplayName
        {
            get { return "User Reference Formatter"; }
        }

        /// <summary>
        /// Returns the property of the referenced user named by the formula:
        /// name, email, friendlyname, initials, workphonenumber or any user attribute
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            // Exactly one source attribute is required, and any other count returns an empty
            // string.
            if (attributeList.Count != 1)
                return string.Empty;
            // get information to manipulate
            IDataDrivenAttribute rAttr = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);
            if (rAttr == null)
                return string.Empty;

            // The source value must already be an IUserInfo. A raw user ID or any other type
            // returns an empty string.
            IUserInfo u = rAttr.Value as IUserInfo;
            if (u == null)
                return string.Empty;

            string formula = PrepareFormula(Attributes[FORMULA].ToString());            

            // Only letters and digits are kept, so "Friendly Name" and "friendly_name" both become
            // "friendlyname" after lowercasing.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in formula)
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
            formula = sb.ToString().ToLower().Trim();

            // The case labels are the lowercase constants at the end of the class, and the
            // stripped formula must equal one of them exactly.
            switch(formula)
            {
                case Name:
                    return u.Name;
                case Email:
                    return u.Email;
                case FriendlyName:
                    return u.FriendlyName;
                case Initials:
                    return u.Initials;                
                case WorkPhoneNumber:
                    return u.WorkPhoneNumber;
                default:
                {
                    // get the attribute pair
                    IDataDrivenInfo user = null;
                    // Server-side code loads the user entity through persistence by model.
                    // Otherwise the lookup goes through the entity session.
                    if (ExecutionSpace.ServerSide)
                        user = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER), u.ID, null, false);
                    else
                        user = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.USER, u.ID, null);
                    // The attribute-pair key is the stripped lowercase formula, and a missing user
                    // or key returns an empty string.
                    return user != null && user.AttributePairs.ContainsKey(formula) ? user.AttributePairs[formula].Value.ToString() : string.Empty;
                }
            }            
        }
        /// <summary>
        /// These values must stay lowercase with no separators, because the switch compares them
        /// with the normalized formula.
        /// </summary>
        private const string Name = "name";
        private const string Email = "email";
        private const string FriendlyName = "friendlyname";
        private const string Initials = "initials";
        private const string WorkPhoneNumber = "workphonenumber";
    }
}
