using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    /// <summary> Provides the ability for IDataDrivenModel to be used/managed in the business objects           
    ///</summary>
    public interface IDataDrivenModelMgmtSession
    {
        /// <summary>
        /// Checksums of the loaded schema, together with its zipped form and locale.
        /// </summary>
        List<long> Checksum { get; }
        string ZippedSchemaFile { get; }
        string Locale { get; }

        /// <summary>
        /// Get the list of models the session holds
        /// </summary>
        List<IDataDrivenModel> Models { get; }
        /// <summary>
        /// Adds the model, or replaces the existing one with the same id.
        /// </summary>
        void AddOrUpdateModel(IDataDrivenModel model);

        /// <summary>
        /// Maps each user to the model profiles available to that user.
        /// </summary>
        Dictionary<string, List<string>> UserModelProfiles { get; set; }

        Dictionary<string, int> Numbers { get; set; }

        ///<summary>
        ///Creator for new data-driven models
        ///</summary>
        ///<param name="creationArgs">arguments to help with the model creation - it doesn't create the model itself</param>
        ///<returns>an IDataDrivenModel</returns>
        IDataDrivenModel NewModel(NewModelArgs creationArgs);

        /// <summary>
        /// Delete a model
        /// </summary>
        /// <param name="modelId">An maodel id</param>
        /// <returns>If the action worked</returns>
        bool RemoveModel(string modelId, int userId);

        /// <summary>
        /// Realod an IDataDrivenModel data. This is usefull when the model has not saved back the data and we do more dynamic
        /// updates to the models such as with IEExportImportSession
        /// </summary>
        /// <param name="modelId">An model Id.</param>
        void Reload(string modelId);

        /// <summary>
        /// Overlays an existing data model (from the schema) with a new overlayed one and releases it instantly.
        /// </summary>
        /// <param name="message">The publish message for the overlay.</param>
        /// <param name="model">The model that is being published.</param>
        /// <param name="overlay">A string representation of the overlay.</param>
        /// <param name="overwrite">Should this attempt to overwrite an existing overlay.</param>
        IDataDrivenModel PublishOverlay(IDataDrivenModel model, string overlay, bool overwrite, string message = "");


        /// <summary>
        /// Saves the Draft Overlay version of a given Model.
        /// </summary>
        /// <param name="model">Model to save</param>
        /// <param name="overlay">Draft Overlay of the Model</param>
        void SaveDraftOverlay(string model, string overlay, string message);

        /// <param name="modelName">The name of the model to return the migration keys for.</param>
        List<MigrationKeyDetail> GetMigrationKeys(string modelName);
        /// <summary>
        /// Returns the model from the schema as it is, without any overlay applied.
        /// </summary>
        IDataDrivenModel GetModelWithoutOverlay(string modelName);
        /// <summary>
        /// Builds the overlaid model from the overlay string without publishing it.
        /// </summary>
        IDataDrivenModel GetOverlayedModelWithoutPublishing(string overlay);

        /// <summary>
        /// Creates a new model from a raw string representation of a model.
        /// </summary>
        /// <param name="filename">The model xml filename - used to determine the name of the SQL table, where required.</param>
        /// <param name="schema">The raw representation of the model.</param>
        string CreateNewModelFromString(string filename, string schema);

        /// <summary>
        /// Adds a new Attribute to a given Model.
        /// </summary>
        /// <param name="attributes">List of Schema update definitions to iterate through, which constitute the Attribute to add.</param>
        List<string> UpdateModelWithAddSchemaUpdateDefinitions(List<SchemaUpdateDefinition> attributes);

        /// <summary>
        /// Verifies a list of Attributes against a given Model.
        /// </summary>
        /// <param name="verifyAttributes">List of Schema update definitions to iterate through, which constitute the Attribute to verify.</param>
        List<string> VerifyModelWithVerifySchemaUpdateDefinitions(List<SchemaUpdateDefinition> verifyAttributes);

        /// <summary>
        /// Obsolete flags for models, keyed by model; UpdateObsoletes refreshes them.
        /// </summary>
        Dictionary<string, bool> Obsoletes { get; set; }
        void UpdateObsoletes();
        List<OverlayHistory> GetHistoryForModel(OverlayHistoryQuery query);

        /// <summary>
        /// Resolves attribute models from a saved list held in a string.
        /// </summary>
        List<IDataDrivenAttributeModel> GetAttributesModelsFromSavedList(string listString);

        /// <summary>
        /// Returns a model with the given category and instance
        /// </summary>
        IDataDrivenModel GetModelByCategoryAndInstance(string category, string instance);

        /// <summary>
        /// Reads the column names of the given SQL table.
        /// </summary>
        List<string> GetDBCoulmnNamesForModel(string sqlTableName);
    }
}
