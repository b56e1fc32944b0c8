/*
 * Maps each searchable field label of the PostRecords model to a SearchAttribute that holds the
 * field's "searchable" value and a type tag. Criterion rows read this map to choose a value
 * editor.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Legal.Ireland.Post
{
    public class PostSearchTermType : SearchTermTypeBase
    {
        public override Dictionary<string, SearchAttribute> SearchTerms
        {
            get
            {
                List<IDataDrivenAttributeModel> modelAttributes = GetSearchableAttributes(DDMdlCache.Instance.GetModel("PostRecords"), new List<string>());
                modelAttributes.Sort(new ModelComparer());

                // Keys ignore case, so "date sent" finds "Date Sent". The whole dictionary is
                // rebuilt on every read of this property.
                Dictionary<string, SearchAttribute> result = new Dictionary<String, SearchAttribute>(StringComparer.CurrentCultureIgnoreCase);

                foreach (IDataDrivenAttributeModel modelAttribute in modelAttributes)
                {
                    string fieldName = modelAttribute.Name;
                    if (modelAttribute.UiControl != null && modelAttribute.UiControl.Attributes.ContainsKey("label.title"))
                    {
                        fieldName = Convert.ToString(modelAttribute.UiControl.Attributes["label.title"]);
                    }

                    // Any UI control class name containing "Date" tags the field "Date"; every
                    // other field, including one with no UI control, is "String".
                    string fieldType = (modelAttribute.UiControl != null && modelAttribute.UiControl.ClassName != null && modelAttribute.UiControl.ClassName.Contains("Date")) ? "Date" : "String";

                    // A later attribute with the same label overwrites an earlier one.
                    result[fieldName] = new SearchAttribute(modelAttribute.Attributes["searchable"], fieldType);
                }

                // These are set after the loop, so they replace any model field with the same
                // label.
                result["Created By"] = new SearchAttribute("Created By", "User");
                result["Out Going Post"] = new SearchAttribute("Out Going", "Outgoing");


                return result;
            }
        }
    }
}
