using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Computes a date from the formula attribute by substituting attribute values, built-in dates
	/// and durations as ticks or quoted text, then evaluating it with the calculation engine. Any
	/// failure falls back to the attribute's current value.
	/// </summary>
	[Serializable]
	public class AttributeDateCalculationFormatter : AttributeCalculationFormatter
	{
		private static readonly string TEXT_DATES = "text.dates";
		private static readonly string DATE_AND_TIME = "date.and.time";

		public AttributeDateCalculationFormatter()
		{
		}

		/// <summary>
		/// formats the date calculation attribute
		/// supports the syntax: string
		/// possible format keywords are: currentDate, values of attributes or roles
		/// supported calculation operators are: + -
		/// operands are: milliseconds, seconds, minutes, hours, days, weeks
		/// e.g. = [creationDate] + (30 * 24 * 60 * 60 * 1000) + (4 minutes + 30 Seconds) = 30 days, 4 minutes, 30 seconds after creation date
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="ddAttr"></param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			try
			{
				string formatString = PrepareFormula(Attributes[FORMULA].ToString());
				Dictionary<string, string> keywords = new Dictionary<string, string>();

				// text.dates switches date keywords from tick counts to quoted date strings; it is
				// off unless the setting equals "true", ignoring case.
				var toText = Attributes.ContainsKey(TEXT_DATES) && string.Compare(Convert.ToString(Attributes[TEXT_DATES]),
					Boolean.TrueString, true) == 0;

				// lets be nasty and add the current value in as well -
				// best to use role or keyword name but unquoted if we need to.
				string currentValue = ddAttr.Value == null ? string.Empty : Business.Util.CalculationEngine.Prepare(ddAttr.Value.ToString());
				// The attribute's own value is registered under its model name and each of its
				// roles, so a formula can refer to itself.
				keywords[ddAttr.Model.Name] = currentValue;
				if (ddAttr.Model.Attributes.ContainsKey(AttributeFormatter.ROLE))
				{
					List<string> roles = new List<string>(ddAttr.Model.Attributes.GetString(AttributeFormatter.ROLE).Split(new char[] { ';' }));
					foreach (string role in roles)
					{
						keywords[role] = currentValue;
					}
				}

				// date.and.time defaults to on when absent; set to anything but "true" and every
				// date is cut to midnight.
				var addDateAndTime = !Attributes.ContainsKey(DATE_AND_TIME) || string.Compare(Convert.ToString(Attributes[DATE_AND_TIME]),
					Boolean.TrueString, true) == 0;

				foreach (IAttribute attribute in attributeList)
				{
					if (string.IsNullOrEmpty(attribute.Name))
						continue;

					List<string> attributeList = new List<string>();
					attributeList.Add(attribute.Name);

					// find all quoted occurrences
					RegexOptions regexOptions = RegexOptions.IgnoreCase;
					// Collects quoted names that start with the attribute name, so a quoted
					// variant such as 'Name suffix' is resolved as a separate attribute too.
					Regex expression = new Regex(
						string.Format("[{0}]{1}[^']*[{0}]", SINGLEQUOTESTRING, Regex.Escape(attribute.Name)),
						regexOptions, CMSConfigurationSettings.RegexTimeout);
					foreach (Match m in expression.Matches(formatString))
					{
						// unquote
						string innerAttribute = m.Value.Substring(1, m.Value.Length - 2);
						if (!attributeList.Contains(innerAttribute))
						{
							attributeList.Add(innerAttribute);
						}
					}

					foreach (string innerAttribute in attributeList)
					{
						string value;
						IDataDrivenAttribute innerDdAttr = EntityUtil.GetAttribute(innerAttribute, ddInfo);

						// log: no attribute / getting attribute value porbably failed
						if(innerDdAttr == null || innerDdAttr.Value == null)
							value = ToCalculationString(innerDdAttr, attribute);
						else
						{
							// Use the ticks if the value is a date
							// value needs to be quoted for the inner expression to work
							// dates can be used within the string inputs
							if (innerDdAttr.Value is DateTime)
							{
								DateTime attrValue = System.Convert.ToDateTime(innerDdAttr.Value);
								attrValue = addDateAndTime ? attrValue : attrValue.Date;

								if (!toText)
								{
									// Ticks let dates be added to duration ticks; for example one
									// day is 864000000000 ticks.
									value = attrValue.Ticks.ToString();
								}
								else
								{
									value = string.Format("\"{0}\"", attrValue.ToString());
								}
							}
							else
							{
								value = Business.Util.CalculationEngine.Prepare(innerDdAttr.Value.ToString());

								// quote string
								if (innerDdAttr.Value is double || innerDdAttr.Value is Int16 || innerDdAttr.Value is Int32
									|| innerDdAttr.Value is Int64 || innerDdAttr.Value is Single || innerDdAttr.Value is UInt16
									|| innerDdAttr.Value is UInt32 || innerDdAttr.Value is UInt64 || innerDdAttr.Value is bool)
								{
									// Numbers and booleans stay unquoted so the engine treats them
									// as operands; everything else is quoted as a string.
									value = string.Format("{0}", value);
								}
								else
								{
									value = string.Format("\"{0}\"", value);
								}
							}
						}

						if (innerDdAttr != null && innerDdAttr.Model != null)
						{
							// Keys are stored under the model name, the looked-up name and every
							// role, because the formula may use any of them.
							keywords[innerDdAttr.Model.Name] = value;

							// also save the innerAttribute just in case the model name does not match (instance role)
							keywords[innerAttribute] = value;

							if (innerDdAttr.Model.Attributes.ContainsKey(AttributeFormatter.ROLE))
							{
								List<string> roles = new List<string>(innerDdAttr.Model.Attributes.GetString(AttributeFormatter.ROLE).Split(new char[] { ';' }));
								foreach (string role in roles)
								{
									keywords[role] = value;
								}
							}
						}
						else
							keywords[innerAttribute] = value;
					}
				}

				// Allow users to use dates within the formula e.g CurrentDate >= FromDate
				var daysDictionary = new Dictionary<string, DateTime>
				{
					{ "CurrentDate", DateTimeUtil.CurrentLocalTime },
					{ "Now", DateTimeUtil.CurrentLocalTime}
				};

				if (ddAttr.Value is DateTime)
				{
					// only allow ellipses dates to be used in the calculation
					// but any legal date should be able to be assigned (pre 1754 date)
					var value = (DateTime)ddAttr.Value;
					// Values at or beyond the MIN_VALUE and MAX_VALUE limits are replaced by
					// MIN_VALUE before use in the calculation.
					daysDictionary["_CurrentValue"] = (value >= DateTimeUtil.MAX_VALUE || value <= DateTimeUtil.MIN_VALUE) ? DateTimeUtil.MIN_VALUE : value;
				}

				var sqlTypeFactoryEx = SqlTypeFactoryCache.Instance[ddAttr.Model] as ISqlTypeFactoryEx;

				if (sqlTypeFactoryEx != null)
				{
					// The cast assumes the factory's default value for this model is a DateTime;
					// otherwise the cast throws and the catch returns the current value.
					var dValue = (DateTime)sqlTypeFactoryEx.ToDefaultValue(ddAttr.Model.DefaultValue);
					daysDictionary["_DefaultValue"] = (dValue >= DateTimeUtil.MAX_VALUE || dValue <= DateTimeUtil.MIN_VALUE) ? DateTimeUtil.MIN_VALUE : dValue;
				}

				foreach (var item in daysDictionary.Keys)
				{
					var itemValue = daysDictionary[item];

					itemValue = addDateAndTime ? itemValue : itemValue.Date;

					if (!toText)
					{
						keywords[item] = itemValue.Ticks.ToString();
					}
					else
					{
						keywords[item] = string.Format("\"{0}\"", itemValue.ToString());
					}
				}

				// Need to separate out the additional case properties	
				if (ddInfo is IDataDrivenCaseInfo)
				{
					keywords[string.Format("{0}Category", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", Business.Util.CalculationEngine.Prepare((ddInfo as IDataDrivenCaseInfo).Category));
					keywords[string.Format("{0}Instance", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", Business.Util.CalculationEngine.Prepare((ddInfo as IDataDrivenCaseInfo).Instance));
				}

				// Keywords are replaced one at a time in dictionary order, so a keyword that is
				// part of another can be replaced inside the longer one first.
				foreach (string keyword in keywords.Keys)
				{
					RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Singleline;
					Regex newReg = new Regex(string.Format(expression, Regex.Escape(keyword)), regexOptions, CMSConfigurationSettings.RegexTimeout);
					formatString = newReg.Replace(formatString, keywords[keyword].Replace("$", "$$"));
				}

				// Lets do some post calculation time conversions e.g CurrentDate + 2:d (2 days)
				const string durationRegEx = @"([0-9])+:[s|m|h|d|M|y]";

				var durationDictionary = new Dictionary<string, string>();
				var durationKeys = new List<string>();

				// replace the duration with its ticks correlation
				var matches = Regex.Matches(formatString, durationRegEx, RegexOptions.IgnoreCase | RegexOptions.Singleline);

				foreach (Match match in matches)
				{
					var parts = match.Value.Split(':');
					// A duration is digits, a colon and a unit letter; for example "2:d" becomes 2
					// * 864000000000 = 1728000000000 ticks.
					long duration = Convert.ToInt64(parts[0]);
					var ticks = "0";

					if (parts[1] == "s")
					{
						ticks = (new TimeSpan(0, 0, 1).Ticks * duration).ToString();
					}
					else if (parts[1] == "m")
					{
						ticks = (new TimeSpan(0, 1, 0).Ticks * duration).ToString();
					}
					else if (parts[1] == "h")
					{
						ticks = (new TimeSpan(1, 0, 0).Ticks * duration).ToString();
					}
					else if (parts[1] == "d")
					{
						ticks = (new TimeSpan(1, 0, 0, 0).Ticks * duration).ToString();
					}
					else if (parts[1] == "M")
					{
						// Months count as 31 days and years as 365 days, so "1:M" adds 31 days
						// whatever the calendar month.
						ticks = (new TimeSpan(31, 0, 0, 0).Ticks * duration).ToString();
					}
					else if (parts[1] == "y")
					{
						ticks = (new TimeSpan(365, 0, 0, 0).Ticks * duration).ToString();
					}

					// Keyed by tick string, so two durations with the same tick count keep only
					// the last matched text.
					durationDictionary[ticks] = match.Value;
					durationKeys.Add(ticks);
				}

				// ensure the eras (longest first) are replaced first
				durationKeys.Sort((x, y) => durationDictionary[y].Length.CompareTo(durationDictionary[x].Length));

				foreach (var item in durationKeys)
				{
					formatString = new Regex(durationDictionary[item], RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formatString, item);
				}

				var result =
					Business.Util.CalculationEngine.Instance.CalculateText(formatString);

				long lvalue = 0;

				// An empty result or "#VALUE!" leaves the attribute unchanged.
				if (string.IsNullOrWhiteSpace(result) || string.Compare(result, "#VALUE!", true) == 0)
				{
					return ddAttr.Value;
				}
				else if (!Int64.TryParse(result, out lvalue))
				{
					// A non-integer result is parsed as a date string, which is the text.dates
					// path; an integer is converted from ticks by the engine.
					return DateTime.Parse(result);
				}
				else return Business.Util.CalculationEngine.Instance.CalculateDate(result);
			}
			catch (ArgumentOutOfRangeException)
			{
				return ddAttr.Value;
			}
			catch (Exception)
			{
				return ddAttr.Value;
			}
		}
	}
}
