using System;

using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// A basic rule engine where checks the attribute for non-null based upon mandatory settings
	/// </summary>
	[Serializable]
	public class BasicRuleEngine : IRuleEngine
	{
		private readonly string BASIC_ERROR_STRING = "{0} value cannot be empty.";
		private static DateTime MIN_VALUE = new DateTime(1900, 1, 1, 0, 0, 0, 0).Date;

		public virtual bool Initialise(Hashtable attributes)
		{
			return true;
		}

		public virtual bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
		{
			// A missing attribute fails without adding an error message.
			if (attribute == null)
			{
				return false;
			}

			bool ok = true;
			if (mandatory)
			{
				if (attribute.Value == null)
				{
					ok = false;
				}
				else if (attribute.Value is DateTime)
				{
					DateTime dt = (DateTime) attribute.Value;
					// Strictly after the minimum date, so 1 January 1900 itself counts as empty.
					ok = dt > MIN_VALUE;
				}
				else if (attribute.Value is string && ((attribute.Value as string).Length == 0))
				{
					ok = false;
				}
				else if (attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count == 0)
				{
					ok = false;
				}
			}

			if (!ok)
			{
				// Each failure appends one message, so a caller running several engines collects
				// them all in one list.
				errorStrings.Add(string.Format(BASIC_ERROR_STRING, EntityUtil.GetNameOrTitle(attribute.Model)));
			}
			return ok;
		}
	}

	/// <summary>
	/// A currency rule engine that validates the attribute based upon the bounds specified in the rule engine
	/// attribute value, e.g. [min ,max ] where min and max encloses the amount
	/// 
	/// <aux>
	///	 <name>ruleengine1</name>
	///	 <question>Issue Amount bounds</question>
	///	 <auxtype>local</auxtype>
	///  <auxclass>CMS.Business.DataDriven.CurrencyRuleEngine,CMSDataDrivenLibrary</auxclass>
	///	 <auxdata>
	///    <min>-5.0</min>
	///    <max>999999.9999</max>
	///  </auxdata>
	/// </aux>
	/// </summary>
	[Serializable]
	public class CurrencyRuleEngine : IRuleEngine
	{
		private decimal minValue = decimal.MinValue;
		private decimal maxValue = decimal.MaxValue;

		/// <summary>
		/// A value that is present but cannot be parsed sets the bound to zero, since TryParse
		/// writes zero on failure.
		/// </summary>
		public virtual bool Initialise(Hashtable attributes)
		{
			if (attributes.ContainsKey("min"))
			{
				decimal.TryParse(attributes["min"] as string, out minValue);
			}

			if (attributes.ContainsKey("max"))
			{
				decimal.TryParse(attributes["max"] as string, out maxValue);
			}

			return true;
		}

		public virtual bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
		{
			if (attribute == null)
			{
				return false;
			}

			// Non-decimal values, null included, pass when not mandatory and fail without a
			// message when mandatory.
			if (!(attribute.Value is decimal))
			{
				return !mandatory;
			}

			// SqlSize is read as "precision.scale"; for "12.4" the bounds are clamped to plus or
			// minus 99999999 (10^8 - 1).
			string[] pair = attribute.Model.SqlSize.Split('.');
			if (pair.Length == 2)
			{
				int precision = 12;
				int scale = 4;
				int.TryParse(pair[0], out precision);
				int.TryParse(pair[1], out scale);

				// The clamped bounds are stored in the fields, so they persist into later calls on
				// the same engine.
				minValue = Math.Max(Convert.ToDecimal((Math.Pow(10, precision - scale) - 1) * -1), minValue);
				maxValue = Math.Min(Convert.ToDecimal(Math.Pow(10, precision - scale) - 1), maxValue);
			}

			decimal value = (decimal) attribute.Value;
			bool ok = value >= minValue && value <= maxValue;
			if (!ok)
			{
				errorStrings.Add(string.Format("{0} needs to be between {1:n2} and {2:n2}", attribute.Model.Name, minValue, maxValue));
			}
			return ok;
		}
	}

	/// <summary>
	/// A integer rule engine that validates the attribute based upon the bounds specified in the rule engine
	/// attribute value, e.g. [min ,max ] where min and max encloses the amount
	/// 
	/// To Declare:
	/// 
	/// <aux>
	///	 <name>ruleengine1</name>
	///	 <question>integer bounds</question>
	///	 <auxtype>local</auxtype>
	///  <auxclass>CMS.Business.DataDriven.IntRuleEngine,CMSDataDrivenLibrary</auxclass>
	///	 <auxdata>
	///    <min>1</min>
	///    <max>50001</max>
	///  </auxdata>
	/// </aux>
	/// </summary>
	[Serializable]
	public class IntRuleEngine : IRuleEngine
	{
		private int minValue = int.MinValue;
		private int maxValue = int.MaxValue;

		/// <summary>
		/// A value that is present but cannot be parsed sets the bound to zero, since TryParse
		/// writes zero on failure.
		/// </summary>
		public virtual bool Initialise(Hashtable attributes)
		{
			if (attributes.ContainsKey("min"))
			{
				int.TryParse(attributes["min"] as string, out minValue);
			}

			if (attributes.ContainsKey("max"))
			{
				int.TryParse(attributes["max"] as string, out maxValue);
			}

			return true;
		}

		public virtual bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
		{
			if (attribute == null)
			{
				return false;
			}

			// Only boxed int passes this test; long or short values are treated as missing.
			if (!(attribute.Value is int))
			{
				return !mandatory;
			}

			int value = (int)attribute.Value;
			bool ok = value >= minValue && value <= maxValue;
			if (!ok)
			{
				errorStrings.Add(string.Format("{0} needs to be between {1} and {2}", attribute.Model.Name, minValue, maxValue));
			}
			return ok;
		}
	}
}
