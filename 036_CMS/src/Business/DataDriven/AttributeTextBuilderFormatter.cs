using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Class that performs value formatting using text string concatenation
	/// i.e.: "Title " "Initials " "Surname"
	/// </summary>
	[Serializable]
	public class AttributeTextBuilderFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
	{
		protected List<IAttribute> attributeList = null;
		private const string LEGACY_SEPARATOR = "seperator";
		private const string SEPARATOR = "separator";
		private const string APPEND_IF_NULL = "appendifnull";
		private const string TEXT = "text";
		private const string TO_UPPER = "toupper";
		private const string TO_LOWER = "tolower";
		private const string TO_TITLECASE = "titlecase";
		private const string NEW_LINE = "newline";

		// Methods

		#region IAttributeTextFormatter Members

		public List<string> AttributeModelNames
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				List<string> l = new List<string>();
				foreach (IAttribute attr in attributeList)
				{
					l.Add(attr.Name);
				}
				return l;
			}
		}

		public bool AddAttributes(System.Collections.ArrayList attributes)
		{
			attributeList = new List<IAttribute>();
			foreach (IAttribute attr in attributes)
			{
				attributeList.Add(attr);
			}
			return true;
		}
		#endregion

		/// <summary>
		/// method that formats the text builder attribute
		/// used for custom and additional attributes (type:7)
		/// allows concatenation of strings and other attribute values
		/// e.g. "Title" " " "Initials" " " "Surname"
		/// using para use different seperator
		/// only apply when the value is not null (e.g. not abbreviated then dont add)
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="ddAttr"></param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
		{
			// Joins the listed attributes' texts with per-item or default separators and optional
			// casing, skipping empty items unless appendifnull is set.
			StringBuilder sb = new StringBuilder();

			string defaultSeperator = null;

			if (Attributes.ContainsKey(LEGACY_SEPARATOR))
			{
				defaultSeperator = Attributes[LEGACY_SEPARATOR] as string;
			}

			// "separator" wins over the legacy "seperator" key when both are present.
			if (Attributes.ContainsKey(SEPARATOR))
			{
				defaultSeperator = Attributes[SEPARATOR] as string;
			}

			bool first = true;
			foreach (IAttribute attr in attributeList)
			{
				if (attr == null)
					continue;

				IDataDrivenAttribute ddAttribute = EntityUtil.GetAttribute(attr.Name, ddInfo);
				if (ddAttribute == null)
					continue;

				string formatText = null;
				string seperator = null;
				bool appendIfNull = false;
				if (attr.Attributes != null)
				{
					// A bad appendifnull value throws here; the catch leaves the later keys unread
					// for this item.
					try
					{
						if (attr.Attributes.ContainsKey(APPEND_IF_NULL))
						{
							appendIfNull = bool.Parse(attr.Attributes[APPEND_IF_NULL]); ;
						}

						if (attr.Attributes.ContainsKey(LEGACY_SEPARATOR))
						{
							seperator = attr.Attributes[LEGACY_SEPARATOR];
						}

						if (attr.Attributes.ContainsKey(SEPARATOR))
						{
							seperator = attr.Attributes[SEPARATOR];
						}

						if (attr.Attributes.ContainsKey(TEXT))
						{
							formatText = attr.Attributes[TEXT];
						}
					}
					catch (Exception)
					{
						// swallow
					}
				}

				// improved semantics for formatText:
				// if " => means - no masking required
				if (string.IsNullOrEmpty(formatText) && ddAttribute.Value != null)
				{
					if(ddAttribute.Value != null)
						formatText = ddAttribute.Value.ToString();
				}
				else if(ddAttribute.Value != null)
				{
					string stringValue = ddAttribute.Value.ToString();
					if(!appendIfNull && string.IsNullOrEmpty(stringValue))
					{
						continue;
					}
					// A configured text is used as a format mask, with the value as {0}; an empty
					// value skips the item unless appendifnull is set.
					formatText = string.Format(formatText, stringValue);
				}

				if (!appendIfNull && string.IsNullOrEmpty(formatText))
				{
					continue;
				}

				// The separator goes only between items that were appended, never before the
				// first; the item's own separator overrides the default.
				if ((!string.IsNullOrEmpty(defaultSeperator) || !string.IsNullOrEmpty(seperator)) && !first)
				{
					if (!string.IsNullOrEmpty(seperator))
					{
						// The word "newline", in any case, writes Environment.NewLine instead of
						// the text itself.
						if (System.Collections.CaseInsensitiveComparer.Default.Compare(seperator, NEW_LINE) == 0)
						{
							sb.Append(System.Environment.NewLine);
						}
						else
						{
							sb.Append(seperator);
						}
					}
					else
					{
						if (System.Collections.CaseInsensitiveComparer.Default.Compare(defaultSeperator, NEW_LINE) == 0)
						{
							sb.Append(System.Environment.NewLine);
						}
						else
						{
							sb.Append(defaultSeperator);
						}
					}
				}

				if (formatText != null && attr.Attributes.ContainsKey(TO_UPPER) && System.Collections.CaseInsensitiveComparer.Default.Compare(attr.Attributes[TO_UPPER].ToString(), Boolean.TrueString) == 0)
				{
					formatText = formatText.ToUpper();
				}

				// When both toupper and tolower are set, tolower wins because it runs second.
				if (formatText != null && attr.Attributes.ContainsKey(TO_LOWER) && System.Collections.CaseInsensitiveComparer.Default.Compare(attr.Attributes[TO_LOWER].ToString(), Boolean.TrueString) == 0)
				{
					formatText = formatText.ToLower();
				}

				if (!string.IsNullOrEmpty(formatText) && attr.Attributes.ContainsKey(TO_TITLECASE) && System.Collections.CaseInsensitiveComparer.Default.Compare(attr.Attributes[TO_TITLECASE].ToString(), Boolean.TrueString) == 0)
				{
					// Title case uppercases each word's first letter, lowercases the rest and
					// collapses repeated spaces; "mc  DONALD" becomes "Mc Donald".
					string[] words = formatText.Split(' ');
					StringBuilder builder = new StringBuilder();
					for (int i = 0; i < words.Length; ++i)
					{
						if (string.IsNullOrEmpty(words[i]))
							continue;

						if (builder.Length > 0)
							builder.Append(' ');

						builder.Append(string.Format("{0}{1}",
							char.ToUpper(words[i][0]),
							(words[i].Length > 1 ? words[i].Substring(1, words[i].Length - 1).ToLower() : string.Empty)));
					}
					formatText = builder.ToString().Trim();
				}

				sb.Append(formatText);
				// first only clears once something is appended, so skipped leading items add no
				// separator.
				first = false;
			}

			return sb.ToString();
		}

		/// <summary>
		/// formats the text builder attribute
		/// used for custom and additional attributes (type:7)
		/// allows concatenation of strings and other attribute values
		/// e.g. "Title" " " "Initials" " " "Surname"
		/// using para use different seperator
		/// only apply when the value is not null (e.g. not abbreviated then dont add)
		/// default seperator specifies global seperator which will be used for
		/// all items provided the "" is not provided
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="ddAttr"></param>
		/// <param name="formatTag">Deprecated. Please pass empty string. All text builder format hints are in UI metadata and do not use top level format tags.</param>
		/// <returns></returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
		{
			return Format(ddInfo, ddAttr);
		}
	}
}
