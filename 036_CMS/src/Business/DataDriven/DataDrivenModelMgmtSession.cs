/*
 * Manages data-driven model schemas kept as XML files under the configured schema root. The
 * constructor loads them into XMLSchemaManager and DDMdlCache, checks that mandatory models exist
 * and applies schema updates gathered from registered sources; ComponentStartupPhase2 then records
 * file checksums, obsolete flags, a zip of the schema folder and a rebuilt mattermetadata table.
 * Runtime operations (publishing overlays, cloning a model, removing a model) change files on
 * disk, push the result into the caches and the database schema, then refresh the checksums and
 * the zip, run the schema-changed hook, fire a SCHEMA notification and write an OverlayHistory
 * row. OnCheckSchemaChange compares fresh checksums with the stored ones to detect added, changed
 * or removed files and reloads when any differ. CHECKSUM and OBSOLETES are static, so every
 * instance reads and replaces the same maps.
 */
namespace CMS.Business.DataDriven {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    using CMS.Business.DataDriven.Archive;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.DataDriven.Persistence;
    using CMS.Business.DataDriven.Schema;
    using CMS.Business.DataDriven.SchemaUpdate;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Folder;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Doc.Transfer;
    using CMS.Business.Exceptions;
    using CMS.Business.Notification;
    using CMS.Business.Security.Shared;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Cache;
    using CMS.Config;
    using CMS.Data;
    using CMS.Ui.Util;

    using Newtonsoft.Json;

    public class DataDrivenModelMgmtSession : AMgmtSession, IDataDrivenModelMgmtSession {
        private int sleepInterval = 60000; // 1 mins
        private Timer timer = null;
        /// <summary>
        /// Map from full schema or overlay file path to the value computed by GetChecksum. It stays
        /// null until ComponentStartupPhase2 or an update pass fills it, and OnCheckSchemaChange
        /// diffs a fresh map against it.
        /// </summary>
        private static Dictionary<string, long> CHECKSUM = null;
        /// <summary>
        /// Per-model hidden flags loaded from DataDrivenModelObsoletePersistence in
        /// ComponentStartupPhase2. The Obsoletes getter treats null as not yet loaded and then
        /// returns an empty dictionary.
        /// </summary>
        private static Dictionary<string, bool> OBSOLETES = null;

        /// <summary>
        /// Backing value for Locale; once it is non-null, Locale returns it unchanged.
        /// </summary>
        public string locale;

        /// <summary>
        /// Root folder read from cms.dd.schema.root in the constructor. The schema-update helpers
        /// and CreateNewModelFromString build paths from it, while several other methods re-read
        /// the same setting directly.
        /// </summary>
        private string schemaPath = null;
        /// <summary>
        /// A blank or missing root folder, a missing mandatory model or any exception returns early
        /// with initialised still false, which ComponentStartupPhase1 then reports as a failed
        /// start. ApplyAllISchemaUpdates runs only after the mandatory check passes.
        /// </summary>
        public DataDrivenModelMgmtSession() {
            try {
                this.schemaPath = CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty);
                if (string.IsNullOrWhiteSpace(this.schemaPath) || !FileSystemLayer.DirectoryExists(this.schemaPath)) {
                    CMSLogger.Logger.ErrorFormat("The schema path '{0}' does not exist", schemaPath);
                    return;
                }

                // Loads the schemas under the root; the mandatory check below reads the results
                // back from DDMdlCache, and later reloads call the same method with true.
                XMLSchemaManager.Instance.Load(this.schemaPath, false);
                // Validate in code that mandatory models exist
                if (!CheckMandatoryModelsAreLoaded()) {
                    CMSLogger.Logger.Error("DataDrivenModelMgmtSession - CRITICAL ERROR - One more mandatory models failed to load. Jalravel stopping.");
                    return;
                }

                ApplyAllISchemaUpdates(this.schemaPath);
                
                this.initialised = true;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Checks that all mandatory models are present in the cache
        /// </summary>
        private bool CheckMandatoryModelsAreLoaded() {
            // The list is semicolon-separated model names from configuration, defaulting to four
            // names. Every name is checked and each missing one is logged, so one call reports all
            // gaps rather than stopping at the first.
            var mandatoryModels = CMSConfigurationSettings.GetConfigString("cms.dd.schema.mandatorymodels.list", "Entity;Client;User;Document").Split(';');
            bool mandatory = true;
            foreach (var mandatoryModel in mandatoryModels) {
                var model = DDMdlCache.Instance.GetModel(mandatoryModel);
                if (model == null) {
                    CMSLogger.Logger.Error($"DataDrivenModelMgmtSession - The mandatory Model {mandatoryModel} is not loaded");
                    mandatory = false;
                }
            }
            return mandatory;
        }

        /// <summary>
        /// Merges the contributions of every supported ISchemaUpdate source and applies them in a
        /// fixed order: missing model files first, then attribute removals, additions,
        /// verifications and hooks. Each step returns the ids of models it changed. If any changed,
        /// the schemas are reloaded, each distinct changed model is validated against the database,
        /// caches are reset and CHECKSUM and the zip are rebuilt. Errors are logged rather than
        /// thrown, so startup carries on.
        /// </summary>
        private void ApplyAllISchemaUpdates(string schemaPath) {
            // Locking the directory for add against multi processes
            string lockFile = Path.Combine(schemaPath, "lock.upgrade"); ;
            if (File.Exists(lockFile)) {
                CMSLogger.Logger.Warn("Failed to apply Schema Updates");
                return;
            }

            // Creates an empty lock file and releases the handle at once, since only the file's
            // existence is checked.
            File.Create(lockFile).Close();

            try {
                // Keyed by model name, so each model is created by at most one source.
                var toProcess = new Dictionary<string, SchemaAddFile>();

                var removeAttributesList = new List<SchemaUpdateDefinition>();
                var addAttributesList = new List<SchemaUpdateDefinition>();
                var verifyAttributesList = new List<SchemaUpdateDefinition>();
                // Hook values grouped by key across all sources; two sources adding under the same
                // key produce one entry holding both values.
                var hooksToAddDictionary = new Dictionary<string, List<string>>();

                // Collects ids from every step; duplicates are allowed here and removed with
                // Distinct before validation.
                var updatedModelIds = new List<string>();

                var supportedSchemaUpdateSources = SchemaUpdateManager.Instance.GetSupportedSchemaUpdates();

                // Collect data from sources
                foreach (ISchemaUpdate schemaUpdate in supportedSchemaUpdateSources) {
                    foreach (var toAdd in schemaUpdate.Files) {
                        // When two sources supply the same model name, the first source enumerated
                        // wins and the later one is logged and ignored.
                        if (toProcess.ContainsKey(toAdd.ModelName)) {
                            CMSLogger.Logger.Error($"{schemaUpdate.Source} attempting to add {toAdd.ModelName}, which is being added by another source.");
                            continue;
                        }

                        toProcess[toAdd.ModelName] = toAdd;
                    }

                    // RemoveAttributes is null-checked, while AddAttributes, VerifyAttributes and
                    // HooksToAdd are enumerated directly, so a source must supply those three as
                    // non-null collections.
                    if (null != schemaUpdate.RemoveAttributes) {
                        removeAttributesList.AddRange(schemaUpdate.RemoveAttributes);
                    }

                    addAttributesList.AddRange(schemaUpdate.AddAttributes);
                    verifyAttributesList.AddRange(schemaUpdate.VerifyAttributes);

                    foreach (var entry in schemaUpdate.HooksToAdd) {
                        if (hooksToAddDictionary.ContainsKey(entry.Key)) {
                            hooksToAddDictionary[entry.Key].Add(entry.Value);
                        }
                        else {
                            hooksToAddDictionary[entry.Key] = new List<string> { entry.Value };
                        }
                    }
                }

                // Process into schema
                if (toProcess.Any()) {
                    CMSLogger.Logger.Debug($"Checking {toProcess.Count()} schema files to verify they exist and are loaded.");

                    foreach (var entry in toProcess) {
                        CMSLogger.Logger.Debug($"Verifying {entry.Key} exists.");

                        var fileLocation = string.Empty;

                        // A model already in the cache is left untouched; only missing ones get a
                        // file written and loaded.
                        if (null == DDMdlCache.Instance.GetModel(entry.Key)) {
                            CMSLogger.Logger.Debug($"{entry.Key} is missing.");
                            // The sqlname in the supplied XML may match an existing table, so it
                            // is renamed before the file is written.
                            var addFile = EnsureTableNameIsUnique(entry.Value);

                            // Districtributed this method means we don't have to write it twice. Leave this intact
                            fileLocation = CreateNewModelFromString(addFile.ModelName, addFile.XmlString);

                            // The new file is loaded and added to the cache straight away, so the
                            // table-name check for later models in this loop also sees it.
                            var model =
                                XMLSchemaManager.Instance.LoadSchemaFile(new FileInfo(fileLocation), false);

                            DDMdlCache.Instance.AddOrUpdateModel(model);

                            updatedModelIds.Add(entry.Key);
                        }
                    }
                }

                if (removeAttributesList.Any()) {
                    updatedModelIds.AddRange(this.UpdateModelWithRemoveSchemaUpdateDefinitions(removeAttributesList));
                }

                if (addAttributesList.Any()) {
                    updatedModelIds.AddRange(this.UpdateModelWithAddSchemaUpdateDefinitions(addAttributesList));
                }

                if (verifyAttributesList.Any()) {
                    updatedModelIds.AddRange(this.VerifyModelWithVerifySchemaUpdateDefinitions(verifyAttributesList));
                }

                if (hooksToAddDictionary.Any()) {
                    updatedModelIds.AddRange(this.UpdateModelWithHooks(hooksToAddDictionary));
                }

                if (updatedModelIds.Any()) {
                    // Refresh in memory cache with change schemas
                    XMLSchemaManager.Instance.Load(schemaPath, true);

                    // Checking changed schemas
                    foreach (var id in updatedModelIds.Distinct()) {
                        var model = DDMdlCache.Instance.GetModel<DataDrivenModel>(id);

                        // Saving the change schemas onto database.
                        XMLSchemaDatabaseManager.Instance.ValidateSchema(model);
                    }

                    // Clears data built from the old schemas, then recomputes CHECKSUM so the
                    // changes made here are not later reported by OnCheckSchemaChange as outside
                    // edits.
                    CacheManager.Instance.Reset();
                    CHECKSUM = GetChecksum();
                    this.ZipSchemas();
                }
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error($"Error upgrading schemas: {ex}");
            }
            finally {
                // Runs even after an exception, so a failed pass does not block the next start.
                if (File.Exists(lockFile)) File.Delete(lockFile);
            }
        }

        /// <summary>
        /// Hands the grouped hooks and the schema root to the schema manager; the returned ids feed
        /// the reload and validation in ApplyAllISchemaUpdates.
        /// </summary>
        private IEnumerable<string> UpdateModelWithHooks(Dictionary<string, List<string>> hooksToAdd) {
            return XMLSchemaManager.Instance.AddHooksToModels(schemaPath, hooksToAdd);
        }

        private IEnumerable<string> UpdateModelWithRemoveSchemaUpdateDefinitions(List<SchemaUpdateDefinition> removeAttributes) {
            return XMLSchemaManager.Instance.RemoveSchemaUpdateDefinitionsFromModels(schemaPath, removeAttributes);
        }

        /// <summary>
        /// Reads the value attribute of the first sqlname element and, if a cached model already
        /// uses that table name, appends an underscore and the letter in append, then recurses with
        /// the next letter until no cached model matches. Example: dd_invoice taken gives
        /// dd_invoice_a; if that is taken too, the next pass gives dd_invoice_a_b, because the
        /// suffix is added to the colliding name. XML without a sqlname element or value attribute
        /// is returned unchanged.
        /// </summary>
        private SchemaAddFile EnsureTableNameIsUnique(SchemaAddFile addFile, char append = 'a') {
            SchemaAddFile ret = addFile;
            var xml = XDocument.Parse(addFile.XmlString);
            var name = xml.Descendants().Where(n => n.Name == "sqlname").FirstOrDefault()?.Attributes().Where(a => a.Name == "value").FirstOrDefault()?.Value;
            if (name == null)
                return ret;
            else {
                foreach (var model in DDMdlCache.Instance.GetModels(true).Values) {
                    if (model.SqlName == name) {
                        xml.Descendants().Where(n => n.Name == "sqlname").FirstOrDefault().Attributes().Where(a => a.Name == "value").FirstOrDefault().Value = $"{model.SqlName}_{append}";
                        ret.XmlString = xml.ToString();
                        // ++append increments the local character before the call, so the
                        // recursive pass uses the next letter.
                        return this.EnsureTableNameIsUnique(ret, ++append);
                    }
                }

                return ret;
            }
        }

        public override string Name {
            get { return DataDrivenConstants.SESSION; }
        }

        /// <summary>
        /// Reports whether the constructor got through loading, the mandatory-model check and the
        /// schema-update pass.
        /// </summary>
        public override bool ComponentStartupPhase1() {
            return initialised;
        }

        /// <summary>
        /// Runs only after the base phase succeeds. CHECKSUM, OBSOLETES and the zip are set here,
        /// so until then Checksum, Obsoletes and ZippedSchemaFile return empty values unless the
        /// constructor's update pass already set them.
        /// </summary>
        public override bool ComponentStartupPhase2() {
            if (!base.ComponentStartupPhase2()) {
                return false;
            }

            CHECKSUM = GetChecksum();
            OBSOLETES = DataDrivenModelObsoletePersistence.Instance.Get();

            this.ZipSchemas();

            // Rebuilds the mattermetadata table from the case models now loaded.
            AddMatterMetadataTable();

            return true;
        }

        /// <summary>
        /// Full path of schema.zip in the primary archive; empty until ZipSchemas first runs.
        /// </summary>
        private string zippedSchemaFile = string.Empty;
        public string ZippedSchemaFile {
            get { return zippedSchemaFile; }
        }

        bool initialised = false;

        /// <summary>
        /// Returns a new list of the checksum values only, without file names, or an empty list
        /// before CHECKSUM is loaded.
        /// </summary>
        public List<long> Checksum {
            get { return CHECKSUM != null ? new List<long>(CHECKSUM.Values) : new List<long>(); }
        }

        /// <summary>
        /// Guards against overlapping runs: a call that arrives while another is in progress
        /// returns at once without checking.
        /// </summary>
        private bool runningTimer = false;
        /// <summary>
        /// Compares a fresh checksum map with CHECKSUM by file path: paths only in the new map are
        /// Added, paths in both with different values are Updated, and paths only in the old map
        /// are Removed. Example: old {a.schema.xml:5, b.overlay.xml:7} and new {a.schema.xml:9,
        /// c.schema.xml:3} give Updated a, Added c, Removed b. With no difference it returns before
        /// touching any cache. Otherwise it reloads all schemas, replaces CHECKSUM, rezips, resets
        /// caches and fires a SCHEMA UPDATE notification carrying the event. stateInfo is not read.
        /// </summary>
        private void OnCheckSchemaChange(object stateInfo) {
            if (runningTimer) {
                return;
            }

            try {
                runningTimer = true;

                Dictionary<string, long> newChecksum = GetChecksum();
                Dictionary<string, long> oldChecksum = CHECKSUM;

                ModelChangeEvent evnt = new ModelChangeEvent();

                foreach (var filename in newChecksum.Keys) {
                    if (!oldChecksum.ContainsKey(filename)) {
                        //new
                        evnt.Added.Add(filename);
                    }
                    else if (oldChecksum[filename] != newChecksum[filename]) {
                        //changed
                        evnt.Updated.Add(filename);
                    }
                }

                foreach (var filename in oldChecksum.Keys) {
                    if (!newChecksum.ContainsKey(filename)) {
                        // deleted
                        evnt.Removed.Add(filename);
                    }
                }

                if (evnt.Added.Count == 0 && evnt.Updated.Count == 0 && evnt.Removed.Count == 0) {
                    return; //no changes
                }

                try {
                    CMSLogger.Logger.Warn("Reloading Schemas Started");
                    
                    // If the reload throws, only the message is logged and CHECKSUM keeps its old
                    // value, so the same differences are found again on the next call.
                    XMLSchemaManager.Instance.Load(schemaPath, true);

                    // Refresh the CHECKSUM with the changed values.
                    CHECKSUM = newChecksum;
                    this.ZipSchemas();
                    CacheManager.Instance.Reset();

                    // Notify subscribers that cms has changed
                    NotificationMgmtSessionSingleton.Session.Fire(
                        new ObjectEventArgs(
                            NotificationClass.SCHEMA,
                            NotificationType.UPDATE,
                            evnt,
                            UserInfo.OTHER_USER_ID));

                    CMSLogger.Logger.Warn("Reloading Schemas Completed");
                }
                catch (Exception ex) {
                    CMSLogger.Logger.Error(ex.Message);
                }
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
            finally {
                // Cleared in finally, so an exception or the early no-change return does not leave
                // later checks blocked.
                runningTimer = false;
            }
        }

        /// <summary>
        /// Once OBSOLETES has been loaded, the getter asks persistence for the current flags rather
        /// than returning the static copy; before that it returns an empty dictionary.
        /// </summary>
        public Dictionary<string, bool> Obsoletes {
            get { return OBSOLETES != null ?
                        DataDrivenModelObsoletePersistence.Instance.GetUpdatedObsoletes() :
                        new Dictionary<string, bool>(); }
            // Stores the flags, writes one OverlayHistory row per entry marking the model HIDDEN
            // for true or VISIBLE for false, and then reloads OBSOLETES from persistence. Each key
            // is looked up in DDMdlCache to get the model name for the history row.
            set {
                DataDrivenModelObsoletePersistence.Instance.Set(value);

                foreach (var entry in value) {
                    XMLSchemaManager.Instance.SaveNewOverlayHistory(
                        new OverlayHistory {
                            CreatedByUserId = UserLogonContextHelper.LoggedOnUserId,
                            CreatedOn = DateTime.Now,
                            DocId = -1,
                            Message = $"Model {entry.Key} set as {(entry.Value ? "hidden" : "visible")}",
                            Name = DDMdlCache.Instance.GetModel(entry.Key).ModelName,
                            Published = false,
                            Status = entry.Value ? "HIDDEN" : "VISIBLE"
                        });
                }

                OBSOLETES = DataDrivenModelObsoletePersistence.Instance.Get();
            }
        }

        /// <summary>
        /// Builds a new list on each read, so callers can add or remove entries without changing
        /// the cache; the model objects in it are the cached references.
        /// </summary>
        public List<IDataDrivenModel> Models {
            get { return new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values); }
        }

        public void AddOrUpdateModel(IDataDrivenModel model) {
            DDMdlCache.Instance.AddOrUpdateModel(model);
        }

        /// <summary>
        /// Read and written straight through persistence. AddMatterMetadataTable reads these
        /// profiles to fill the profile column.
        /// </summary>
        public Dictionary<string, List<string>> UserModelProfiles {
            get { return DataDrivenModelProfilePersistence.Instance.Get(); }
            set { DataDrivenModelProfilePersistence.Instance.Set(value); }
        }

        public Dictionary<string, int> Numbers {
            get { return DataDrivenModelProfilePersistence.Instance.Numbers; }
            set { DataDrivenModelProfilePersistence.Instance.Numbers = value; }
        }

        /// <summary>
        /// Filled lazily from the culture of the first thread that reads it. That value is then
        /// kept for all later reads, from whatever thread, unless the public locale field is
        /// changed.
        /// </summary>
        public string Locale {
            get {
                if(this.locale == null) {
                    this.locale = Thread.CurrentThread.CurrentCulture.ToString();
                }
                return this.locale;
            }
        }

        /// <summary>
        /// Replaces the static flags with the current ones from persistence.
        /// </summary>
        public void UpdateObsoletes() {
            OBSOLETES = DataDrivenModelObsoletePersistence.Instance.GetUpdatedObsoletes();
        }

        /// <summary>
        /// Finds the document library named _DDOverlays through the resolved library session and
        /// returns the id of the first match. A missing session, no match or any exception gives
        /// -1.
        /// </summary>
        private int GetOverlayLibraryId() {
            try {
                var docLibMgmt = SessionResolver.Resolve(typeof(IDataDrivenDocumentLibraryMgmtSession),
                    "DocumentLibraryDataDrivenMgmtSession") as IDataDrivenDocumentLibraryMgmtSession;

                if (docLibMgmt != null && docLibMgmt.FindByName("_DDOverlays").Any()) {
                    return docLibMgmt.FindByName("_DDOverlays")[0].ID;
                }

                return -1;
            }
            catch {
                return -1;
            }
        }

        /// <summary>
        /// Deletes the file if present; a missing file is not treated as an error.
        /// </summary>
        private void DeleteOverlay(string overlayFilename) {
            if (!FileSystemLayer.FileExists(overlayFilename)) {
                return;
            }
            FileSystemLayer.DeleteIfExists(overlayFilename);
        }

        public IDataDrivenModel GetModelWithoutOverlay(string modelName) {
            return XMLSchemaManager.Instance.GetModelWithoutOverlay(modelName);
        }

        public List<MigrationKeyDetail> GetMigrationKeys(string modelName) {
            return XMLSchemaManager.Instance.GetMigrationKeys(modelName);
        }

        public IDataDrivenModel GetOverlayedModelWithoutPublishing(string overlay) {
            return XMLSchemaManager.Instance.GetOverlayedModelWithoutPublishing(overlay);
        }

        public List<IDataDrivenAttributeModel> GetAttributesModelsFromSavedList(string listString) {
            return XMLSchemaManager.Instance.GetAttributesModelsFromSavedList(listString);
        }

        public IDataDrivenModel GetModelByCategoryAndInstance(string category, string instance) {
            return DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance);
        }

        public List<string> GetDBCoulmnNamesForModel(string sqlTableName) {
            return XMLSchemaDatabaseManager.Instance.GetDBCoulmnNamesForModel(sqlTableName);
        }

        /// <summary>
        /// Stores an unpublished overlay. The text is written to a temp file, uploaded to the
        /// overlay library under the model name plus the current tick count, and recorded in
        /// history as DRAFT with the new document id. Errors are logged rather than thrown.
        /// </summary>
        public void SaveDraftOverlay(string model, string overlay, string message) {
            string tempFileName = string.Empty;
            try {
                tempFileName = FileSystemLayer.GetTempFileName("overlay.draft.xml");
                File.WriteAllText(tempFileName, overlay);

                CMSLogger.Logger.Debug($"{System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} - Created temp file '{tempFileName}'");

                var DocID = this.SaveOverlayToLibrary(tempFileName, model + "_" + DateTime.Now.Ticks.ToString() + ".overlay.draft.xml", message).ID;
                XMLSchemaManager.Instance.SaveNewOverlayHistory(
                    new OverlayHistory {
                        CreatedByUserId = UserLogonContextHelper.LoggedOnUserId,
                        CreatedOn = DateTime.Now,
                        DocId = DocID,
                        Message = message,
                        Name = model,
                        Published = false,
                        Status = "DRAFT"
                    });
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
            finally {
                // Runs on every path, so the temp copy is removed whether or not the upload
                // succeeded.
                FileSystemLayer.TryDeleteIfExists(tempFileName);
            }
        }

        /// <summary>
        /// Removes or replaces the file {model.ID}.overlay.xml in the Custom folder under the
        /// schema root. Blank overlay text unloads the overlay and deletes the file. Otherwise the
        /// text is cleaned, loaded from a temp file, the merged model is re-read and validated
        /// against the database, and only then is the live file replaced and uploaded to the
        /// overlay library. On success, history, CHECKSUM, the zip, the hook and a SCHEMA UPDATE
        /// notification follow and the merged model is returned; null means nothing was published.
        /// overwrite is not read.
        /// </summary>
        public IDataDrivenModel PublishOverlay(IDataDrivenModel model, string overlay, bool overwrite, string message = "") {
            try {
                bool deleted = false;
                int DocId = -1;
                // Makes concurrent publishes through this same instance run one at a time; other
                // instances are not covered by this lock.
                lock (this) { // To help with concurency

                    var physicalCustomSchemaFolder = $"{CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty)}\\Custom";

                    FileSystemLayer.GetOrCreateDirectory(physicalCustomSchemaFolder);

                    var filename = $"{physicalCustomSchemaFolder}\\{model.ID}.overlay.xml";

                    if (string.IsNullOrWhiteSpace(overlay)) {
                        // UnloadOverlay may replace model through ref. If it reports failure, the
                        // method returns null before the file is deleted or any history is
                        // written.
                        if (!XMLSchemaManager.Instance.UnloadOverlay(ref model)) {
                            return null;
                        }

                        //** Delete physical overlay **
                        this.DeleteOverlay(filename);
                        // Makes the history row below record a reset: user -1, minimum date, DRAFT
                        // status and not published.
                        deleted = true;
                        CacheManager.Instance.Reset();
                    }
                    else {
                        // Remove \0x00 and \0x17 characters as soon as possible
                        Regex rex = new Regex(@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF\u00A0]");
                        // The pattern removes lone surrogate halves, control characters other than
                        // tab, line feed and carriage return, DEL and the C1 range, the byte-order
                        // mark, the two noncharacters U+FFFE and U+FFFF, and the no-break space.
                        // XML 1.0 does not allow many of these characters.
                        overlay = rex.Replace(overlay, "");

                        var tempFilename = FileSystemLayer.GetTempFileName(".overlay.xml");

                        try {
                            File.WriteAllText(tempFilename, overlay);

                            CMSLogger.Logger.Debug($"{System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} - Created temp file '{tempFilename}'");

                            // A null result means the text did not load as an overlay; the method
                            // returns null and the live file is left as it was.
                            var newOverlay = XMLSchemaManager.Instance.LoadOverlay(tempFilename, true);

                            // Checking new overlay
                            if (newOverlay == null) {
                                CMSLogger.Logger.Error($"Failed to load overlay file '{tempFilename}' contents:{overlay}");
                                return null;
                            }

                            // Caches are cleared before the model is read again, so GetModel
                            // returns the model merged with the overlay just loaded.
                            CacheManager.Instance.Reset();

                            // Get new merged model from cache 
                            model = DDMdlCache.Instance.GetModel(model.ID);

                            bool schemaChanged = false;

                            // Save the new schema onto the database
                            XMLSchemaDatabaseManager.Instance.ValidateSchema(model as DataDrivenModel, ref schemaChanged);
                            // A validation that reports no schema change is treated as a failure:
                            // the method returns null, and the temp file is removed in finally
                            // without replacing the live overlay.
                            if (!schemaChanged) {
 
                                CMSLogger.Logger.Error($"Failed to validate the new database schema for '{tempFilename}' contents:{overlay}");
                                return null;
                            }

                            //** Delete physical overlay **
                            if (FileSystemLayer.FileExists(filename))
                            {
                                DeleteOverlay(filename);
                            }
                            
                            //** Move overlay acording new name **
                            FileSystemLayer.MoveFile(tempFilename, filename);
                            var docInfo = this.SaveOverlayToLibrary(filename, model.ModelName + "_" + DateTime.Now.Ticks.ToString() + ".overlay.xml", message);
                            DocId = docInfo.ID;
                        }
                        catch (Exception ex) {
                            CMSLogger.Logger.Error(ex);
                            // Rethrown so the outer handler records a FAILURE row and returns
                            // null.
                            throw;
                        }
                        finally {
                            // Cleans up the temp path on every way out of the try block.
                            FileSystemLayer.TryDeleteIfExists(tempFilename);
                        }
                    }

                    // Written for both the reset and the publish paths; the early null returns
                    // above skip it.
                    XMLSchemaManager.Instance.SaveNewOverlayHistory(
                        new OverlayHistory {
                            CreatedByUserId = deleted ? -1 : UserLogonContextHelper.LoggedOnUserId,
                            CreatedOn = deleted ? DateTimeUtil.MIN_VALUE : DateTime.Now,
                            DocId = DocId,
                            Message = message,
                            Name = model.ModelName,
                            Published = !deleted,
                            Status = deleted ? "DRAFT" : "PUBLISHED"
                        });

                    // Recomputed after the file change, so the next OnCheckSchemaChange does not
                    // report this publish as an outside edit.
                    CHECKSUM = GetChecksum();

                    ZipSchemas();

                    SchemaChangedHookHelper.RunSchemaChangedHook(model.ID, UserLogonContextHelper.LoggedOnUserId);

                    NotificationMgmtSessionSingleton.Session.Fire(
                        new ObjectEventArgs(
                            NotificationClass.SCHEMA,
                            NotificationType.UPDATE,
                            model,
                            UserLogonContextHelper.LogonContext.UserId));

                    return model;
                }
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                XMLSchemaManager.Instance.SaveNewOverlayHistory(
                        new OverlayHistory {
                            CreatedByUserId = UserLogonContextHelper.LoggedOnUserId,
                            CreatedOn = DateTime.Now,
                            DocId = -1,
                            Message = ex.Message + " " + ex.InnerException?.ToString() + " " + ex.StackTrace,
                            Name = model.ModelName,
                            Published = false,
                            Status = "FAILURE"
                        });

                return null;
            }
        }

        public List<OverlayHistory> GetHistoryForModel(OverlayHistoryQuery query) {
            return XMLSchemaManager.Instance.GetHistoryForModel(query);
        }

        /// <summary>
        /// Uploads a file into the Overlays folder of the overlay library and imports it as a
        /// document. The name is passed through GetValidDocumentName, and the created and modified
        /// times come from the file on disk. The returned document's ID is what callers store in
        /// history.
        /// </summary>
        private IDocumentInfo SaveOverlayToLibrary(string docLocation, string name, string message) {
            // -1 when the overlay library cannot be found.
            int libId = GetOverlayLibraryId();
            int folderId = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(libId, -1, "Overlays", true).LeafFolder.ID;

            FileTransferClient client = new FileTransferClient();
            IFileTransferContext clientTransfer = client.Upload(docLocation, null);

            //Save file as document
            IDocumentInfo physicalDoc = new DocumentInfo(null, true);

            physicalDoc.Name = DocumentHelper.GetValidDocumentName(name);
            physicalDoc.FSID = libId;
            physicalDoc.InfoID = libId;
            physicalDoc.FolderID = folderId;
            physicalDoc.Created = FileSystemLayer.GetFileCreationTime(docLocation);
            physicalDoc.Modified = FileSystemLayer.GetFileLastWriteTime(docLocation);

            DocumentMgmtSessionSingleton.SiteSession.Import(ref physicalDoc, clientTransfer, message, true);
            return physicalDoc;
        }

        /// <summary>
        /// Writes the schema text to a new file in a dependency folder under the schema root,
        /// creating the folder if it is missing, and returns the full path; ApplyAllISchemaUpdates
        /// then loads the model from that path. The file name is PE_ plus the model name with its
        /// first character upper-cased, so invoice gives PE_Invoice.schema.xml. An empty model name
        /// makes First() throw.
        /// </summary>
        public string CreateNewModelFromString(string modelName, string schema) {
            //save the schema into the backup folder
            var destinationFolder = Path.GetFullPath(schemaPath) + "\\TalneVia Dependencies\\";
            if (!Directory.Exists(destinationFolder)) Directory.CreateDirectory(destinationFolder);

            var filename = GetUniqueFileName($"{destinationFolder}", $"{"PE_" + modelName.First().ToString().ToUpper() + modelName.Substring(1)}", 0);
            File.WriteAllText($"{filename}", schema);

            return filename;
        }

        /// <summary>
        /// Appends _1, _2 and so on until no file exists at the path: PE_Invoice.schema.xml, then
        /// PE_Invoice_1.schema.xml, then PE_Invoice_2.schema.xml. The number 0 adds no suffix.
        /// </summary>
        private string GetUniqueFileName(string dependencyPath, string modelName, int appendedNumber = 0) {
            var filename = $"{dependencyPath}\\{ modelName }{(appendedNumber > 0 ? $"_{appendedNumber.ToString()}" : string.Empty)}.schema.xml";

            if (File.Exists(filename))
                return this.GetUniqueFileName(dependencyPath, modelName, appendedNumber: ++appendedNumber);
            else
                return filename;
        }

        /// <summary>
        /// Passes the add definitions and the schema root to the schema manager; the returned model
        /// ids feed the reload and validation in ApplyAllISchemaUpdates.
        /// </summary>
        public List<string> UpdateModelWithAddSchemaUpdateDefinitions(List<SchemaUpdateDefinition> addAttributes) {
            return XMLSchemaManager.Instance.AddSchemaUpdateDefinitionsToModels(schemaPath, addAttributes);
        }

        /// <summary>
        /// Same pattern as the add step, for verify definitions.
        /// </summary>
        public List<string> VerifyModelWithVerifySchemaUpdateDefinitions(List<SchemaUpdateDefinition> verifyAttributes) {
            return XMLSchemaManager.Instance.VerifySchemaUpdateDefinitionsInModels(this.schemaPath, verifyAttributes);
        }

        /// <summary>
        /// Creates a model by cloning the schema file of creationArgs.CopyModelId. For a case model
        /// the name is Category and Instance joined by a space, and that pair must not already
        /// exist; otherwise NewModelName is used. The copy has its id, name, role, category,
        /// instance and sqlname rewritten, must parse as XML, and is moved into the Custom folder.
        /// An in-memory copy of the source model then takes the new identity, is validated against
        /// the database and cached, and the source's overlay, if any, is copied with its modelid
        /// rewritten. Failures return null.
        /// </summary>
        public IDataDrivenModel NewModel(NewModelArgs creationArgs) {
            string filename = string.Empty;
            string tempFilename = string.Empty;
            string destFilename = string.Empty;
            string destOverlayFilename = string.Empty;
            try {
                IDataDrivenModel dataDrivenModel = DDMdlCache.Instance.GetModel(creationArgs.CopyModelId);
                if (dataDrivenModel == null) {
                    CMSLogger.Logger.Error($"Copy Model '{creationArgs.CopyModelId}' does not exist");
                    return null;
                }

                bool isCase = dataDrivenModel is IDataDrivenCaseModel;

                if (isCase &&
                    DDMdlCache.Instance.GetModelByCategoryAndInstance(creationArgs.Category, creationArgs.Instance) != null) {
                    CMSLogger.Logger.Error($"Category '{creationArgs.Category}' and Instance '{creationArgs.Instance}' already exist");
                    return null;
                }

                // The source must have a file recorded in SchemaLocations that still exists,
                // because the new model is a copy of that file.
                string copyFilename = (XMLSchemaManager.Instance.SchemaLocations.ContainsKey(creationArgs.CopyModelId)) ? XMLSchemaManager.Instance.SchemaLocations[creationArgs.CopyModelId] : string.Empty;
                if (string.IsNullOrWhiteSpace(copyFilename) || !FileSystemLayer.FileExists(copyFilename)) {
                    CMSLogger.Logger.Error($"Copy Model '{creationArgs.CopyModelId}' does not have a physical file");
                    return null;
                }

                // Without strict, ValidateText escapes &, ", < and > as XML entities and turns
                // tabs into four spaces; for example, category Tax & Legal becomes Tax &amp;
                // Legal, and the escaped text also goes into the name.
                var category = ValidateText(creationArgs.Category);
                var instance = ValidateText(creationArgs.Instance);
                var name = isCase ? ValidateText($"{creationArgs.Category} {creationArgs.Instance}") : ValidateText(creationArgs.NewModelName);

                if (name.Length == 0) {
                    CMSLogger.Logger.Error($"Category '{category}' and Instance '{instance}' could not be created as a name");
                    return null;
                }

                // Adds a number to the name until neither the name nor its derived sqlname is in
                // use; the id is the same string.
                name = this.GetUniqueNameValues(name, 0, isCase);
                var sqlname = this.GetSqlName(name, isCase);

                var id = name;

                // An empty name or one that starts with a digit is refused as an id.
                if (name.Length == 0 || char.IsNumber(name[0])) {
                    CMSLogger.Logger.Error($"Category '{category}' and Instance '{instance}' could not be created as an Id");
                    return null;
                }

                // The temp path is cleared first so the copy writes to a free path.
                tempFilename = FileSystemLayer.GetTempFileName(".schema.xml");
                FileSystemLayer.TryDeleteIfExists(tempFilename);
                FileSystemLayer.FileCopy(copyFilename, tempFilename);
                CMSLogger.Logger.Debug($"{System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} - Created temp file '{tempFilename}'");

                // Update rewrites the attributes inside the temp copy; if none matched, creation
                // stops.
                if (!Update(tempFilename, id, name, sqlname, category, instance)) {
                    CMSLogger.Logger.Error($"Could not update cloned tempate for Category '{category}' and Instance '{instance}'");
                    return null;
                }

                // Reading the file to the end with XmlTextReader throws if the rewritten text is
                // not well-formed XML, which rejects the clone before it reaches the Custom
                // folder.
                try {
                    var doc = new XmlTextReader(tempFilename);
                    while (doc.Read()) { }
                    doc.Close();
                }
                catch (Exception ex) {
                    CMSLogger.Logger.Error(isCase ? $"Failed to create valid xml schema for {category}:{instance} due to:{ex.Message}" : $"Failed to create valid xml schema for {name} due to:{ex.Message}");
                    return null;
                }

                var physicalCustomSchemaFolder = $"{CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty)}\\Custom";
                if (!FileSystemLayer.DirectoryExists(physicalCustomSchemaFolder)) {
                    FileSystemLayer.CreateDirectory(physicalCustomSchemaFolder);
                }

                var customFiles = new List<string>(Directory.GetFiles(physicalCustomSchemaFolder, "*.schema.xml"));
                var nextfree = true;
                var appendedNumber = 1;
                var schemaName = name;
                while (nextfree) {
                    nextfree = false;
                    if (customFiles.Contains(schemaName, StringComparer.CurrentCultureIgnoreCase)) {
                        schemaName = $"{name}{appendedNumber++}";
                        nextfree = true;
                        break;
                    }
                }

                // The clone is moved to Custom\{schemaName}.schema.xml; from here on an exception
                // deletes it in the catch block.
                filename = $"{physicalCustomSchemaFolder}\\{schemaName}.schema.xml";
                FileSystemLayer.MoveFile(tempFilename, filename);

                //create a new entry in modelattributetable to avoid recursion
                var dataDrivenModelTemp = EntityUtil.DeepCopy<IDataDrivenModel>(dataDrivenModel);
                // The attribute table is keyed by model id, so the entry under the source id is
                // moved to the new id before the copy's ID is changed.
                dataDrivenModelTemp.ModelAttributeTable[id] = dataDrivenModelTemp.ModelAttributeTable[dataDrivenModelTemp.ID];
                dataDrivenModelTemp.ModelAttributeTable.Remove(dataDrivenModelTemp.ID);
                (dataDrivenModelTemp as DataDrivenModel).ID = id;
                dataDrivenModelTemp.ModelName = name;
                dataDrivenModelTemp.SqlName = sqlname;
                dataDrivenModelTemp.Category = category;
                dataDrivenModelTemp.Instance = instance;

                // The in-memory copy is validated against the database before it is registered in
                // SchemaDefinitions and the cache.
                XMLSchemaDatabaseManager.Instance.ValidateSchema(dataDrivenModelTemp as DataDrivenModel);
                // SchemaDefinitions is keyed by ModelName here, which for a new model equals its
                // id.
                XMLSchemaManager.Instance.SchemaDefinitions[dataDrivenModelTemp.ModelName] = dataDrivenModelTemp;

                if (isCase) {
                    XMLSchemaManager.Instance.AddMatterAttributes(dataDrivenModelTemp as IDataDrivenCaseModel);
                }

                DDMdlCache.Instance.AddOrUpdateModel(dataDrivenModelTemp);

                // Models that RoleController treats as security models also get a security feature
                // created through the resolved security session.
                if (RoleController.Instance.IsSecurityModel(dataDrivenModelTemp)) {
                    ISecurityMgmtSession secSess = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
                    secSess.CreateFeature(dataDrivenModelTemp);
                }

                var customOverlayFolder = $"{CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty)}\\Custom";
                FileSystemLayer.GetOrCreateDirectory(customOverlayFolder);
                // The source's overlay, if present, is copied through a temp path to
                // {name}.overlay.xml, and UpdateOverlay points its modelid at the new id so the
                // overlay applies to the clone.
                var overlayFilename = $"{customOverlayFolder}\\{creationArgs.CopyModelId}.overlay.xml";
                if (File.Exists(overlayFilename)) {
                    destOverlayFilename = FileSystemLayer.GetTempFileName(".overlay.xml");
                    FileSystemLayer.TryDeleteIfExists(destOverlayFilename);
                    FileSystemLayer.FileCopy(overlayFilename, destOverlayFilename);

                    destFilename = $"{customOverlayFolder}\\{name}.overlay.xml";
                    FileSystemLayer.MoveFile(destOverlayFilename, destFilename);

                    this.UpdateOverlay(destFilename, id, name);
                }

                //update the checksum
                CHECKSUM = GetChecksum();
                ZipSchemas();
                SchemaChangedHookHelper.RunSchemaChangedHook(dataDrivenModelTemp.ID, UserLogonContextHelper.LoggedOnUserId);
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.SCHEMA,
                        NotificationType.CREATE,
                        dataDrivenModelTemp,
                        UserLogonContextHelper.LogonContext.UserId));

                XMLSchemaManager.Instance.SaveNewOverlayHistory(
                        new OverlayHistory {
                            CreatedByUserId = UserLogonContextHelper.LoggedOnUserId,
                            CreatedOn = DateTime.Now,
                            DocId = -1,
                            Message = $"Model {dataDrivenModelTemp.ModelName} created",
                            Name = dataDrivenModelTemp.ModelName,
                            Published = false,
                            Status = "CREATED"
                        });

                return dataDrivenModelTemp;
            }
            catch (Exception ex) {
                // Logs with category and instance when a category was supplied, otherwise with the
                // requested name, then deletes the schema file already moved into Custom, if there
                // is one.
                CMSLogger.Logger.Error(!string.IsNullOrEmpty(creationArgs.Category) ? $"Failed to create valid xml schema for {creationArgs.Category}:{creationArgs.Instance} due to:{ex.Message}" : $"Failed to create valid xml schema for {creationArgs.NewModelName} due to:{ex.Message}");
                FileSystemLayer.TryDeleteIfExists(filename);
                return null;
            }
            finally {
                // Removes the temp copy on every path out of the method.
                FileSystemLayer.TryDeleteIfExists(tempFilename);
            }
        }
        /// <summary>
        /// Builds the table name: dd_, then matter for case models, then the name with non-ASCII
        /// characters replaced by underscores, spaces removed and letters lower-cased. Example: Tax
        /// Return for a case model gives dd_mattertaxreturn, and Café for a plain model gives
        /// dd_caf_.
        /// </summary>
        private string GetSqlName(string name, bool isCase) {
            return $"dd_{(isCase ? "matter" : string.Empty)}{System.Text.RegularExpressions.Regex.Replace(name, @"[^\u0000-\u007F]", "_").Replace(" ", string.Empty).ToLower()}";
        }
        /// <summary>
        /// Tries name, then name1, name2 and so on, stopping at the first candidate for which
        /// ModelOrSqlExists reports neither the name nor its table name in use; with Invoice and
        /// Invoice1 taken it returns Invoice2. The table name is recomputed for each candidate
        /// because the suffix changes it.
        /// </summary>
        private string GetUniqueNameValues(string name, int count, bool isCase) {
            string nameF = name;
            if (count > 0)
                nameF += count.ToString();
            var sqlname = this.GetSqlName(nameF, isCase);
            if (DDMdlCache.Instance.ModelOrSqlExists(nameF, sqlname)) {
                return this.GetUniqueNameValues(name, ++count, isCase);
            }
            else
                return nameF;
        }

        /// <summary>
        /// Requires the DELETE right on Forms Designer for userId; a refusal throws
        /// NotAuthorizedException, which the catch below logs and turns into false. The schema file
        /// is renamed rather than deleted, then the hook, a SCHEMA DELETE notification and a
        /// DELETED history row follow, and the result of removing the model from the cache is
        /// returned.
        /// </summary>
        public bool RemoveModel(string modelId, int userId) {
            string filename = string.Empty;
            try {
                // Check user has permissions to perform this operation
                if (!RoleController.Instance.HasPermission("Forms Designer", new string[] { "DELETE" }, userId)) {
                    throw new NotAuthorizedException("User does not have the permission to delete models.");
                }

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                var filePath = (XMLSchemaManager.Instance.SchemaLocations.ContainsKey(modelId)) ? XMLSchemaManager.Instance.SchemaLocations[modelId] : string.Empty;
                if (string.IsNullOrWhiteSpace(filePath) || !FileSystemLayer.FileExists(filePath)) {
                    CMSLogger.Logger.Error($"Copy Model '{modelId}' does not have a physical file");
                    return false;
                }

                // The .DELETED suffix keeps the file on disk but takes it out of the *.schema.xml
                // pattern that GetChecksum scans.
                FileSystemLayer.MoveFile(filePath, $"{filePath}.DELETED");

                // Recomputed right after the rename, so OnCheckSchemaChange does not report the
                // file as removed.
                CHECKSUM = GetChecksum();

                SchemaChangedHookHelper.RunSchemaChangedHook(model.ID, UserLogonContextHelper.LoggedOnUserId);

                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.SCHEMA,
                        NotificationType.DELETE,
                        model,
                        UserLogonContextHelper.LogonContext.UserId));

                XMLSchemaManager.Instance.SaveNewOverlayHistory(
                        new OverlayHistory {
                            CreatedByUserId = UserLogonContextHelper.LoggedOnUserId,
                            CreatedOn = DateTime.Now,
                            DocId = -1,
                            Message = $"Model {model.ModelName} deleted",
                            Name = model.ModelName,
                            Published = false,
                            Status = "DELETED"
                        });

                return DDMdlCache.Instance.RemoveModel(model, userId);
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error($"Failed to remove model {modelId}: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Drops and recreates mattermetadata on each call, then inserts one row per case model
        /// with its id, name, table name, category, instance and comma-joined profile. A profile
        /// stored in UserModelProfiles under the model's id replaces the model's Profile before the
        /// insert. Any existing mattersummary table is dropped afterwards.
        /// </summary>
        private static void AddMatterMetadataTable() {
            var mattermetadataname = "mattermetadata";
            var mattersummaryname = "mattersummary";
            string sqlStmt = @"CREATE TABLE [dbo].[" + mattermetadataname + @"](
	                                             [modelid] [nvarchar](1000) NOT NULL,
	                                             [modelname] [nvarchar](1000) NOT NULL,
	                                             [tablename] [nvarchar](1000) NOT NULL,
                                                 [category] [nvarchar](1000) NOT NULL,
                                                 [instance] [nvarchar](1000) NOT NULL,
                                                 [profile] [nvarchar](MAX) NOT NULL)";

            if (SqlUtil.VerifyTableExists(mattermetadataname)) {
                SqlUtil.DropTable(mattermetadataname);
            }

            SqlUtil.ExecuteAlterTable(sqlStmt);

            var cases = DDMdlCache.Instance.GetModels(true).Values.OfType<IDataDrivenCaseModel>();
            var profiles = DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles;

            // One open connection serves all inserts, and each row passes the model values as
            // parameters rather than in the SQL text.
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection()) {
                conn.Open();
                foreach (IDataDrivenCaseModel customModel in cases) {
                    if (profiles.ContainsKey(customModel.ID)) {
                        customModel.Profile = profiles[customModel.ID].ToArray();
                    }
                    using (SqlCommand cmd = new SqlCommand(@"INSERT INTO [mattermetadata] ([modelid], [modelname], [tablename], [category], [instance], [profile])
                        VALUES (@modelid, @modelname, @tablename, @category, @instance, @profile)", conn)) {
                        cmd.Parameters.AddWithValue("@modelid", customModel.ID);
                        cmd.Parameters.AddWithValue("@modelname", customModel.ModelName);
                        cmd.Parameters.AddWithValue("@tablename", customModel.SqlName);
                        cmd.Parameters.AddWithValue("@category", customModel.Category);
                        cmd.Parameters.AddWithValue("@instance", customModel.Instance);
                        cmd.Parameters.AddWithValue("@profile", string.Join(",", customModel.Profile));

                        cmd.ExecuteNonQuery();
                    }
                }
            }

            if (SqlUtil.VerifyTableExists(mattersummaryname)) {
                SqlUtil.DropTable(mattersummaryname);
            }
        }
        /// <summary>
        /// Writes the whole schema root, subfolders included, to schema.zip in the primary archive
        /// and keeps its path for ZippedSchemaFile. The old zip is deleted first because
        /// ZipFile.CreateFromDirectory throws when the destination file already exists.
        /// </summary>
        private void ZipSchemas() {
            var schemaRootFolder = CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty);
            var archive = ServerDocumentHelper.PrimaryArchive;
            this.zippedSchemaFile = FileSystemLayer.CombinePaths(archive, "schema.zip");

            //delete old backups
            FileSystemLayer.DeleteIfExists(this.zippedSchemaFile);

            ZipFile.CreateFromDirectory(schemaRootFolder, this.zippedSchemaFile);
        }

        /// <summary>
        /// With strict, keeps only letters, digits and spaces and then trims, so " A-B 1 " gives
        /// "AB 1". Otherwise escapes the four XML-special characters as entities and replaces each
        /// tab with four spaces, so a&lt;b gives a&amp;lt;b.
        /// </summary>
        private string ValidateText(string value, bool strict = false) {
            if (strict) {
                StringBuilder s = new StringBuilder();
                foreach (Char c in value) {
                    if (c == ' ' || char.IsLetterOrDigit(c)) {
                        s.Append(c);
                    }
                }
                return s.ToString().Trim();
            }
            else {
                Dictionary<string, string> replacements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                replacements["&"] = "&amp;";
                replacements["\""] = "&quot;";
                replacements["<"] = "&lt;";
                replacements[">"] = "&gt;";

                foreach (string s in replacements.Keys) {
                    value = value.Replace(s, replacements[s]);
                }

                return value.Replace("\t", "    "); ;
            }
        }

        /// <summary>
        /// Rewrites the modelid attribute on the first line that has one and leaves the rest of the
        /// file as it was; modelid="Client" becomes modelid="ClientCopy". Returns false if the file
        /// is missing, no line matched or the rewrite fails.
        /// </summary>
        private bool UpdateOverlay(string filename, string modelid, string name) {
            if (!FileSystemLayer.FileExists(filename)) {
                return false;
            }
            Dictionary<string, string> updateKeys = new Dictionary<string, string>();
            // The pattern needs at least one space before modelid and a non-empty quoted value, so
            // modelid="" is not matched.
            updateKeys[@" +modelid *= *""([^""])+"""] = $" modelid=\"{modelid}\"";

            List<string> xmlLines = new List<string>(File.ReadAllLines(filename));

            bool successfulChange = false;

            foreach (string key in updateKeys.Keys) {
                Regex keyRemover = new Regex(key, RegexOptions.IgnoreCase);
                bool wasUpdated = false;
                for (int i = 0; i < xmlLines.Count; ++i) {
                    Match match = keyRemover.Match(xmlLines[i]);
                    if (match.Success) {
                        successfulChange = wasUpdated = true;
                        xmlLines[i] = xmlLines[i].Replace(match.Value, updateKeys[key]);

                        break;
                    }
                }

                if (!wasUpdated) {
                    CMSLogger.Logger.Warn($"Failed to update {updateKeys[key]} on schema {filename}");
                }
            }

            if (!successfulChange) {
                CMSLogger.Logger.Warn($"Non of the schema properties id, role, name, category, instance or sqlname where updated on schema {filename}.");
                return false;
            }

            var doc = new StringBuilder();

            foreach (string line in xmlLines) {
                doc.AppendLine(line);
            }

            try {
                // The file is deleted and written again in full, with a line ending after each
                // line.
                FileSystemLayer.TryDeleteIfExists(filename);
                File.WriteAllText(filename, doc.ToString());
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// For each of five keys (id, name, and the value attributes of category, instance and
        /// sqlname), finds the first matching line and replaces the attribute with the new value;
        /// on that same line any role attribute is set to the new name. Example: &lt;model
        /// id="Client" name="Client" role="Client"&gt; with id ClientCopy and name Client Copy
        /// becomes &lt;model id="ClientCopy" name="Client Copy" role="Client Copy"&gt;. A key that
        /// matches nothing only logs a warning; false comes from a missing file, no match at all or
        /// a failed write.
        /// </summary>
        private bool Update(string filename, string id, string name, string sqlName, string category, string instance) {
            if (!FileSystemLayer.FileExists(filename)) {
                return false;
            }
            Dictionary<string, string> updateKeys = new Dictionary<string, string>();
            updateKeys[@" +id *= *""([^""])+"""] = $" id=\"{id}\"";
            updateKeys[@" +name *= *""([^""])+"""] = $" name=\"{name}\"";
            // These three patterns match an element name followed by a value attribute, so
            // <sqlname value="dd_client"/> becomes <sqlname value="dd_clientcopy"/>; spaces before
            // the element name are dropped in the replacement.
            updateKeys[@" *category * value *= *""([^""])+"""] = $"category value=\"{category}\"";
            updateKeys[@" *instance * value *= *""([^""])+"""] = $"instance value=\"{instance}\"";
            updateKeys[@" *sqlname * value *= *""([^""])+"""] = $"sqlname value=\"{sqlName}\"";

            // Applied only on lines where one of the keys above matched.
            Regex roleRemover = new Regex(@" +role *= *""([^""])+""", RegexOptions.IgnoreCase);

            List<string> xmlLines = new List<string>(File.ReadAllLines(filename));

            bool successfulChange = false;

            foreach (string key in updateKeys.Keys) {
                Regex keyRemover = new Regex(key, RegexOptions.IgnoreCase);
                bool wasUpdated = false;
                for (int i = 0; i < xmlLines.Count; ++i) {
                    Match match = keyRemover.Match(xmlLines[i]);
                    if (match.Success) {
                        successfulChange = wasUpdated = true;
                        xmlLines[i] = xmlLines[i].Replace(match.Value, updateKeys[key]);

                        match = roleRemover.Match(xmlLines[i]);
                        if (match.Success) {
                            xmlLines[i] = xmlLines[i].Replace(match.Value, $" role=\"{name}\"");
                        }
                        break;
                    }
                }

                if (!wasUpdated) {
                    CMSLogger.Logger.Warn($"Failed to update {updateKeys[key]} on schema {filename}");
                }
            }

            if (!successfulChange) {
                CMSLogger.Logger.Warn($"Non of the schema properties id, role, name, category, instance or sqlname where updated on schema {filename}.");
                return false;
            }

            var doc = new StringBuilder();

            foreach (string line in xmlLines) {
                doc.AppendLine(line);
            }

            try {
                FileSystemLayer.TryDeleteIfExists(filename);
                File.WriteAllText(filename, doc.ToString());
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes modelId as the timer state object, which OnCheckSchemaChange does not read, so
        /// all schema files are compared, not just that model's.
        /// </summary>
        public void Reload(string modelId) {
            this.OnCheckSchemaChange(modelId);
        }

        /// <summary>
        /// Hashes every *.schema.xml and *.overlay.xml file under the schema root and its
        /// subfolders, keyed by full path without regard to case. Each file's text is encoded as
        /// UTF-16 and hashed with SHA-256, and the stored value is the XOR of the three 64-bit
        /// words at byte offsets 0, 8 and 24 of the digest; an empty file gets 0.
        /// OnCheckSchemaChange compares these values path by path.
        /// </summary>
        private Dictionary<string, long> GetChecksum() {
            var schemaRootFolder = CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty);
            var files = new List<string>(Directory.GetFiles(schemaRootFolder, "*.schema.xml", SearchOption.AllDirectories));
            files.AddRange(Directory.GetFiles(schemaRootFolder, "*.overlay.xml", SearchOption.AllDirectories));

            // Important to sort files so they always come out in the same order
            files.Sort(StringComparer.OrdinalIgnoreCase);

            SHA256Managed sha256Hasher = new SHA256Managed();

            Dictionary<string, long> checksum = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

            foreach (var file in files) {
                using (StreamReader reader = new StreamReader(file)) {
                    var fileString = reader.ReadToEnd();

                    // If you have an empty file this will generate an exception
                    long value = 0;

                    if (!string.IsNullOrEmpty(fileString)) {
                        Byte[] bytes = Encoding.Unicode.GetBytes(fileString);

                        Byte[] digest = sha256Hasher.ComputeHash(bytes);

                        var value1 = BitConverter.ToInt64(digest, 0);
                        var value2 = BitConverter.ToInt64(digest, 8);
                        var value3 = BitConverter.ToInt64(digest, 24);

                        value = (value1 ^ value2 ^ value3);
                    }

                    checksum[file] = value;
                }
            }

            return checksum;
        }
    }
}
