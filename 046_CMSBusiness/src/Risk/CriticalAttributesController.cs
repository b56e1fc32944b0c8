using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.DataDriven;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.Risk
{

    /**
     * 
     * Controller that is responsible for gettng and managing
     * critical attributes for searching and reporting.
     * 
     */
    public class CriticalAttributesController
    {
        /// <summary>
        /// Created lazily on first access and cached for the process lifetime, so the critical
        /// attribute maps are built once and later model changes are not seen. The check and
        /// assignment are not locked, so two threads arriving together can each build an instance.
        /// </summary>
        private static CriticalAttributesController instance = null;

        public static CriticalAttributesController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CriticalAttributesController();
                }
                return instance;
            }
        }

        private Dictionary<string, List<IDataDrivenAttributeModel>> _categoryAndCriticalAttributes = new Dictionary<string, List<IDataDrivenAttributeModel>>();
        private Dictionary<string, List<IDataDrivenAttributeModel>> _modelAndCriticalAttributes = new Dictionary<string, List<IDataDrivenAttributeModel>>();
        private Dictionary<string, List<string>> _criticalTypeCategoryToInstances = new Dictionary<string, List<string>>();

        /// <summary>
        /// Private so that Instance is the only way to get the maps, and each map is filled exactly
        /// once, here.
        /// </summary>
        private CriticalAttributesController()
        {
            LoadCriticalTypes();
        }

        /// <summary>
        /// Gets a list of additional columns used in wills and deeds to break up parties
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAdditionalPartiesColumns(IDataDrivenModel model)
        {
            // Returns an empty list when the model has no "Parties" attribute or the column
            // setting is empty. A setting of "Executor;Witness" gives two columns, and a trailing
            // ';' adds an empty entry.
            var attributeModel = model.AttributeModels.FirstOrDefault(x => x.Name == "Parties");
            var retVal = new List<string>();
            if (attributeModel != null)
            {
                var colstring = attributeModel.Attributes["wills.and.deeds.columns"];
                if (!string.IsNullOrEmpty(colstring))
                {
                    retVal = colstring.Split(';').ToList();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Iterate through all attribtues and sort out where critical ones belong
        /// </summary>
        private void LoadCriticalTypes()
        {
            // Reads every model of the cache. Only attributes flagged "criticalattribute" are
            // indexed, by category, by model ID and as category-to-instance pairs for building
            // searches.
            Dictionary<string, IDataDrivenModel> models = DDMdlCache.Instance.GetModels();
            foreach (IDataDrivenModel model in models.Values)
            {

                // Models without both a category and an instance cannot be placed in the search
                // map, so none of their attributes are indexed.
                if (string.IsNullOrEmpty(model.Category) || string.IsNullOrEmpty(model.Instance))
                    continue;

                foreach (var attModel in model.AttributeModels)
                {
                    if (attModel.Attributes.GetBoolean("criticalattribute"))
                    {
                        //add to category
                        if (_categoryAndCriticalAttributes.ContainsKey(model.Category))
                            _categoryAndCriticalAttributes[model.Category].Add(attModel);
                        else
                            _categoryAndCriticalAttributes.Add(model.Category, new List<IDataDrivenAttributeModel>() { attModel });

                        //add to model
                        if (_modelAndCriticalAttributes.ContainsKey(model.ID))
                            _modelAndCriticalAttributes[model.ID].Add(attModel);
                        else
                            _modelAndCriticalAttributes.Add(model.ID, new List<IDataDrivenAttributeModel>() { attModel });

                        //update information used to create searches
                        if (_criticalTypeCategoryToInstances.ContainsKey(model.Category))
                        {
                            // One category can hold several models with the same instance, so the
                            // instance is added only once.
                            if (!_criticalTypeCategoryToInstances[model.Category].Contains(model.Instance))
                                _criticalTypeCategoryToInstances[model.Category].Add(model.Instance);
                        }
                        else
                            _criticalTypeCategoryToInstances.Add(model.Category, new List<string>() { model.Instance });
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the critical types with their associated category and instances
        /// </summary>
        public Dictionary<string, List<string>> CriticalTypes
        {
            get
            {
                // Returns the live dictionary rather than a copy, so a caller that changes it
                // changes the shared singleton state.
                return _criticalTypeCategoryToInstances;
            }
        }

        /// <summary>
        ///  Gets a list of all the critical attributes of all models that are not excluded.
        /// </summary>
        /// <param name="excludeModels">ids of the models whose critical attributes are left out</param>
        /// <returns>
        /// A list of the critical attribute models
        /// </returns>
        public List<IDataDrivenAttributeModel> CriticalAttributes(List<string> excludeModels)
        {
            //Create list
            List<IDataDrivenAttributeModel> criticalAttributeModels = new List<IDataDrivenAttributeModel>();
            foreach (KeyValuePair<string, List<IDataDrivenAttributeModel>> value in _modelAndCriticalAttributes)
            {
                // excludeModels must not be null. An empty list returns every model's critical
                // attributes, in dictionary enumeration order.
                if (excludeModels.Contains(value.Key))
                    continue;
                criticalAttributeModels.AddRange(value.Value);
            }
            return criticalAttributeModels;
        }

        /// <summary>
        /// Get all critical attributes by their model id.
        /// </summary>
        /// <param name="modelId">id of the model</param>
        /// <returns>List of critical attribute models or empty if not found</returns>
        public List<IDataDrivenAttributeModel> CriticalAttributesByModelId(string modelId)
        {
            if (_modelAndCriticalAttributes.ContainsKey(modelId))
            {
                // Returns the cached list itself, so a caller that changes it changes the index.
                // An unknown ID gets a new empty list instead.
                return _modelAndCriticalAttributes[modelId];
            }
            return new List<IDataDrivenAttributeModel>();
        }

        /// <summary>
        /// Get all critical attributes by their category.
        /// </summary>
        /// <param name="category">category of the model</param>
        /// <returns>List of critical attribute models or empty if not found</returns>
        public List<IDataDrivenAttributeModel> CriticalAttributesByCategory(string category)
        {
            if (_categoryAndCriticalAttributes.ContainsKey(category))
            {
                // Returns the cached list itself, the same as CriticalAttributesByModelId. An
                // unknown category gives an empty list.
                return _categoryAndCriticalAttributes[category];
            }
            return new List<IDataDrivenAttributeModel>();
        }

        /// <summary>
        /// Model id to list of critical attributes
        /// E.g. le.hrofermain : {IDataDrivenAttributeModel, IDataDrivenAttributeModel, IDataDrivenAttributeModel, IDataDrivenAttributeModel}
        /// </summary>
        public Dictionary<string, List<IDataDrivenAttributeModel>> ModelCriticalAttributes
        {
            get
            {
                return _modelAndCriticalAttributes;
            }
        }

        /// <summary>
        /// The URI is just the attribute name, with nothing added before or after it.
        /// </summary>
        private string GetUri(IDataDrivenAttributeModel attribute)
        {
            StringBuilder uriSb = new StringBuilder();
            uriSb.Append(attribute.Name);
            return uriSb.ToString();
        }
    }
}
