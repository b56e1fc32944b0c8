/*
 * Singleton converter between StringListActivityRequestData and a '§'-separated string whose last
 * part carries the Mandatory flag, prefixed with "boolean".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataStringListFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataStringListFactory instance = new ActivityRequestDataStringListFactory();
        public static ActivityRequestDataStringListFactory Instance
        {
            get { return instance; }
        }

        private const char itemseparator = '§';
        private const string boolitem = "boolean";

        private ActivityRequestDataStringListFactory()
        {
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return new StringListActivityRequestData();
            }
            else
            {
                // All parts but the last become items, and empty ones are skipped. This drops the
                // empty leading part that an empty list writes, so "§booleanTrue" reads back as no
                // items with Mandatory true.
                string[] parts = data.Split(itemseparator);
                List<string> r = new List<string>();
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    if (!string.IsNullOrEmpty(parts[i]))
                    {
                        r.Add(parts[i]);
                    }
                }

                StringListActivityRequestData d = new StringListActivityRequestData();
                string lastItem = parts[parts.Length - 1];
                // A last part without the prefix is kept as an ordinary item, even when empty, and
                // Mandatory stays at its default of true. A prefixed part whose remainder is not a
                // boolean is also kept as an item.
                if (!lastItem.StartsWith(boolitem))
                {
                    r.Add(lastItem);
                }
                else
                {
                    try
                    {
                        d.Mandatory = Convert.ToBoolean(lastItem.Replace(boolitem, string.Empty));
                    }
                    catch (Exception)
                    {
                        r.Add(lastItem);
                    }
                }

                d.List = r;

                return d;
            }
        }

        /// <summary>
        /// Null or another type gives an empty string.
        /// </summary>
        public string Serialize(object data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            else
            {
                StringListActivityRequestData d = data as StringListActivityRequestData;
                if (d == null)
                {
                    return string.Empty;
                }
                else
                {
                    // For example items "a" and "b" with Mandatory false give "a§b§booleanFalse";
                    // items must not contain '§'.
                    StringBuilder sb = new StringBuilder();
                    foreach (string i in d.List)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(itemseparator);
                        }
                        sb.Append(i);
                    }
                    sb.Append(itemseparator);
                    sb.AppendFormat("{0}{1}", boolitem, d.Mandatory);

                    return sb.ToString();
                }
            }
        }

    }
}
