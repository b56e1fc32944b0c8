/*
 * Decides from a model's blacklist and whitelist attributes whether a role or a user is let
 * through, where each list holds semicolon-separated role names. For the user overloads, a
 * non-empty whitelist decides alone and the blacklist is read only when there is no whitelist. The
 * role-name overloads instead compare each list directly, so the two kinds can answer differently
 * for the same model. One shared instance is reached through Instance.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Security
{
    /// <summary>
    /// Evaluates the role black and white lists held in model attributes
    /// </summary>
    public class SecurityListManager
    {
        private static readonly string BLACKLIST = "blacklist";
        private static readonly string WHITELIST = "whitelist";
        /// <summary>
        /// Entries are split without trimming, so in "Admin; Clerk" the second entry keeps its
        /// space and does not equal "Clerk" in the role-name comparisons.
        /// </summary>
        private static readonly char SEPARATER = ';';
        /// <summary>
        /// Created once at class initialisation; the private constructor makes Instance the only
        /// way in.
        /// </summary>
        private static readonly SecurityListManager instance = new SecurityListManager();

        public static SecurityListManager Instance
        {
            get { return instance; }
        }

        private SecurityListManager()
        {
        }

        public bool Blacklisted(IDataDrivenModel model, string role)
        {
            return Blacklisted(model.Attributes, role);
        }

        /// <summary>
        /// True exactly when Evaluate refuses the user, so it follows the whitelist-first rule
        /// rather than the role-name logic.
        /// </summary>
        public bool Blacklisted(IDataDrivenModel model, IUserInfo userInfo)
        {
            return !Evaluate(model, userInfo);
        }

        public bool Blacklisted(IDataDrivenAttributeModel model, IUserInfo userInfo)
        {
            return !Evaluate(model, userInfo);
        }

        public bool Blacklisted(IDataDrivenAttributeModel model, string role)
        {
            return Blacklisted(model.Attributes, role);
        }

        /// <summary>
        /// Checks the whitelist alone; a role listed only in the blacklist still counts as
        /// whitelisted when the whitelist is empty.
        /// </summary>
        public bool Whitelisted(IDataDrivenModel model, string role)
        {
            return Whitelisted(model.Attributes, role);
        }

        public bool Whitelisted(IDataDrivenModel model, IUserInfo userInfo)
        {
            return Evaluate(model, userInfo);
        }

        public bool Whitelisted(IDataDrivenAttributeModel model, IUserInfo userInfo)
        {
            return Evaluate(model, userInfo);
        }

        public bool Whitelisted(IDataDrivenAttributeModel model, string role)
        {
            return Whitelisted(model.Attributes, role);
        }

        /// <summary>
        /// The starting flag values do not matter, since the private Evaluate overwrites both
        /// before reading anything.
        /// </summary>
        public bool Evaluate(IDataDrivenModel model, IUserInfo userInfo)
        {
            bool whitelisted = true;
            bool blacklisted = false;
            return Evaluate(model, userInfo, ref blacklisted, ref whitelisted);
        }

        /// <summary>
        /// On return blacklisted is always the negation of whitelisted, and the result equals
        /// whitelisted.
        /// </summary>
        public bool Evaluate(IDataDrivenModel model, IUserInfo userInfo, ref bool blacklisted, ref bool whitelisted)
        {
            return Evaluate(model.Attributes, userInfo, ref blacklisted, ref whitelisted);
        }

        public bool Evaluate(IDataDrivenAttributeModel model, IUserInfo userInfo)
        {
            bool whitelisted = true;
            bool blacklisted = false;
            return Evaluate(model, userInfo, ref blacklisted, ref whitelisted);
        }

        public bool Evaluate(IDataDrivenAttributeModel model, IUserInfo userInfo, ref bool blacklisted, ref bool whitelisted)
        {
            return Evaluate(model.Attributes, userInfo, ref blacklisted, ref whitelisted);
        }

        /// <summary>
        /// A role in the blacklist is blocked unless a non-empty whitelist also lists it, and a
        /// role absent from the blacklist is never blocked here. Example: blacklist "Clerk;Temp"
        /// and whitelist "Clerk" let Clerk and Admin through and block Temp.
        /// </summary>
        private bool Blacklisted(AttributeProperties attributes, string role)
        {
            if (attributes == null)
            {
                return false;
            }

            string blacklist = GetList(attributes, BLACKLIST);
            if (string.IsNullOrEmpty(blacklist))
            {
                return false;
            }

            foreach (string entry in blacklist.Split(SEPARATER))
            {
                if (string.Compare(entry, role, true) == 0)
                {
                    // A blacklisted role is only let through when it is also whitelisted
                    return string.IsNullOrEmpty(GetList(attributes, WHITELIST)) || !Whitelisted(attributes, role);
                }
            }

            return false;
        }

        /// <summary>
        /// No attributes or an empty whitelist lets every role through; otherwise only a role
        /// equal, ignoring case, to one of its entries.
        /// </summary>
        private bool Whitelisted(AttributeProperties attributes, string role)
        {
            bool result = true;
            if (attributes != null)
            {
                string whitelist = GetList(attributes, WHITELIST);
                if (!string.IsNullOrEmpty(whitelist))
                {
                    result = false;
                    foreach (string entry in whitelist.Split(SEPARATER))
                    {
                        if (string.Compare(entry, role, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Example with whitelist "Admin" and blacklist "Clerk": a user holding only Clerk is
        /// refused by the whitelist and the blacklist is never read. With the whitelist empty, that
        /// user is refused by the blacklist and any user without Clerk is let in.
        /// </summary>
        private bool Evaluate(AttributeProperties attributes, IUserInfo userInfo, ref bool blacklisted, ref bool whitelisted)
        {
            whitelisted = true;
            blacklisted = false;

            if (attributes == null)
            {
                return whitelisted;
            }

            string list = GetList(attributes, WHITELIST);
            if (!string.IsNullOrEmpty(list))
            {
                // A whitelist lets in only users holding one of its roles
                whitelisted = false;
                blacklisted = true;
                foreach (string role in list.Split(SEPARATER))
                {
                    if (userInfo.HasRole(role))
                    {
                        whitelisted = true;
                        blacklisted = false;
                        break;
                    }
                }
            }
            else
            {
                list = GetList(attributes, BLACKLIST);
                if (!string.IsNullOrEmpty(list))
                {
                    whitelisted = true;
                    blacklisted = false;
                    foreach (string role in list.Split(SEPARATER))
                    {
                        if (userInfo.HasRole(role))
                        {
                            whitelisted = false;
                            blacklisted = true;
                            break;
                        }
                    }
                }
            }

            return whitelisted;
        }

        /// <summary>
        /// Matches the attribute key ignoring case, so Blacklist or WHITELIST keys also count; a
        /// missing key gives an empty string, which every caller treats as no list.
        /// </summary>
        private string GetList(AttributeProperties attributes, string list)
        {
            foreach (string key in attributes.Keys)
            {
                if (string.Compare(list, key, true) == 0)
                {
                    return attributes[key].ToString();
                }
            }
            return string.Empty;
        }
    }
}
