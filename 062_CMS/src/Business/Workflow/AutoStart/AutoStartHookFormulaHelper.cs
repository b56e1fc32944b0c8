/*
 * Decides whether an auto-start condition formula is true for a data-driven record. Word operators
 * are first turned into symbols. Then each quoted name that matches a record attribute is replaced
 * by a literal from ToCalculationString, and so are CurrentDate, Now and, for cases, the domain's
 * category and instance keys. CalculationEngine evaluates the rewritten text; any exception yields
 * false with validFormula false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Config;
using CMS.Domain;

namespace CMS.Business.Workflow.AutoStart
{
	public static class AutoStartHookFormulaHelper
	{
		private static readonly string DEFAULTVALUE = "defaultvalue";

		private static readonly string FORMULA = "formula";

		private static readonly string LESSTHAN = "LESSTHAN";

		private static readonly string _LESSTHAN = "<";

		private static readonly string LETTTHANOREQUALS = "LESSTHANOREQUALS";

		private static readonly string _LETTTHANOREQUALS = "<=";

		private static readonly string GREATERTHAN = "GREATERTHAN";

		private static readonly string _GREATERTHAN = ">";

		private static readonly string GREATERTHANOREQUALS = "GREATERTHANOREQUALS";

		private static readonly string _GREATERTHANOREQUALS = ">=";

		private static readonly string NOTEQUALS = "NOTEQUALS";

		private static readonly string _NOTEQUALS = "<>";

		private static readonly string EQUALS = "EQUALS";

		private static readonly string _EQUALS = "=";

		/// <summary>
		/// Numbers and booleans are written bare and other values in double quotes. A null
		/// attribute or value gives an empty string, so its quoted name in the formula is replaced
		/// by nothing.
		/// </summary>
		private static string ToCalculationString(IDataDrivenAttribute ddAttribute)
		{
			if (ddAttribute == null || ddAttribute.Value == null)
			{
				return string.Empty;
			}
			if (ddAttribute.Value is DateTime)
			{
				// A dateformat entry on the attribute's UI control, when present, sets the date
				// text format.
				return ToCalculationString((DateTime)ddAttribute.Value, (ddAttribute.Model.UiControl != null && ddAttribute.Model.UiControl.Attributes != null && ddAttribute.Model.UiControl.Attributes.ContainsKey("dateformat")) ? Convert.ToString(ddAttribute.Model.UiControl.Attributes["dateformat"]) : string.Empty);
			}
			if (ddAttribute.Value is double || ddAttribute.Value is decimal || ddAttribute.Value is short || ddAttribute.Value is int || ddAttribute.Value is long || ddAttribute.Value is float || ddAttribute.Value is ushort || ddAttribute.Value is uint || ddAttribute.Value is ulong || ddAttribute.Value is bool)
			{
				return $"{ddAttribute.Value}";
			}
			return $"\"{CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value))}\"";
		}

		private static string ToCalculationString(DateTime dateTime)
		{
			return ToCalculationString(dateTime, string.Empty);
		}

		private static string ToCalculationString(DateTime dateTime, string customFormat)
		{
			string result = string.Empty;
			DateTime dateTime2 = dateTime;
			// Local times go through ToUtcDT and other non-UTC kinds through AsUtcDt before
			// formatting.
			if (DateTimeUtil.IsLocalKind(dateTime))
			{
				dateTime2 = DateTimeUtil.ToUtcDT(dateTime);
			}
			else if (!DateTimeUtil.IsUtcKind(dateTime))
			{
				dateTime2 = DateTimeUtil.AsUtcDt(dateTime);
			}
			if (!string.IsNullOrEmpty(customFormat))
			{
				result = string.Format("\"{0}\"", dateTime2.ToString(customFormat));
			}
			else
			{
				result = $"\"{DateTimeUtil.ToString(dateTime2, false)}\"";
			}
			// A midnight value gets " 00:00:00" inserted before the closing quote unless it
			// already ends that way, so a yyyy-MM-dd format gains the time part.
			if (dateTime2 == dateTime2.Date && !result.EndsWith(" 00:00:00\""))
			{
				result = result.Insert(result.Length - 1, " 00:00:00");
			}
			return result;
		}

		/// <summary>
		/// Longer words must be replaced first. If LESSTHAN ran before LESSTHANOREQUALS, the latter
		/// would become &lt;OREQUALS and then &lt;OR=; NOTEQUALS must go before EQUALS for the same
		/// reason. Replace is case-sensitive, so lowercase words stay as they are.
		/// </summary>
		private static string PrepareFormula(string formula)
		{
			formula = formula.Replace(LETTTHANOREQUALS, _LETTTHANOREQUALS);
			formula = formula.Replace(GREATERTHANOREQUALS, _GREATERTHANOREQUALS);
			formula = formula.Replace(LESSTHAN, _LESSTHAN);
			formula = formula.Replace(GREATERTHAN, _GREATERTHAN);
			formula = formula.Replace(NOTEQUALS, _NOTEQUALS);
			formula = formula.Replace(EQUALS, _EQUALS);
			return formula;
		}

		public static bool CalculateFormula(string formula, IDataDrivenInfo ddInfo, out bool validFormula)
		{
			try
			{
				formula = PrepareFormula(formula);
				Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				// In 'Status' = 'Open' the pattern matches 'Status, then ' = , then 'Open, then a
				// lone quote. With the quotes stripped, only fragments that are attribute names
				// get an entry.
				foreach (Match item in Regex.Matches(formula, "'([^']*)"))
				{
					if (ddInfo.AttributePairs.ContainsKey(item.Value.Replace("'", string.Empty)))
					{
						dictionary[item.Value.Replace("'", string.Empty)] = ToCalculationString(ddInfo[item.Value.Replace("'", string.Empty)]);
					}
				}
				char[] array = new char[8] { '"', '\'', '`', '´', '‘', '’', '“', '”' };
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i < array.Length; i++)
				{
					stringBuilder.Append(array[i]);
				}
				// Matches a key between any two of the eight quote marks, and the opening and
				// closing marks need not be the same, so ‘Status” also matches.
				string text = $"[{stringBuilder.ToString()}]{{0}}[{stringBuilder.ToString()}]";
				dictionary["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
				dictionary["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
				if (ddInfo is IDataDrivenCaseInfo)
				{
					IDomain domainConfig = ConfigurationMgmtSessionSingleton.Session.GetDomainConfig();
					// These keys use the domain's singular case term, so a term Case gives
					// CaseCategory and CaseInstance.
					dictionary[$"{domainConfig.CaseSingular}Category"] = $"\"{((IDataDrivenCaseInfo)ddInfo).Category}\"";
					dictionary[$"{domainConfig.CaseSingular}Instance"] = $"\"{((IDataDrivenCaseInfo)ddInfo).Instance}\"";
				}
				foreach (string key in dictionary.Keys)
				{
					// Keys match ignoring case, and the surrounding quotes are replaced too, so
					// 'Amount' holding 5 becomes 5.
					formula = new Regex(string.Format(text, key), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, dictionary[key]);
				}
				string value = CalculationEngine.Instance.CalculateText(formula);
				validFormula = true;
				// Any result other than True in any letter case gives false, while validFormula
				// stays true.
				return string.Compare(value, bool.TrueString, ignoreCase: true) == 0;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				validFormula = false;
				return false;
			}
		}
	}
}
