/*
 * Formats an attribute as the Name of the first entry, from the list set by AddAttributes, whose
 * "choice" setting equals the current string value of the chooser attribute named in the
 * attribute's model. The matching is the same as in AusChoiceFormatter, but this class derives
 * only from AttributeFormatter and exposes no list of entry names.
 */
using System;
using System.Collections;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.DD.Schema.Model.Impl
{
    [Serializable]
    public class AusDDChoiceFormatter : AttributeFormatter
    {
        private const string BLANK_ATTR = "BLANK";
        private const string CHOOSE_ATTR = "chooserAttribute";
        private const string CHOICE = "choice";

        protected ArrayList attributeList;

        public bool AddAttributes(ArrayList attributes)
        {
            attributeList = attributes;
            return true;
        }

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            string chosenAttribute = ddAttr.Model.Attributes[CHOOSE_ATTR];
            if (chosenAttribute == null)
                return "No 'chooserAttribute' selected";

            string chosenValue = (ddInfo.AttributePairs[chosenAttribute] as DataDrivenAttribute).Value as string;
            foreach (IAttribute attr in attributeList)
            {
                if (attr.Attributes != null)
                {
                    try
                    {
                        if (attr.Attributes.ContainsKey(CHOICE) && chosenValue.Equals(attr.Attributes[CHOICE]))
                        {
                            // An entry named "BLANK" maps the value to an empty string; for
                            // example, chooser value "X" matching "BLANK" gives "".
                            if (BLANK_ATTR.Equals(attr.Name))
                                return "";
                            else
                                return attr.Name;
                        }
                    }
                    catch (Exception)
                    {
                        // Ignore and continue
                    }
                }
            }
            return "NO REPLACEMENT FOUND FOR '" + ddAttr.Model.Name + "'," + chosenAttribute + "='" + chosenValue + "'";
        }

        /// <summary>
        /// The tag is ignored, so the output is the same as the two-argument overload.
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string tag)
        {
            return Format(ddInfo, ddAttr);
        }
    }
}
