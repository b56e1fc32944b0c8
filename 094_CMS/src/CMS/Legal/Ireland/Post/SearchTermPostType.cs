/*
 * Defines a name/type pair for search fields and an abstract base for post search term types,
 * which gathers a data-driven model's searchable attributes by following its one-to-one and
 * one-to-many links into other models.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Legal.Ireland.Post
{
    public class SearchAttribute
    {
        private string name = string.Empty;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string type = string.Empty;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Type defaults to "String" when only a name is given.
        /// </summary>
        public SearchAttribute(string name, string type = "String")
        {
            this.name = name;
            this.type = type;
        }

    }//SearchAttribute

    public abstract class SearchTermTypeBase : IPostSearchTermType
    {
        /// <summary>
        /// Search fields supplied by each concrete type, keyed by string.
        /// </summary>
        public abstract Dictionary<string, SearchAttribute> SearchTerms { get; }

        /// <summary>
        /// Returns attributes carrying a "searchable" key, then recurses into models named by
        /// linked attributes' SqlClass "model" value. parsed is shared across the recursion and
        /// records every visited model ID, so each model is expanded once; if A links to B and B
        /// back to A, B's link is skipped.
        /// </summary>
        protected List<IDataDrivenAttributeModel> GetSearchableAttributes(IDataDrivenModel ddModel, List<string> parsed)
        {
            parsed.Add(ddModel.ID);

            List<IDataDrivenAttributeModel> searchableAttributes = new List<IDataDrivenAttributeModel>();

            try
            {
                foreach (IDataDrivenAttributeModel attrModel in ddModel.AttributeModels)
                {
                    if (attrModel.Attributes.ContainsKey("searchable"))
                    {
                        searchableAttributes.Add(attrModel);
                    }

                    // The searchable check runs first, so a linked attribute that is itself
                    // searchable is returned and also followed.
                    if (!(attrModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) ||
                        attrModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY, false)))
                        continue;

                    if (attrModel.SqlClass != null && attrModel.SqlClass.Attributes.ContainsKey("model"))
                    {
                        string model = (string)attrModel.SqlClass.Attributes["model"];

                        if (!string.IsNullOrEmpty(model))
                        {
                            if (parsed.Contains(model))
                                continue;

                            IDataDrivenModel newDDModel = DDMdlCache.Instance.GetModel(model);
                            if (newDDModel == null)
                                continue;

                            searchableAttributes.AddRange(GetSearchableAttributes(newDDModel, parsed));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // On failure the attributes collected so far are still returned.
                CMSLogger.Logger.Error("Failed to get searchable attributes for data driven model", e);
            }

            return searchableAttributes;
        }
    }
}
