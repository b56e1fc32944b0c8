/*
 * Builds a label-to-attribute map for document search from the cached document model, anew on
 * every read of SearchTerms; the map is empty when that model is not cached.
 */
using System;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;

namespace CMS.Ui.Search
{
    /// <summary>
    /// The document's searchable fields: the attributes of the document model (and the models it
    /// links to) that carry a search name, keyed by their label; a date field is searched as a date.
    /// </summary>
    public class DocumentSearchTermType : SearchTermTypeBase
    {
        public override string Name
        {
            get { return "Document"; }
        }

        public override string SearchType
        {
            get { return DefaultInfoTypes.Instance.DocumentType; }
        }

        public override Dictionary<string, SearchAttribute> SearchTerms
        {
            get
            {
                // Labels are compared ignoring case, so two attributes whose labels differ only in
                // case share one entry.
                Dictionary<string, SearchAttribute> terms = new Dictionary<string, SearchAttribute>(StringComparer.CurrentCultureIgnoreCase);
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
                if (model == null)
                {
                    return terms;
                }
                List<IDataDrivenAttributeModel> attributes = GetSearchableAttributes(model, new List<string>());
                // Entries are written in this sorted order, and a later one overwrites an earlier
                // one with the same label.
                attributes.Sort(new ModelComparer());
                foreach (IDataDrivenAttributeModel attribute in attributes)
                {
                    string label = attribute.Name;
                    // The UI control's label title, when it has one, replaces the attribute name.
                    if (attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey("label.title"))
                    {
                        label = Convert.ToString(attribute.UiControl.Attributes["label.title"]);
                    }
                    // A UI control whose class name contains "Date" (case-sensitive) makes the
                    // term a date; a missing search name gives an empty one.
                    bool date = attribute.UiControl != null && attribute.UiControl.ClassName != null && attribute.UiControl.ClassName.Contains("Date");
                    terms[label] = new SearchAttribute(attribute.Attributes.GetString("searchName", string.Empty), date ? "Date" : "String");
                }
                return terms;
            }
        }
    }
}
