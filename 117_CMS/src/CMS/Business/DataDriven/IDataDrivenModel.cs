using System.Collections;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{

    /// <summary> Provides a single model for the data-driven environment and is responsible for the creation on IDataDrivenInfo entites           
    ///</summary>
    public interface IDataDrivenModel
    {
        #region Model Definition

        /// <summary>
        /// Gets the identity of this model.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Get / Set the Category that the model may belong to
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Get / Set the Instance that the model may belong to - refers to the instance name here
        /// </summary>
        string Instance { get; set; }

        /// <summary>
        /// Get / Set the Profile of the environment - refers to the environment this model can be availbale in
        /// </summary>
        string[] Profile { get; set; }

        /// <summary>
        /// Get / Set the Booklet Title
        /// </summary>
        string BookletTitle { get; set; }

        /// <summary>
        /// Get / Set the Alias - used for MOBILE app replacement
        /// </summary>
        string Alias { get; set; }

        /// <summary>
        /// Get / Set if the model is obsolete
        /// </summary>
        bool Obsolete { get; set; }

        /// <summary>
        /// Gets or sets the list of attributes for this model.
        /// </summary>
        AttributeProperties Attributes { get; set; }

        /// <summary>
        /// Gets or sets the list of attribute roles for this model.
        /// </summary>
        AttributeRoles AttributeRoles { get; set; }

        /// <summary>
        /// The Model Facade that we may be extending
        /// </summary>
        IDataDrivenModelFacade ModelFacade { get; set; }

        /// <summary>
        /// Creator method
        /// </summary>
        /// <param name="setDefaults">if you want to create a new instance passing true to this will assure any defaults are set.</param>
        /// <returns>an IDataDrivenInfo entity</returns>
        IDataDrivenInfo MakeInstance(bool setDefaults);

        /// <summary>
        /// Builds an instance used only to preview the model.
        /// </summary>
        IDataDrivenInfo MakePreviewInstance();

        /// <summary>
        /// Gets the list of attribute models that comprise this model.
        /// </summary>
        List<IDataDrivenAttributeModel> AttributeModels { get; }

        /// <summary>
        /// Gets a particular attribute model by name.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>The attribute model that matches the supplied name or null if not found.</returns>
        IDataDrivenAttributeModel GetAttributeModel(string attributeName);

        /// <summary>
        /// Removes an Attribute
        /// </summary>
        /// <param name="attributeModel"></param>
        void RemoveAttributeModel(IDataDrivenAttributeModel attributeModel);

        /// <summary>
        /// ChildModels and ChildNames describe the same children, as models and as names.
        /// </summary>
        IDataDrivenModel[] ChildModels { get; set; }
        string[] ChildNames { get; set; }

        ArrayList CompositeReplacements { get; set; }
        string Description { get; set; }
        AttributeGroupPairs GroupPairs { get; }
        List<IDataDrivenAttributeGroup> Groups { get; }

        
        string ModelName { get; set; }

        IDataDrivenModel ParentModel { get; set; }
        string ParentName { get; set; }
        string SqlName { get; set; }
        #endregion
            
        

        /// <summary>
        /// Hook classes are run on CRUD actions of this model.
        /// </summary>
        ArrayList HookClasses { get; set; }

        Dictionary<string, List<string>> ModelAttributeTable { get; set; }

        /// <summary>
        /// Keys used when migrating data for this model.
        /// </summary>
        HashSet<MigrationKeyDetail> MigrationKeys { get; set; }
    }
}
