using System;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;

namespace CMS.Ui.Search
{
    /// <summary>
    /// The conflict check's searchable fields: the attributes of the entity model (and the models it
    /// links to) that carry a search name, keyed by their label, searched in the conflict-check index;
    /// a date field is searched as a date.
    /// </summary>
    public class ConflictCheckSearchTermType : SearchTermTypeBase
    {
        public override string Name
        {
            get { return "Conflict Check"; }
        }

        public override string SearchType
        {
            get { return DefaultInfoTypes.Instance.ConflictCheckType; }
        }

        public override Dictionary<string, SearchAttribute> SearchTerms
        {
            get
            {
                Dictionary<string, SearchAttribute> terms = new Dictionary<string, SearchAttribute>(StringComparer.CurrentCultureIgnoreCase);
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
                if (model == null)
                {
                    return terms;
                }
                List<IDataDrivenAttributeModel> attributes = GetSearchableAttributes(model, new List<string>());
                attributes.Sort(new ModelComparer());
                foreach (IDataDrivenAttributeModel attribute in attributes)
                {
                    string label = attribute.Name;
                    if (attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey("label.title"))
                    {
                        label = Convert.ToString(attribute.UiControl.Attributes["label.title"]);
                    }
                    bool date = attribute.UiControl != null && attribute.UiControl.ClassName != null && attribute.UiControl.ClassName.Contains("Date");
                    terms[label] = new SearchAttribute(attribute.Attributes.GetString("searchName", string.Empty), date ? "Date" : "String");
                }
                return terms;
            }
        }
    }
}
