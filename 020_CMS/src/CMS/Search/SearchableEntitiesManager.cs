using CMS.Business.DataDriven;
using CMS.Business.Search;

namespace CMS.Search
{
    /// <summary>
    /// The record kinds the advanced search offers: the searchable one-to-many data-driven models,
    /// which the server indexes with their model name as TYPE, each with its attributes that carry a
    /// search name (the index field the attribute is searched under).
    /// </summary>
    public class SearchableEntitiesManager
    {
        private static SearchableEntitiesManager instance;

        public static SearchableEntitiesManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SearchableEntitiesManager();
                }
                return instance;
            }
        }

        public SearchableEntitiesCollection GetSearchableEntities()
        {
            SearchableEntitiesCollection entities = new SearchableEntitiesCollection();
            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(false).Values)
            {
                if (!(model is IDataDrivenGenericOneToManyModel) || !model.Attributes.GetBoolean(DDModelConstants.SEARCHABLE, false))
                {
                    continue;
                }
                SearchableEntityInfo entity = new SearchableEntityInfo(model.ID, model.ModelName, model.ModelName);
                foreach (IDataDrivenAttributeModel attribute in model.AttributeModels)
                {
                    string searchName = attribute.Attributes.GetString(DDModelConstants.SEARCH_NAME, string.Empty);
                    if (!string.IsNullOrEmpty(searchName))
                    {
                        entity.Add(EntityUtil.GetNameOrTitle(attribute), searchName);
                    }
                }
                entities.AddEntity(entity);
            }
            return entities;
        }
    }
}
