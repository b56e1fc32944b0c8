/*
 * Maps the value chosen in one drop-down to the entry at the same position in another attribute's
 * element list. The first attribute given to AddAttributes names the selector. Format looks up the
 * selector's current value in the selector's elements and returns the element at that index from
 * the formatted attribute's own elements. Whenever a step finds nothing, Format falls back to the
 * unformatted value. GetElements builds each list from the control's inline "elements" followed by
 * what the element data source session returns for the resolved source name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Util;
using CMS.Business.Elements;

namespace CMS.Business.DataDriven
{
    [System.Serializable]
    public class PairElementsIndexFormatter : AttributeFormatter, IAttributeCalculationFormatter 
    {
        /// <summary>
        /// Lists the names in attributeList as set by AddAttributes, in their stored order.
        /// </summary>
        public List<string> AttributeModelNames 
        {
            get 
            {
                var attrModelNamesList = new List<string>();
                
                foreach (IAttribute attrModel in this.attributeList)
                {
                	attrModelNamesList.Add(attrModel.Name);
                }
                
                return attrModelNamesList;   
            }
        }

        #region IAttributeCalculationFormatter.AddAttributes

        /// <summary>
        /// Replaces any earlier list. Format uses only the first entry.
        /// </summary>
        public bool AddAttributes (ArrayList attributes) 
        {
            this.attributeList = new List<IAttribute>();

            foreach (IAttribute attribute in attributes)
                this.attributeList.Add(attribute);
            return true;
        }

        #endregion

        #region IFormsDesignerAttributeFormatter.DisplayName

        public string DisplayName 
        {
            get { return "Pair Elements Formatter"; }
        }

        #endregion

        #region IFormsDesignerAttributeFormatter.EditableInFormsDesigner

        public bool EditableInFormsDesigner 
        {
            get { return false; }
        }

        #endregion

        #region IFormsDesignerAttributeFormatter.FormulaValidate

        /// <summary>
        /// Reports formula names that cannot be resolved by role in the model. There is no
        /// circular-reference test here, so key is not used.
        /// </summary>
        public Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, List<string> formulaAttributes, string key = "") 
        {
            var attributesSeperators = new StringBuilder();

            foreach (var attributeName in formulaAttributes)
            {
                var foundAttribute = EntityUtil.Instance.GetAttributeModelByRole(attributeName.Trim('\''), model);
                if (foundAttribute == null)
                {
                    if (attributesSeperators.Length > 0)
                    {
                        attributesSeperators.Append(";");
                    }
                    attributesSeperators.Append(attributeName.Trim('\''));
                }
            }

            if (attributesSeperators.Length > 0)
            {
                bool containSeparators = attributesSeperators.ToString().Contains(";");
                string output = string.Format("Cannot Save this Attribute. The attribute{0} '{1}' {2} not defined.",
                    containSeparators ? "s" : string.Empty, attributesSeperators.ToString(), containSeparators ? "are" : "is");
                return new Tuple<bool, string>(false, output);
            }
            return new Tuple<bool, string>(true, string.Empty);
        }

        #endregion

        protected List<IAttribute> attributeList = null;

		public PairElementsIndexFormatter() : base()
		{
		}

        /// <summary>
        /// Formats a pair of elements based on their items index.
        /// The {PairElementsIndexFormatter} formatter maps the current data driven
        /// attribute with a selected data driven model attribute
        /// and returns the correspondent element from the current attribute values that 
        /// has the same index as the selected attribute
        /// </summary>
        public override object Format (IDataDrivenInfo info, IDataDrivenAttribute attribute) 
        {
            // With no attributes, or a first attribute whose name is empty, the value passes
            // through unchanged.
            string selectedAttributeName = (this.attributeList != null && this.attributeList.Count > 0) ? this.attributeList[0].Name : null;
            if (string.IsNullOrEmpty(selectedAttributeName))
            {
                return attribute.Value;
            }

            // Select the data driven attribute
            var selectedAttribute = EntityUtil.GetAttribute(selectedAttributeName, info);

            // It should be a drop down with string values
            if (selectedAttribute == null
                || (! (selectedAttribute.Value is string) )
                || selectedAttribute.Model == null
                || selectedAttribute.Model.UiControl == null
                || ! selectedAttribute.Model.UiControl.Attributes.ContainsKey("datasource"))
            {
                return attribute.Value;
            }

            // From here on, the selector has a string value and a control carrying a "datasource"
            // entry.
            var baseElements = GetElements (info, selectedAttribute);
            string selectedAttributeValue = selectedAttribute.Value as string;

            // Both lists come from GetElements, so they are built the same way and line up by
            // position.
            var pairElements = GetElements(info, attribute);

            int index = -1;
            // The first case-insensitive match fixes the index, its place in the list as given.
            for (int i = 0; i < baseElements.Count; i ++) 
            {
                // A case-insensitive comparison under the current culture.
                if (string.Compare(baseElements[i], selectedAttributeValue, true) != 0) 
                {
                    continue;
                }

                index = i;
                break;
            }

            // For example, selector elements "Red;Green;Blue" with value green give index 1, and
            // pair elements "R;G" then return G. The value Blue gives index 2, which is past the
            // two pair elements, so the original value is returned.
            if(index != -1 && index < pairElements.Count)
            {
                return pairElements[index];
            }
            return attribute.Value;
        }

        /// <summary>
        /// Gets the list of elements found for a specified data driven attribute
        /// </summary>
        private List<string> GetElements (IDataDrivenInfo info, IDataDrivenAttribute attribute) 
        {
            // A datasource of "true" or "false", in any case, means the source name is built from
            // the model. Any other value is used directly as the source name.
            string source = attribute.Model.UiControl.Attributes["datasource"] as string;
            
            string dataSource = string.Empty;
            // The user has to explitely state element as datasource so that we can try a dynamic connection
            if (string.Compare(source, bool.TrueString, true) != 0
                && string.Compare(source, bool.FalseString, true) != 0) 
            {
                dataSource = source;
            }
            else if (info != null) 
            {
                // The built name joins ModelId, the attribute name, Category and Instance with
                // dots, for example "12.Colour.Sales.North". With a null info, the empty name is
                // looked up instead.
                string category = info.Model.Attributes["Category"];
                string subCategory = info.Model.Attributes["Instance"];
                // A missing Category or Instance becomes empty, so the name keeps its four parts,
                // for example "12.Colour..".
                if(category == null) category = string.Empty;
                if(subCategory == null) subCategory = string.Empty;
                dataSource = string.Format("{0}.{1}.{2}.{3}", info.ModelId,
                    attribute.Model != null ? attribute.Model.Name : string.Empty, category, subCategory);
            }

            string elements = ElementDataSourceMgmtSessionSingleton.Instance.Get(dataSource);

            string inlinedelements = (attribute.Model.UiControl.Attributes.ContainsKey("elements"))
                ? attribute.Model.UiControl.Attributes["elements"] as string : string.Empty;

            // Inline elements come first and fetched ones after, joined by ";" only when both
            // exist. For example, inline "A;B" and fetched "C" give "A;B;C". Trim removes only the
            // outer whitespace.
            if (!string.IsNullOrEmpty(elements))
            {
                string seperator = !string.IsNullOrEmpty(inlinedelements) ? ";" : string.Empty;
                inlinedelements = string.Format("{0}{1}{2}", inlinedelements, seperator, elements).Trim();
            }

            var dataSourceItems = new List<string>();
			// Split keeps empty items, so "A;;B" yields three entries with an empty one in the
			// middle.
			if (!string.IsNullOrEmpty(inlinedelements))
			{
                foreach (string dataSourceItem in inlinedelements.Split(';')) 
				{
                    // Each item keeps its place, repeated ones too, so that the two lists pair up
                    // by position.
                    dataSourceItems.Add(dataSourceItem);
				}
			}
            return dataSourceItems;
        }

        /// <summary>
        /// Same as Format (IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        /// </summary>
        public override object Format (IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag) {
            return this.Format (ddInfo, ddAttr);
        }
    }
}
