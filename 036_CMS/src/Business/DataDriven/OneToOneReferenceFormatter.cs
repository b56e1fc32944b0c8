/*
 * Formatter that returns the first row of a one-to-many attribute, so a table-valued attribute can
 * act as a single reference. AddAttributes must run before Format or AttributeModelNames, and
 * Format needs exactly one configured source attribute. Formulas are accepted without validation,
 * and the formatter is not editable in the forms designer.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CMS.Business.DataDriven
{
    using Util;

    /// Formatter to get first value from table.
    [Serializable]
    public class OneToOneReferenceFormatter : AttributeFormatter, IAttributeCalculationFormatter
    {
        public string DisplayName
        {
            get { return "Get First From Table Formatter"; }
        }

        public bool EditableInFormsDesigner
        {
            get { return false; }
        }

        public Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, List<string> formulaAttributes, string key = "")
        {
            return new Tuple<bool, string>(true, string.Empty);
        }

        public List<string> AttributeModelNames
        {
            get
            {
                List<string> names = new List<string>();
                // attributeList is null until AddAttributes has been called, so reading the names
                // needs that call first.
                foreach (IAttribute a in attributeList)
                {
                    names.Add(a.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Replaces any earlier list and returns true whenever it completes.
        /// </summary>
        public bool AddAttributes(ArrayList attributes)
        {
            attributeList = new List<IAttribute>();
            foreach (IAttribute a in attributes)
            {
                attributeList.Add(a);
            }
            return true;
        }

        protected List<IAttribute> attributeList = null;

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                // Misconfiguration or a missing source attribute returns 0, while an empty or
                // non-list value returns null, so callers see two different "nothing" results.
                if (attributeList == null || attributeList.Count != 1) return 0;

                IDataDrivenAttribute ad_a = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);
                if (ad_a == null) return 0;

                List<IDataDrivenOneToManyInfo> infos = ad_a.Value as List<IDataDrivenOneToManyInfo>;
                if (infos == null || infos.Count == 0) return null;

                // "First" is index 0 of the source list, in whatever order that list holds.
                return infos[0];
            }
            catch (Exception e)
            {
                // Errors are logged and reported as null.
                CMSLogger.Logger.Error(e);
                return null;
            }
        }
    }
}
