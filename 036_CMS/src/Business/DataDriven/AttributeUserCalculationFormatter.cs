/*
 * Evaluates a formula to a user ID and returns the matching user, building the variable table the
 * same way as the text calculation formatter. While evaluating, the thread runs under a shared
 * admin principal unless a UserLogonContext is already in place, and the previous principal is
 * restored in finally. Overrides such as _CurrentValue, _CurrentUser and _DefaultValue are reduced
 * to ID strings before substitution. If the computed ID matches the current value, that value is
 * returned as is. Otherwise the user is looked up, falling back to the empty user when the lookup
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Cache;
using CMS.Config;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// This formatter calculates either a UserID or the user passed in as a parameter
    /// It uses the Calculation Engine and can use user defined functions (defined under
    /// Machine Configuration -> Settings -> Calculation Engine
	/// </summary>
    [Serializable]
    public class AttributeUserCalculationFormatter : AttributeCalculationFormatter
    {
		/// <summary>
		/// This field is static, so a single admin principal is created lazily and shared by every
		/// instance and thread.
		/// </summary>
		static IPrincipal adminPrincipal;

        #region Properties
		/// <summary>
        /// Returns the display name
		/// </summary>
		public override string DisplayName
        {
			get {return "User Attribute Formatter";}
		}
        #endregion

        public AttributeUserCalculationFormatter() { }


		/// <summary>
		/// Calculates the user referenced by the formula.
		/// </summary>
		/// <param name="ddInfo">Data driven information</param>
		/// <param name="ddAttr">Data driven attribute</param>
		/// <returns>Value of formatted attribute</returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			// The principal is captured before any work, so the finally block can put it back even
			// when formula building throws.
			IPrincipal savedPrincipal = Thread.CurrentPrincipal;
			try
			{
				string formula = PrepareFormula(Attributes[FORMULA].ToString());
				Dictionary<string, string> replaceVariables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                // A null value becomes an empty quoted string. The _CurrentValue override below
                // replaces the literal key only, not this model-name entry.
                string attrValue = CalculationEngine.Prepare(ddAttr.Value == null ? string.Empty : ddAttr.Value.ToString());
                attrValue = string.Format("\"{0}\"", attrValue);
                replaceVariables[ddAttr.Model.Name] = attrValue;
                if (ddAttr.Model.Attributes.ContainsKey(ROLE))
                {
                    List<string> roles = new List<string>(ddAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                    foreach (string role in roles)
                        replaceVariables[role] = attrValue;
                }
				// replace all remaining variables using attributes
				foreach (IAttribute a in attributeList)
				{
					if (String.IsNullOrEmpty(a.Name))
						continue;
                    // This matches delimited tokens that start with the attribute name, for
                    // example AmountTotal for attribute Amount, so each one is resolved as its own
                    // attribute.
                    Regex regex = new Regex(string.Format("[{0}]{1}[^']*[{0}]", AttributeCalculationFormatter.SINGLEQUOTESTRING, Regex.Escape(a.Name)), RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                    List<string> attrNames = new List<string>() { a.Name };
                    foreach (Match match in regex.Matches(formula))
                    {
                        string val = match.Value.Substring(1, match.Value.Length - 2);
                        if (!attrNames.Contains(val))
                            attrNames.Add(val);
                    }
                    foreach (string attrName in attrNames)
					{
						// Get the corresponding data driven attribute.
						IDataDrivenAttribute drAttr = EntityUtil.GetAttribute(attrName, ddInfo);
						string calcString = ToCalculationString(drAttr, a);
						if (drAttr != null && drAttr.Model != null)
						{
                            // The model name, the name found in the formula and every role alias
                            // all receive the same converted value.
                            replaceVariables[drAttr.Model.Name] = calcString;
                            replaceVariables[attrName] = calcString;
                            if (drAttr.Model.Attributes.ContainsKey(ROLE))
                            {
                                List<string> roles = new List<string>(drAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                                foreach (string role in roles)
                                    replaceVariables[role] = calcString;
                            }
						}
						else
                            replaceVariables[attrName] = calcString;
					}
				}
                // The date keys are set after the attribute loop, so they take precedence over
                // attributes named CurrentDate or Now.
                replaceVariables["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                replaceVariables["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                if (ddInfo is Case.IDataDrivenCaseInfo)
                {
                    replaceVariables[string.Format("{0}Category", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Category);
                    replaceVariables[string.Format("{0}Instance", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Instance);
                }
                // set this to thread security if not previously set
				if (!(savedPrincipal is UserLogonContext) && adminPrincipal == null)
				{
					// The admin context is created only on first need. After that, the cached
					// principal is reused without creating a new context.
					AdminUserLogonContext context = new AdminUserLogonContext();
					adminPrincipal = context.CreateContext("CalculationFormatter");
				}
                // If no security context exists, create one
				if (!(savedPrincipal is UserLogonContext))
					Thread.CurrentPrincipal = adminPrincipal;
                // if a context is already set, keep it
				else
					savedPrincipal = null;
                // override values
                Dictionary<string, object> overrides = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // Overrides are added last and, being case-insensitive, replace any attribute
                // entries with the same keys.
                overrides["_CurrentValue"] = ddAttr.Value;
                overrides["_CurrentUser"] = UserLogonContextHelper.LogonContext.UserId;
                ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[ddAttr.Model] as ISqlTypeFactoryEx;
                if (factory != null)
                    overrides["_DefaultValue"] = factory.ToDefaultValue(ddAttr.Model.DefaultValue);
                // Each non-null override becomes an ID string. An IInfo gives its ID and an int is
                // used as is. Any other type, such as a plain string, becomes the empty user's ID.
                // Null overrides are skipped, so their tokens stay in the formula.
                foreach (string key in overrides.Keys)
                {
                    if (overrides[key] == null)
                        continue;
                    string value = Convert.ToString(UserInfo.EmptyUser.ID);
                    if (overrides[key] is IInfo)
                        value = Convert.ToString((overrides[key] as IInfo).ID);
                    else if (overrides[key] is int)
                        value = Convert.ToString(overrides[key]);
                    replaceVariables[key] = value;
                }
                // only replace the variables in the formula
                foreach (string v in CalculationEngine.FormulaVariables(formula))
                {
                    // skip variables without a value
                    string var = v.Substring(1, v.Length - 2);
                    // Only tokens the formula names are replaced, each with its delimiters
                    // stripped before lookup.
                    if (!replaceVariables.ContainsKey(var))
                        continue;
                    formula = formula.Replace(v, replaceVariables[var]);
                }
                // The formula is logged after substitution, so the debug line shows the concrete
                // values that were evaluated.
                CMSLogger.Logger.DebugFormat("AttributeUserCalculationFormatter: Calculating formula {0} ", formula);
                // because there could be syntax for user check explicitly for object type
                int userId = Convert.ToInt32(CalculationEngine.Instance.CalculateValue(formula));
                CMSLogger.Logger.DebugFormat("AttributeUserCalculationFormatter: Got user id {0} from formula", userId);
				// if same value, just return
				if ((ddAttr.Value is IUserInfo && (ddAttr.Value as IUserInfo).ID == userId) || (ddAttr.Value is int && ddAttr.Value.Equals(userId)))
					return ddAttr.Value;
                // When the computed ID differs from the current value, the method returns an
                // IUserInfo even if the attribute previously held an int.
                IUserInfo user = null;
                try
                {
                    // The empty user's ID short-circuits to UserInfo.EmptyUser and skips the
                    // session lookup.
                    user = userId == UserInfo.EmptyUser.ID ? UserInfo.EmptyUser : UserMgmtSingleton.Session.GetUserByID(userId);
                }
                catch (Exception ex)
                {
                    // A failed lookup is logged and yields the empty user, so an unknown ID clears
                    // the reference rather than keeping the old one.
                    CMSLogger.Logger.Error(ex);
                    user = UserInfo.EmptyUser;
                }
				return user;
			}
            catch (Exception e)
            {
                // Failures anywhere else, including a result that cannot be converted to Int32,
                // return the unchanged value.
                CMSLogger.Logger.Error(e);
                return ddAttr.Value;
            }
			finally
			{
				// The restore happens only when this call replaced the principal. Errors while
				// restoring are logged and not rethrown.
				if (savedPrincipal != null)
				{
					try
					{
						Thread.CurrentPrincipal = savedPrincipal;
					}
                    catch (Exception e)
					{
						CMSLogger.Logger.Error(e);
					}
				}
			}
		}
          
    }
}
