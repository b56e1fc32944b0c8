using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.Util;

namespace CMS.Ui.Search
{
    public abstract class SearchTermTypeBase : ISearchTermType
    {
        /// <summary>
        /// Attributes are ordered by their "label.title" UI attribute when they have one, and by
        /// model name otherwise.
        /// </summary>
        protected class ModelComparer : IComparer<IDataDrivenAttributeModel>
        {
            public int Compare(IDataDrivenAttributeModel x, IDataDrivenAttributeModel y)
            {
                string strX = x.Name;
                if (null != x.UiControl && x.UiControl.Attributes.ContainsKey("label.title")) { strX = System.Convert.ToString(x.UiControl.Attributes["label.title"]); }
                string strY = y.Name;
                if (null != y.UiControl && y.UiControl.Attributes.ContainsKey("label.title")) { strY = System.Convert.ToString(y.UiControl.Attributes["label.title"]); }
                // CompareTo here uses the current culture and is case sensitive.
                return strX.CompareTo(strY);
            }
        }

        public abstract string Name { get; }
        public abstract string SearchType { get; }
        public abstract Dictionary<string, SearchAttribute> SearchTerms { get; }

        /// <summary>
        /// Collects attributes marked with "searchName", following one-to-one and one-to-many links
        /// into the linked models recursively.
        /// </summary>
        protected List<IDataDrivenAttributeModel> GetSearchableAttributes(IDataDrivenModel ddModel, List<string> parsed)
        {
            // The model ID is added before its attributes are walked, so a model that links back
            // to it is not walked again.
            parsed.Add(ddModel.ID);
            List<IDataDrivenAttributeModel> searchableAttributes = new List<IDataDrivenAttributeModel>();
            try
            {
                // look for any attribute models that have an attribute label
                foreach (IDataDrivenAttributeModel attributeModel in ddModel.AttributeModels)
                {
                    // add it to the list if this is a simple searchable attribute
                    if (attributeModel.Attributes.ContainsKey("searchName"))
                    {
                        searchableAttributes.Add(attributeModel);
                    }

                    // check for one to many or one to one (with appropriate attributes)
                    if ((attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) || attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY, false)))
                    {
                        // check if we have a model defined to join to
                        if (null != attributeModel.SqlClass && attributeModel.SqlClass.Attributes.ContainsKey("model") && !string.IsNullOrEmpty((string)attributeModel.SqlClass.Attributes["model"]))
                        {
                            // get the name of the model to join to
                            string linkedModelName = (string)attributeModel.SqlClass.Attributes["model"];

                            // A model already in the list is skipped, which stops join loops from
                            // recursing forever.
                            if (parsed.Contains(linkedModelName)) continue;

                            // get the linked model
                            IDataDrivenModel linkedModel = DDMdlCache.Instance.GetModel(linkedModelName);
                            if (null != linkedModel)
                            {
                                // this is a one to many (embedded) attribute, check attribute join model for attributes
                                searchableAttributes.AddRange(GetSearchableAttributes(linkedModel, parsed));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error, the attributes found so far are still returned and nothing is
                // thrown to the caller.
                CMSLogger.Logger.Error("Failed to get searchable attributes for data driven model", ex);
            }
            return searchableAttributes;
        }
    }
}
