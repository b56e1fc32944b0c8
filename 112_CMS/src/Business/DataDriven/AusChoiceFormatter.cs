/*
 * Produces display text for an attribute by indirection. The attribute's model names a chooser
 * attribute, and that attribute's current string value is read from the record. The first entry in
 * the list given to AddAttributes whose "choice" setting equals that value supplies its Name as
 * the result. AddAttributes has to run before Format, since Format walks that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class AusChoiceFormatter : AttributeFormatter, IAttributeTextFormatter, IAttributeFormatter, IClassInitialiser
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

        public List<string> AttributeModelNames => attributeList.Cast<IAttribute>().Select(at => at.Name).ToList();

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            string chosenAttribute = ddAttr.Model.Attributes[CHOOSE_ATTR];
            if (chosenAttribute == null)
                return "No 'chooserAttribute' selected";

            string chosenValue = (ddInfo.AttributePairs[chosenAttribute] as
                DataDrivenAttribute).Value as string;
            foreach (IAttribute attr in attributeList)
            {
                if (attr.Attributes != null)
                {
                    try
                    {
                        // The first match wins. For example, chooser value "M" against entries
                        // "Mr" (choice "M") and "BLANK" (choice "X") gives "Mr". A non-string
                        // chooser value reads as null, so Equals throws and the entry is skipped.
                        if (attr.Attributes.ContainsKey(CHOICE) && chosenValue.Equals(attr.Attributes[CHOICE]))
                        {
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
            // Reached when no entry matches; the text names the attribute, the chooser and its
            // value.
            return "NO REPLACEMENT FOUND FOR '" + ddAttr.Model.Name + "'," + chosenAttribute + "='" + chosenValue + "'";
        }

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
        {
            return Format(ddInfo, ddAttr);
        }
    }
}
