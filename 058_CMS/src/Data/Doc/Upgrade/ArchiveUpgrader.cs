/*
 * Migrates legacy archive data into the newer folder, document, version and audit tables and the
 * new archive file layout: folders first, then documents with their file versions and history.
 * Start checks the SQL Server version and prepares two reusable insert commands. It then runs
 * MigrateFolders and MigrateDocuments in that order and writes a statistics CSV on every exit
 * after the version check. Each legacy table is copied to a working "_copy" table and the original
 * is renamed; handled rows are deleted from the copy, so a stopped run resumes with the rows that
 * remain. Counters, error maps and per-document file lists are instance state shared by all the
 * private methods of the one instance.
 */
using System;
using System.Data.SqlClient;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using System.Text;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder.Impl;
using System.IO;
using System.Collections.Generic;
using CMS.Data;
using CMS.Business.Exceptions;
using CMS.Business.Doc.Impl;
using CMS.Business.Security.Shared;

namespace CMS.Data.Doc.Upgrade
{
    /// <summary>
    /// Holds all migration state for the process. Callers reach it only through Instance, and Start
    /// does its work at most once per instance, so the counters and lists describe a single run.
    /// </summary>
    public class ArchiveUpgrader
    {
        public static readonly string UPGRADE_KEY = "cms.archive.upgrade";
        /// <summary>
        /// The table names follow one pattern per legacy table. There is the original, its working
        /// "_copy", the working copy after its loop has run to the end ("_copy_renamed"), and the
        /// original after it has been copied ("_renamed"). Tables are only ever renamed here, never
        /// dropped.
        /// </summary>
        private const string ARCHIVE_TABLE = "archive";
        private const string ARCHIVE_COPY_TABLE = "archive_copy";
        private const string ARCHIVE_COPY_RENAMED_TABLE = "archive_copy_renamed";
        private const string ARCHIVE_RENAMED_TABLE = "archive_renamed";
        private const string ARCHIVE_FOLDER_TABLE = "archive_folder";
        private const string ARCHIVE_FOLDER_COPY_TABLE = "archive_folder_copy";
        private const string ARCHIVE_FOLDER_COPY_RENAMED_TABLE = "archive_folder_copy_renamed";
        private const string ARCHIVE_FOLDER_RENAMED_TABLE = "archive_folder_renamed";
        private const string ARCHIVE_HISTORY_TABLE = "archive_history";
        private const string ARCHIVE_HISTORY_COPY_TABLE = "archive_history_copy";
        private const string ARCHIVE_HISTORY_COPY_RENAMED_TABLE = "archive_history_copy_renamed";
        private const string ARCHIVE_HISTORY_RENAMED_TABLE = "archive_history_renamed";
        private const string GET_ALL_L_ARCHIVE_IDS = "SELECT [id] FROM [archive_copy]";
        private const string GET_ALL_L_FOLDER_IDS = "SELECT [id] FROM [archive_folder_copy]";
        /// <summary>
        /// Filled with string.Format from integer folder and document ids in LinkDocumentToFolder,
        /// so the only values spliced into this SQL text are numbers.
        /// </summary>
        private const string ADD_DOC_TO_FOLDER_TEXT = "INSERT INTO [FOLDER_DOCUMENT] ([folder_id_fk], [document_id_fk]) VALUES ({0}, {1})";
        /// <summary>
        /// Read fresh from the configuration file by IsStopRequired. When it is true, the folder
        /// and document loops return early and leave their working copy tables in place, so a later
        /// run continues from the remaining rows.
        /// </summary>
        private const string UPGRADE_STOP_KEY = "cms.archive.upgrade.stop";
        /// <summary>
        /// Checked on every file copy in MoveFileToNewArchiveLocation. When it is false, copied
        /// legacy files are not queued and stay on disk after their document is migrated.
        /// </summary>
        private const string UPGRADE_DELETE_KEY = "cms.archive.upgrade.delete";
        private static ArchiveUpgrader _instance = null;
        /// <summary>
        /// One text line per substituted version file, built by AddDocumentWorkaround and written
        /// out by LogStatistics.
        /// </summary>
        private List<string> _workarounds = new List<string>();
        /// <summary>
        /// Path of the most recent timestamped check-in file of the current document that existed
        /// and was copied. It is reset to empty for each document and is the first choice of
        /// substitute when a later timestamped file is missing.
        /// </summary>
        private string _lastSucessfulFile = string.Empty;
        /// <summary>
        /// Source files copied for the current document. The list is cleared at the start of each
        /// document and its files are deleted only after the document's rows leave the copy tables,
        /// so a document that throws part way keeps all its legacy files.
        /// </summary>
        private List<string> _legacyFilesToDelete = new List<string>();
        #region Folder array
        /// <summary>
        /// Folder rows read from archive_folder_copy at the start of MigrateFolders. Its Count is
        /// the denominator for the folder progress percentage.
        /// </summary>
        private List<LegacyFolderInfo> _legacyFolders = new List<LegacyFolderInfo>();
        /// <summary>
        /// Ids of folders that reached the end of the loop body. This includes folders whose
        /// creation or linking threw and that were also recorded in _folderErrors.
        /// </summary>
        private List<int> _foldersCompleted = new List<int>();
        /// <summary>
        /// Error texts per folder id; one folder can collect several entries, and LogStatistics
        /// prints each under its id.
        /// </summary>
        private Dictionary<int, List<string>> _folderErrors = new Dictionary<int, List<string>>();
        /// <summary>
        /// Counts folder loop iterations, including the one on which a stop is detected. When it is
        /// zero together with _documentsAccessed, LogStatistics writes nothing.
        /// </summary>
        private int _foldersAccessed = 0;
        #endregion
        #region Document array
        /// <summary>
        /// Ids from GetLegacyDocumentIds in the order the migration loop processes them. Its Count
        /// is the denominator for document progress.
        /// </summary>
        private List<int> _legacyDocumentIds = new List<int>();
        /// <summary>
        /// Only documents that passed every step, up to and including the deletion of their copy
        /// rows and legacy files, are added here.
        /// </summary>
        private List<int> _documentsCompleted = new List<int>();
        /// <summary>
        /// Error texts per document id. One document can gather several, for example a failed file
        /// copy followed by a failed version insert.
        /// </summary>
        private Dictionary<int, List<string>> _documentErrors = new Dictionary<int, List<string>>();
        private int _documentsAccessed = 0;
        #endregion
        /// <summary>
        /// Both commands are built once by PrepareStatements and then reused. Each use binds a
        /// fresh connection and overwrites every parameter value, so PrepareStatements must run
        /// before any document or version is inserted.
        /// </summary>
        private SqlCommand _insertCommand = null;
        private SqlCommand _versionInsertCommand = null;
        /// <summary>
        /// Set before the SQL version check, so even a Start that throws on an old server keeps any
        /// later Start on this instance from doing work.
        /// </summary>
        private bool _hasRun = false;
        #region Private Helper Classes
        /// <summary>
        /// One row of archive_folder_copy. A ParentFolderId of 0 marks a root folder that
        /// MigrateFolders attaches to CaseId; any other value names the parent folder's legacy id.
        /// </summary>
        class LegacyFolderInfo
        {
            public int Id;
            public string Name;
            public int CaseId;
            public int ParentFolderId;
            public string Category;
        }
        /// <summary>
        /// One row of archive_copy. FSID is not read from the table but looked up from InfoId by
        /// GetFSID. A LinkId other than 0 names the parent document. Status, Size and Version come
        /// from columns MigrateDocuments adds, with defaults -1, -1 and empty, when they are
        /// missing.
        /// </summary>
        class LegacyDocumentInfo
        {
            public int Id;
            public string Name;
            public int InfoId;
            public int FSID;
            public int LinkId;
            public int FolderId;
            public string Category;
            public DateTime Created;
            public DateTime Modified;
            public int OwnerId;
            public string OwnerMachine;
            public int Status;
            public string Version;
            public long Size;
        }
        /// <summary>
        /// One row of archive_history_copy. OperationType is compared against
        /// DocumentHistoryInfo.Operations values to decide which entries become version rows, and
        /// every entry becomes an audit row.
        /// </summary>
        class LegacyDocHistoryInfo
        {
            public int DocumentId;
            public int InfoId;
            public string OperationType;
            public DateTime OperationTimestamp;
            public string Version;
            public string Comment;
            public int UserId;
        }
        #endregion 
        #region Constructor
        /// <summary>
        /// Private Constructor - this class has singleton access via the Instance property.
        /// </summary>
        private ArchiveUpgrader()
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// Lazily creates the single instance on first access and returns the same object
        /// afterwards, so _hasRun and every counter persist between calls.
        /// </summary>
        public static ArchiveUpgrader Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new ArchiveUpgrader();
                }
                return _instance;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Start the upgrade process.
        /// </summary>
        public void Start()
        {
            // Any call after the first returns at once, whether the first run finished, was
            // stopped or threw.
            if (_hasRun)
            {
                return;
            }
            _hasRun = true;
            // The start time is passed to LogStatistics on each exit path below, together with the
            // time of that exit.
            DateTime start = DateTime.Now;
            CMSLogger.Logger.Info("********** Starting Archive Upgrader **********");
            string sqlVersion = SqlUtil.GetSqlServerVersion();
            CMSLogger.Logger.Debug("Archive Upgrader: SQL is " + sqlVersion);
            
            int year = -1;
            bool validVersion = false;
            // Azure version strings are accepted without reading a year from them.
            if (sqlVersion.Contains("Microsoft SQL Azure"))
            {
                validVersion = true;
            }
            else if (int.TryParse(sqlVersion.Substring(sqlVersion.IndexOf("SQL Server") + 11, 4), out year) && year >= 2005)
            {
                validVersion = true;
            }

            if (validVersion)
            {
                CMSLogger.Logger.Debug("Archive Upgrader: Version is compatible");
            }
            else
            {
                // The exception leaves Start before any migration step or statistics file, so
                // nothing in the database has changed at this point.
                throw new CMSException("Archive Upgrader: SQL Server version less than 2005 - Archive Upgrader cannot run");
            }

            // Must come before both migrations, because InsertIntoDocumentTable and CreateVersion
            // only assign values to the parameters prepared here.
            PrepareStatements();
            // Folders go first because each document's folder is looked up through GetFolder
            // before the document is migrated. False means an exception escaped the folder setup
            // or loop. A stop request returns true and lets the document phase start, and that
            // phase rereads the stop key before each document.
            if (!MigrateFolders())
            {
                CMSLogger.Logger.Info("An error occurred while migrating folders, exiting Archive Upgrader");
                LogStatistics(start, DateTime.Now);
                return;
            }
            // Statistics are written whether the document phase succeeds or fails; only the
            // success path logs the completion banner.
            if (!MigrateDocuments())
            {
                CMSLogger.Logger.Info("An error occurred while migrating document, exiting Archive Upgrader");
                LogStatistics(start, DateTime.Now);
                return;
            }
            else
            {
                LogStatistics(start, DateTime.Now);
                CMSLogger.Logger.Info("********** Archive Upgrader Complete **********");
            }
        }
        #endregion
        #region Private Helper Methods
        /// <summary>
        /// Pulls in the new configuration value if it exists and checks if the
        /// stop key has been turned to true.
        /// </summary>
        /// <returns>True if the upgrader needs to stop, false otherwise.</returns>
        private bool IsStopRequired()
        {
            try
            {
                // Reloading the key before reading it lets an operator change the stop flag in the
                // file while the upgrader runs. A missing key reads as false.
                CMSConfigurationSettings.AppSettings.ReloadKeyFromFile(UPGRADE_STOP_KEY);
                bool result = CMSConfigurationSettings.GetConfigBoolean(UPGRADE_STOP_KEY, false);
                return result;
            }
            catch (Exception exc)
            {
                // Any failure reading the configuration is logged and treated as "keep going", so
                // a broken setting cannot halt the migration.
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }
        /// <summary>
        /// Add a workaround that was used when creating version entries for a legacy document.
        /// </summary>
        /// <param name="missingFile">The file it was not possible to find</param>
        /// <param name="fileUsed">The file used as a replacement</param>
        /// <param name="docId">The id of the document being upgraded</param>
        /// <param name="version">The version being upgraded</param>
        private void AddDocumentWorkaround(string missingFile, string fileUsed, int docId, int version)
        {
            // Builds one line per substitution. The version passed in is the number the version
            // row will receive, so the line reads like "workaround for document 17 version 3
            // missing file X used Y".
            StringBuilder sb = new StringBuilder();
            sb.Append("Archive Upgrader: workaround for document "); 
            sb.Append(docId);
            sb.Append(" version ");
            sb.Append(version);
            sb.Append(" missing file ");
            sb.Append(missingFile);
            sb.Append(" used ");
            sb.Append(fileUsed);
            _workarounds.Add(sb.ToString());
        }
        /// <summary>
        /// Add an error for document migration.
        /// </summary>
        /// <param name="errText">The error description</param>
        /// <param name="docId">The id of the document that failed</param>
        private void AddDocumentError(string errText, int docId)
        {
            // The list is created on the first error for an id, so later errors for the same
            // document append to it rather than replace it.
            if (!_documentErrors.ContainsKey(docId))
            {
                _documentErrors[docId] = new List<string>();
            }
            _documentErrors[docId].Add(errText);
        }
        /// <summary>
        /// Add an error for a folder migration failure.
        /// </summary>
        /// <param name="errText">The error description</param>
        /// <param name="folderId">The id of the folder that failed</param>
        private void AddFolderError(string errText, int folderId)
        {
            // Same pattern as AddDocumentError, keyed by folder id, so repeated failures for one
            // folder all appear in the statistics.
            if (!_folderErrors.ContainsKey(folderId))
            {
                _folderErrors[folderId] = new List<string>();
            }
            _folderErrors[folderId].Add(errText);
        }
        /// <summary>
        /// Prepare command text and parameters when starting the upgrade process.
        /// </summary>
        private void PrepareStatements()
        {
            // prepare insert command for document
            _insertCommand = new SqlCommand();
            // The values given to the parameters below are placeholders only;
            // InsertIntoDocumentTable overwrites every one before each execution. The created and
            // modified parameters are decimals with precision 18 because they receive
            // DateTimeUtil.ToDecimal values.
            _insertCommand.CommandText = "INSERT INTO [DOCUMENT] ([id], [name], [fs_id], [info_id_fk], " +
                "[folder_id_fk], [created], [modified], [status], [owner_id_fk], [owner_machine], [master_site], [owner_site], " +
                "[version], [version_tag], [size]) VALUES (@id, @name, @fs_id, @info_id_fk, @folder_id_fk, @created, @modified, " +
                "@status, @owner_id_fk, @owner_machine, @master_site, @owner_site, @version, @version_tag, @size)";
            _insertCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = 0;
            _insertCommand.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 300).Value = string.Empty;
            _insertCommand.Parameters.Add("@fs_id", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@info_id_fk", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@folder_id_fk", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@created", System.Data.SqlDbType.Decimal, 18).Value = decimal.Zero;
            _insertCommand.Parameters.Add("@modified", System.Data.SqlDbType.Decimal, 18).Value = decimal.Zero;
            _insertCommand.Parameters.Add("@status", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@owner_id_fk", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@owner_machine", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
            _insertCommand.Parameters.Add("@master_site", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@owner_site", System.Data.SqlDbType.Int).Value = -1;
            _insertCommand.Parameters.Add("@version", System.Data.SqlDbType.Int).Value = 1;
            _insertCommand.Parameters.Add("@version_tag", System.Data.SqlDbType.NVarChar, 30).Value = string.Empty;
            _insertCommand.Parameters.Add("@size", System.Data.SqlDbType.BigInt).Value = -1;

            // prepare insert command for version
            _versionInsertCommand = new SqlCommand();
            // Same scheme for version rows: CreateVersion assigns each parameter before every
            // insert, including an empty checksum and a decimal timestamp.
            _versionInsertCommand.CommandText = "INSERT INTO [DOCUMENT_VERSION] ([id], [document_id_fk], [name], [version], " +
                "[size], [timestamp], [checksum]) VALUES (@id, @document_id_fk, @name, @version, @size, @timestamp, @checksum)";
            _versionInsertCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = 0;
            _versionInsertCommand.Parameters.Add("@document_id_fk", System.Data.SqlDbType.Int).Value = -1;
            _versionInsertCommand.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 300).Value = string.Empty;
            _versionInsertCommand.Parameters.Add("@version", System.Data.SqlDbType.Int).Value = 1;
            _versionInsertCommand.Parameters.Add("@size", System.Data.SqlDbType.BigInt).Value = -1;
            _versionInsertCommand.Parameters.Add("@timestamp", System.Data.SqlDbType.Decimal, 18).Value = decimal.Zero;
            _versionInsertCommand.Parameters.Add("@checksum", System.Data.SqlDbType.NVarChar, 50).Value = string.Empty;
        }
        /// <summary>
        /// Writes all the statistics collected for the folders and documents migrated.
        /// </summary>
        /// <param name="startTime">The time the upgrader was started</param>
        /// <param name="endTime">The time the upgrader finished running</param>
        private void LogStatistics(DateTime startTime, DateTime endTime)
        {
            try
            {
                // When neither loop ran a single iteration, for example because no legacy tables
                // exist, no statistics file is created.
                if (_documentsAccessed == 0 && _foldersAccessed == 0)
                {
                    //return if we are running the upgrader when there are no legacy docs
                    return;
                }
                //write the content out to the primary archive
                string filePath = string.Format("{0}-{1}.csv", "ArchiveUpgradeStats", DateTime.Now.Ticks);

                // The file goes into the primary archive root. The current tick count in its name
                // gives each run a distinct file.
                filePath = FileSystemLayer.CombinePaths(ServerDocumentHelper.PrimaryArchive, filePath);
                FileSystemLayer.DeleteIfExists(filePath);
                // FileMode.Create creates or truncates the file. Disposing the writer at the end
                // of the block flushes all collected lines at once.
                using (StreamWriter sw = new StreamWriter(new FileStream(filePath, FileMode.Create)))
                {
                    List<string> statsLines = new List<string>();
                    // The first line records start and end as a date and a short time, using the
                    // application's custom formats.
                    statsLines.Add(string.Format("Archive Upgrader started {0} {1} and completed {2} {3}",
                        startTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateOnly)), 
                        startTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TimeOnlyShort)), 
                        endTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateOnly)), 
                        endTime.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TimeOnlyShort))) + Environment.NewLine);
                    #region Add folder stats
                    // Folder lines come first: the attempt count, the completed count with one id
                    // per line, then the errors.
                    statsLines.Add(string.Format("Attempted to migrate {0} folders", _foldersAccessed) + Environment.NewLine);
                    statsLines.Add("Successful Folders:" + _foldersCompleted.Count.ToString() + Environment.NewLine);
                    foreach (int id in _foldersCompleted)
                    {
                        statsLines.Add(id.ToString() + Environment.NewLine);
                    }
                    // Each error id is written on its own line and each of its texts on a
                    // following line that starts with a comma. Opened as CSV, the texts therefore
                    // appear in the second column beneath their id.
                    statsLines.Add(string.Format("Folder Errors [{0}]", _folderErrors.Count) + Environment.NewLine);
                    foreach (int id in _folderErrors.Keys)
                    {
                        statsLines.Add(id.ToString() + Environment.NewLine);
                        foreach (string desc in _folderErrors[id])
                        {
                            statsLines.Add("," + desc + Environment.NewLine);
                        }
                    }
                    #endregion
                    #region Add document stats
                    // Document lines follow the same layout, with the workaround lines placed
                    // between the completed ids and the errors.
                    statsLines.Add(string.Format("Attempted to migrate {0} documents", _documentsAccessed) + Environment.NewLine);
                    statsLines.Add("Successful Documents: " + _documentsCompleted.Count.ToString() + Environment.NewLine);
                    foreach (int id in _documentsCompleted)
                    {
                        statsLines.Add(id.ToString() + Environment.NewLine);
                    }
                    statsLines.Add(string.Format("Document Workarounds [{0}]: ", _workarounds.Count) + _workarounds.Count.ToString() + Environment.NewLine);
                    foreach (string workaroud in _workarounds)
                    {
                        statsLines.Add(workaroud + Environment.NewLine);
                    }
                    statsLines.Add(string.Format("Document Errors [{0}]", _documentErrors.Count) + Environment.NewLine);
                    foreach (int id in _documentErrors.Keys)
                    {
                        statsLines.Add(id.ToString() + Environment.NewLine);
                        foreach (string desc in _documentErrors[id])
                        {
                            statsLines.Add("," + desc + Environment.NewLine);
                        }
                    }
                    #endregion
                    foreach (string line in statsLines)
                    {
                        sw.Write(line);
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures while writing statistics are only logged, so they never change what
                // Start does or returns.
                CMSLogger.Logger.Error(exc);
            }
        }
        /// <summary>
        /// We log the percentage complete after each folder migration.
        /// </summary>
        private void LogFolderPercent()
        {
            try
            {
                // Rounds the ratio to two decimals before scaling, so progress moves in whole
                // percent. For 1 of 3 folders the ratio is 0.333…, which rounds to 0.33 and prints
                // as 33.0000. Any exception, division by zero included, is swallowed because the
                // line is informational only.
                CMSLogger.Logger.Debug(string.Format("Folder migration: {0} % complete",
                    Math.Round(_foldersCompleted.Count /(decimal)_legacyFolders.Count,
                    2)* 100.00m));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// We log the percentage complete after each document migration.
        /// </summary>
        private void LogDocumentPercent()
        {
            try
            {
                // Same calculation over documents. Because _documentsCompleted grows only for
                // fully migrated documents, any failure keeps the figure below 100.
                CMSLogger.Logger.Debug(string.Format("Document migration: {0} % complete",
                    Math.Round(_documentsCompleted.Count / (decimal)_legacyDocumentIds.Count,
                    2) * 100.00m));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// If the upgrade key is enabled then the upgrader is manually interupted, the config is updated at the end of each operation.
        /// </summary>
        private void Stop()
        {
            // Only logs. The calling loop performs the exit itself by returning true, which leaves
            // the working copy tables unrenamed for the next run.
            CMSLogger.Logger.Info("ArchiveUpgrader was manually stopped");
        }
        /// <summary>
        /// Migrate the folders to the new structure, this will also create any parent folder entries.
        /// </summary>
        /// <returns>True if migration completed, false otherwise</returns>
        private bool MigrateFolders()
        {
            try
            {
                // Counts folders since the last stop check; the check below uses it to read the
                // configuration only once per hundred folders.
                int stopCheckCount = 0;
                bool folderCopyExists = SqlUtil.VerifyTableExists(ARCHIVE_FOLDER_COPY_TABLE);
                bool folderOrigExists = SqlUtil.VerifyTableExists(ARCHIVE_FOLDER_TABLE);
                // Neither table means there is nothing to do, which is also the state after a
                // completed run, since both have been renamed by then. When only the original
                // exists, it is copied, given a primary key on id and renamed. When the copy
                // already exists from a stopped run, the loop continues with its remaining rows.
                if (!folderCopyExists && !folderOrigExists)
                {
                    CMSLogger.Logger.Info("There were no folders found to migrate");
                    return true;
                }
                else if (folderOrigExists && !folderCopyExists)
                {
                    //Copy the archive_folder table to archive_folder_copy
                    SqlUtil.CopyTableContents(ARCHIVE_FOLDER_TABLE, ARCHIVE_FOLDER_COPY_TABLE);
                    //Add a primary key constraint
                    SqlUtil.AddPrimaryKey(ARCHIVE_FOLDER_COPY_TABLE, new string[] { "id" });
                    //Rename the archive_folder table
                    SqlUtil.RenameTable(ARCHIVE_FOLDER_TABLE, ARCHIVE_FOLDER_RENAMED_TABLE);
                }
                //Get the list of legacy folder ids
                _legacyFolders = GetAllLegacyFolders();
                CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Retrieved {0} legacy folder ids", _legacyFolders.Count));
                // Each row is handled independently: creation and linking failures are caught per
                // folder, so one bad folder does not end the phase.
                foreach (LegacyFolderInfo legacyFolder in _legacyFolders)
                {
                    _foldersAccessed++;
                    // Before this test the count equals the number of earlier folders, so the
                    // first check happens on the 101st folder, then on the 201st, and so on. A
                    // stop returns before that folder is touched, although it has already been
                    // counted in _foldersAccessed.
                    if (stopCheckCount == 100)
                    {
                        //check the stop settings every 100 items
                        stopCheckCount = 0;
                        if (IsStopRequired())
                        {
                            Stop();
                            return true;
                        }
                    }
                    stopCheckCount++;

                    //retrieve the details of the legacy folder
                    if (legacyFolder == null)
                    {
                        string errText = string.Format("ArchiveUpgrader: Failed to migrate folder {0} as the folder data could not be retrieved", legacyFolder);
                        CMSLogger.Logger.Error(errText);
                        AddFolderError(errText, legacyFolder.Id);
                        continue;
                    }
                    //Construct the new folder
                    IFolderInfo folderInfo = new FolderInfo(legacyFolder.Id, legacyFolder.Name, -1);
                    //Insert folder
                    try
                    {
                        // folderInfo carries the legacy id, so the linking calls below and the
                        // legacy folder ids held by documents refer to the same folder.
                        DocumentFolderDataTierManager.Instance.CreateFolder(folderInfo, true, false);
                        CMSLogger.Logger.Debug("ArchiveUpgrader: Successfully created folder " + legacyFolder.Id.ToString());
                        //Categorize folder
                        if (legacyFolder.ParentFolderId == 0)
                        {
                            // Root folders are attached to the case id stored on the legacy row.
                            // Every other folder is attached beneath its legacy parent folder id.
                            DocumentFolderDataTierManager.Instance.AddRootFolder(legacyFolder.CaseId, legacyFolder.Id);
                            CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Successfully linked folder {0} to info {1}", legacyFolder.Id, legacyFolder.CaseId));
                        }
                        else
                        {
                            DocumentFolderDataTierManager.Instance.AddSubFolder(legacyFolder.ParentFolderId, legacyFolder.Id);
                            CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Successfully linked child folder {0} to parent folder {1}", legacyFolder.Id, legacyFolder.ParentFolderId));
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failure in creation or linking is recorded but does not stop the loop.
                        // The folder is still marked completed and its copy row deleted below, so
                        // it is not retried by a later run.
                        string errText = string.Format("ArchiveUpgrader: Failed to migrate folder {0} due to: ", legacyFolder.Id);
                        CMSLogger.Logger.Error(errText, exc);
                        AddFolderError(errText, legacyFolder.Id);
                    }
                    // Reached for every folder that was not skipped or stopped, so the completed
                    // list and the error map can both hold the same id.
                    _foldersCompleted.Add(legacyFolder.Id);
                    LogFolderPercent();
                    // Removing the row as soon as the folder is handled is what lets a stopped run
                    // resume with only the folders not yet seen.
                    DeleteFromFolderCopy(legacyFolder.Id);
                }
                //Rename the archive_folder table
                SqlUtil.RenameTable(ARCHIVE_FOLDER_COPY_TABLE, ARCHIVE_FOLDER_COPY_RENAMED_TABLE);
            }
            catch (Exception exc)
            {
                // Any exception outside the per-folder try, from table setup, listing or the final
                // rename, ends the folder phase with false, and Start then skips documents.
                CMSLogger.Logger.Error(exc);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Retrieve the data for a folder from the legacy archive_folder table
        /// </summary>
        /// <param name="legacyFolderId">The id of the folder to migrate</param>
        /// <returns>Legacy folder data</returns>
        private LegacyFolderInfo RetrieveLegacyFolder(int legacyFolderId)
        {
            // Returns the last row read for the id, or null when no row matches or the query
            // fails.
            LegacyFolderInfo data = null;
            //Retrieve folder detail
            string legacyFolderQuery = "SELECT * FROM [archive_folder_copy] WHERE id = " + legacyFolderId.ToString();
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                try
                {
                    conn.Open();
                    using (SqlCommand folderCommand = new SqlCommand(legacyFolderQuery, conn))
                    {
                        SqlDataReader reader = folderCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            data = new LegacyFolderInfo();
                            data.Id = (int)reader["id"];
                            data.Name = (string)reader["name"];
                            data.CaseId = (int)reader["caseid"];
                            data.ParentFolderId = (int)reader["parentfolderid"];
                            data.Category = (string)reader["category"];
                        }
                    }
                    return data;
                }
                catch (Exception exc)
                {
                    //log the error
                    CMSLogger.Logger.Error("ArchiveUpgrader: Failed to retrieve legacy folder " + legacyFolderId.ToString(), exc);
                    return null;
                }
            }
        }
        /// <summary>
        /// Retrieve a list of all the legacy folder ids.
        /// </summary>
        /// <returns>A list of all the folder ids in the legacy archive_folder table</returns>
        private List<LegacyFolderInfo> GetAllLegacyFolders()
        {
            #region Retrieve all the legacy folder ids
            // Reads every remaining row of archive_folder_copy without any ordering, so folders
            // are processed in whatever order the server returns them.
            string selectStatement = "SELECT * from [archive_folder_copy]";
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                try
                {
                    List<LegacyFolderInfo> data = new List<LegacyFolderInfo>();
                    conn.Open();
                    using (SqlCommand folderCommand = new SqlCommand(selectStatement, conn))
                    {
                        SqlDataReader reader = folderCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            try
                            {
                                // A row whose columns cannot be cast, for example one holding a
                                // NULL, is dropped here without logging. It is never counted or
                                // migrated and stays in the copy table until that table is
                                // renamed.
                                LegacyFolderInfo lfi = new LegacyFolderInfo();
                                lfi.Id = (int)reader["id"];
                                lfi.Name = (string)reader["name"];
                                lfi.CaseId = (int)reader["caseid"];
                                lfi.ParentFolderId = (int)reader["parentfolderid"];
                                lfi.Category = (string)reader["category"];
                                data.Add(lfi);
                            }
                            catch (Exception)
                            {
                                // bad data or something, ignore it
                            }
                        }
                    }
                    return data;
                }
                catch (Exception exc)
                {
                    //log the error
                    CMSLogger.Logger.Error(exc);
                    // On a query failure the empty list makes the folder loop do nothing, after
                    // which MigrateFolders still renames the copy table.
                    return new List<LegacyFolderInfo>(0);
                }
            }
            #endregion
        }
        /// <summary>
        /// Delete the legacy archive_copy entry after it has been migrated to a new location.
        /// </summary>
        /// <param name="docId">The document to remove from archive_copy</param>
        private void DeleteFromArchiveCopy(int docId)
        {
            try
            {
                // Each delete runs on its own connection. A failure is only logged, so the
                // document still counts as completed while its row stays in archive_copy.
                string deleteCommand = "DELETE FROM [archive_copy] WHERE [id] = " + docId.ToString();
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(deleteCommand, conn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("Failed to delete archive_copy entry for document {0}", docId), exc);
            }
        }
        /// <summary>
        /// Delte the legacy archive_folder_copy entry after it has been migrated to a new location.
        /// </summary>
        /// <param name="folderId">The folder to remove from archive_folder_copy</param>
        private void DeleteFromFolderCopy(int folderId)
        {
            try
            {
                // Same approach for folders: a failed delete is logged and the folder remains
                // counted as completed.
                string deleteCommand = "DELETE FROM [archive_folder_copy] WHERE [id] = " + folderId.ToString();
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(deleteCommand, conn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("Failed to delete archive_folder_copy entry for folder {0}", folderId), exc);
            }
        }
        /// <summary>
        /// Delete the legacy archive_history_copy entry after it has been migrated to a new location.
        /// </summary>
        /// <param name="documentId">The document to remove from archive_history_copy</param>
        private void DeleteFromArchiveHistoryCopy(int documentId)
        {
            try
            {
                // Removes every history row of the document at once, keyed by documentid, after
                // all of them have been processed.
                string deleteCommand = "DELETE FROM [archive_history_copy] WHERE [documentid] = " + documentId.ToString();
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(deleteCommand, conn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("Failed to delete arachive_history_copy entry for doc {0}", documentId), exc);
            }
        }
        /// <summary>
        /// Migrate all documents in archive_copy.
        /// </summary>
        /// <remarks>
        /// This method runs until archive_copy is empty. The intention here
        /// is that the upgrade can be stopped at any point and continued later.
        /// </remarks>
        private bool MigrateDocuments()
        {
            try
            {
                // True while the original archive table still exists, that is, before it has been
                // copied and renamed.
                bool archiveIsRenamed = SqlUtil.VerifyTableExists(ARCHIVE_TABLE);
                #region Add columns to archive or archive_copy
                // Columns are added to the original before it is copied, so
                // RetrieveLegacyDocument's reads of status, size and version find values,
                // defaulting to -1, -1 and an empty string.
                if (archiveIsRenamed)
                {
                    if (!SqlUtil.VerifyColumnExists(ARCHIVE_TABLE, "status"))
                    {
                        SqlUtil.ExecuteAlterTable("ALTER TABLE archive ADD status INT NOT NULL DEFAULT(-1)");
                    }
                    if (!SqlUtil.VerifyColumnExists(ARCHIVE_TABLE, "size"))
                    {
                        SqlUtil.ExecuteAlterTable("ALTER TABLE archive ADD size BIGINT NOT NULL DEFAULT(-1)");
                    }
                    if (!SqlUtil.VerifyColumnExists(ARCHIVE_TABLE, "version"))
                    {
                        SqlUtil.ExecuteAlterTable("ALTER TABLE archive ADD [version] [NVarChar](30) NOT NULL DEFAULT('')");
                    }
                }
                bool archiveCopyExists = SqlUtil.VerifyTableExists(ARCHIVE_COPY_TABLE);
                bool archiveHistoryExists = SqlUtil.VerifyTableExists(ARCHIVE_HISTORY_TABLE);
                // The history table likewise gets comment and version columns, which
                // GetLegacyHistories reads from every row.
                if (archiveHistoryExists)
                {
                    if (!SqlUtil.VerifyColumnExists(ARCHIVE_HISTORY_TABLE, "comment"))
                    {
                        SqlUtil.ExecuteAlterTable("ALTER TABLE archive_history ADD [comment] [NVarChar](150) NOT NULL DEFAULT('')");
                    }
                    if (!SqlUtil.VerifyColumnExists(ARCHIVE_HISTORY_TABLE, "version"))
                    {
                        SqlUtil.ExecuteAlterTable("ALTER TABLE archive_history ADD [version] [NVarChar](30) NOT NULL DEFAULT('')");
                    }
                }
                bool archiveHistoryCopyExists = SqlUtil.VerifyTableExists(ARCHIVE_HISTORY_COPY_TABLE);
                #endregion
                // Neither table means there is nothing to migrate, which is also the state after a
                // completed run. When only the original exists, it is copied, keyed on id and
                // renamed, and the history table is copied and renamed beside it. When
                // archive_copy already exists, the loop resumes with its remaining rows.
                if (!archiveCopyExists && !archiveIsRenamed)
                {
                    CMSLogger.Logger.Info("There were no documents found to migrate");
                    return true;
                }
                else if (archiveIsRenamed && !archiveCopyExists)
                {
                    //Copy archive to archive_copy
                    SqlUtil.CopyTableContents(ARCHIVE_TABLE, ARCHIVE_COPY_TABLE);
                    //copy the primary key constraint
                    SqlUtil.AddPrimaryKey(ARCHIVE_COPY_TABLE, new string[] { "id" });
                    //Rename legacy archive
                    SqlUtil.RenameTable(ARCHIVE_TABLE, ARCHIVE_RENAMED_TABLE);
                    // The history copy is made only in the run that creates archive_copy, and it
                    // receives no primary key.
                    if (archiveHistoryExists && !archiveHistoryCopyExists)
                    {
                        //copy archive_history
                        SqlUtil.CopyTableContents(ARCHIVE_HISTORY_TABLE, ARCHIVE_HISTORY_COPY_TABLE);
                        //rename archive_history
                        SqlUtil.RenameTable(ARCHIVE_HISTORY_TABLE, ARCHIVE_HISTORY_RENAMED_TABLE);
                    }
                }
                //Get the list of legacy document ids
                _legacyDocumentIds = GetLegacyDocumentIds();
                CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Retrieved {0} legacy document ids", _legacyDocumentIds.Count));
                // Each id is processed inside its own try, so one failing document is recorded and
                // the loop moves on to the next.
                foreach (int id in _legacyDocumentIds)
                {
                    //process each document
                    try
                    {
                        // Per-document state is reset first, so substitute files and queued
                        // deletions from one document never carry into the next.
                        _documentsAccessed++;
                        _lastSucessfulFile = string.Empty;
                        _legacyFilesToDelete.Clear();
                        // Unlike the folder loop, the stop flag is reread before every document. A
                        // stop leaves archive_copy and archive_history_copy unrenamed, so the next
                        // run picks up where this one stopped.
                        if (IsStopRequired())
                        {
                            Stop();
                            return true;
                        }
                        //get the document details
                        LegacyDocumentInfo legacyDoc = RetrieveLegacyDocument(id);
                        if (legacyDoc == null)
                        {
                            string errText = string.Format("ArchiveUpgrader: Cannot migrate the document {0} as it was not possible to retrieve the doucment data from the database", id);
                            CMSLogger.Logger.Error(errText);
                            AddDocumentError(errText, id);
                            continue;
                        }
                        //verify the latest version exists
                        string legacyArchivePath = MakeLegacyArchiveLocation(legacyDoc.InfoId, legacyDoc.FSID, legacyDoc.Name);
                        // The current version must exist at PrimaryArchive\fsid\infoid\name before
                        // anything is written. A skipped document keeps its archive_copy row, but
                        // that table is renamed when the loop finishes.
                        if (!FileSystemLayer.FileExists(legacyArchivePath))
                        {
                            string errText = string.Format("ArchiveUpgrader: Cannot migrate the document {0} as the legacy archive location does not exist", id);
                            CMSLogger.Logger.Error(errText);
                            AddDocumentError(errText, id);
                            continue;
                        }
                        //Verify the folder that owns this document exists
                        try
                        {
                            IFolderInfo folder = DocumentFolderDataTierManager.Instance.GetFolder(legacyDoc.FolderId);
                            //if this works, the folder exists
                        }
                        catch (Exception)
                        {
                            // A document whose folder is not found in the new tables is skipped
                            // entirely, so no document or file is created for it.
                            string errText = string.Format("ArchiveUpgrader: Cannot migrate the document {0} as the folder {1} does not exist", id, legacyDoc.FolderId);
                            CMSLogger.Logger.Error(errText);
                            AddDocumentError(errText, id);
                            continue;
                        }
                        // A non-zero LinkId makes this a child document, whose parent must already
                        // be in the new document table. GetLegacyDocumentIds reaches children only
                        // through their parents' ids.
                        if (legacyDoc.LinkId != 0)
                        {
                            //If this legacy document is a child document, verify the parent document exists
                            List<int> parentId = new List<int>();
                            parentId.Add(legacyDoc.LinkId);
                            List<IDocumentInfo> parentDocs = DocumentDataTierManager.Instance.Get(parentId, false, null);
                            if (parentDocs == null || parentDocs.Count == 0)
                            {
                                // we cannot link this document
                                string errText = string.Format("ArchiveUpgrader: Cannot migrate the document {0} as the parent document {1} does not exist", id, legacyDoc.LinkId);
                                CMSLogger.Logger.Error(errText);
                                AddDocumentError(errText, id);
                                continue;
                            }
                        }
                        List<LegacyDocHistoryInfo> histories = GetLegacyHistories(legacyDoc.Id);
                        // The count starts at 1 for the current file and gains one per check-in.
                        // Histories CREATED, CHECKEDIN, CHECKEDIN give 3, so the current file is
                        // copied to version slot 3 and the document row records version 3.
                        int versionToMigrate = 1;
                        //count the number of saves performed - these are the versions we migrate
                        foreach (LegacyDocHistoryInfo history in histories)
                        {
                            if (history.OperationType == DocumentHistoryInfo.Operations.CHECKEDIN)
                            {
                                versionToMigrate++;
                            }
                        }
                        //Move legacy document to new location
                        if (!MoveFileToNewArchiveLocation(legacyArchivePath, legacyDoc, versionToMigrate))
                        {
                            // Only a failed copy of the current file skips the document, and
                            // MoveFileToNewArchiveLocation has already recorded that error.
                            continue;
                        }
                        //Insert new document
                        InsertIntoDocumentTable(legacyDoc, versionToMigrate);
                        // InsertIntoDocumentTable has no catch, so a failed insert reaches the
                        // per-document catch below and leaves the source of the file copied above
                        // on disk.
                        CMSLogger.Logger.Debug("ArchiveUpgrader: Sucessfully inserted [document] entry for document " + id.ToString());
                        // A child is linked only to its parent document and a top-level document
                        // only to its folder, never both.
                        if (legacyDoc.LinkId != 0)
                        {
                            //Create the child link in [document_child]
                            DocumentDataTierManager.Instance.AddChildDocument(legacyDoc.LinkId, id);
                            CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Successfully added link between child document {0} and parent document {1}", id, legacyDoc.LinkId));
                        }
                        else
                        {
                            //add the document to the folder
                            LinkDocumentToFolder(legacyDoc.FolderId, legacyDoc.Id);
                            CMSLogger.Logger.Debug(string.Format("ArchiveUpgrader: Sucessfully linked document {0} to folder {1}", id, legacyDoc.FolderId));
                        }
                        //Create new document_version entry
                        int nextversion = 1;
                        // Holds the id of the most recent version row created so far and is
                        // attached to every following audit entry. Entries before the first
                        // version get -1.
                        int lastVersionId = -1;
                        //now, migrate all the version data
                        foreach (LegacyDocHistoryInfo docHistory in histories)
                        {
                            // The entries that create a version are check-ins, creation, automatic
                            // generation, import, and a copy only when it is the very first
                            // history entry. IndexOf finds the entry itself because the list holds
                            // distinct objects compared by reference.
                            if (docHistory.OperationType == DocumentHistoryInfo.Operations.CHECKEDIN ||
                                docHistory.OperationType == DocumentHistoryInfo.Operations.CREATED ||
                                docHistory.OperationType == DocumentHistoryInfo.Operations.AUTOGENERATED ||
                                docHistory.OperationType == DocumentHistoryInfo.Operations.IMPORTED ||
                                (docHistory.OperationType == DocumentHistoryInfo.Operations.COPIED && histories.IndexOf(docHistory) == 0))
                            {
                                // Stays empty for entries other than check-ins, which create a
                                // version row without copying a file.
                                string newArchivePath = string.Empty;
                                // Trace for CREATED, CHECKEDIN, CHECKEDIN. CREATED records version
                                // 1 with no copy. The first check-in's timestamped file is copied
                                // to slot 1 and its row gets version 2. The second check-in's file
                                // goes to slot 2 and its row gets version 3, matching the current
                                // file already placed in slot 3.
                                if (docHistory.OperationType == DocumentHistoryInfo.Operations.CHECKEDIN)
                                {
                                    // get the path to the timestamped file
                                    newArchivePath = MakeTimestampedLocation(legacyArchivePath, docHistory.OperationTimestamp);
                                    //Verify the timestamped file exists
                                    if (!FileSystemLayer.FileExists(newArchivePath))
                                    {
                                        // A missing timestamped file is replaced by the last one
                                        // found for this document, or else by the current file.
                                        // The slot and numbering advance exactly as if the file
                                        // existed, and the workaround is recorded with the number
                                        // the row will get.
                                        if (!string.IsNullOrEmpty(_lastSucessfulFile) && FileSystemLayer.FileExists(_lastSucessfulFile))
                                        {
                                            AddDocumentWorkaround(newArchivePath, _lastSucessfulFile, id, nextversion + 1);
                                            newArchivePath = _lastSucessfulFile;
                                            MoveFileToNewArchiveLocation(newArchivePath, legacyDoc, nextversion);
                                            nextversion++;

                                        }
                                        else
                                        {
                                            AddDocumentWorkaround(newArchivePath, legacyArchivePath, id, nextversion + 1);
                                            newArchivePath = legacyArchivePath;
                                            MoveFileToNewArchiveLocation(newArchivePath, legacyDoc, nextversion);
                                            nextversion++;
                                        }
                                    }
                                    else
                                    {
                                        //Copy and Rename this versioned document to the new archive location
                                        MoveFileToNewArchiveLocation(newArchivePath, legacyDoc, nextversion);
                                        // Only a file that actually existed becomes the fallback
                                        // for later missing check-ins of this document.
                                        _lastSucessfulFile = newArchivePath;
                                        nextversion++;
                                    }
                                }
                                //get the size and name
                                long size = legacyDoc.Size;
                                // Size falls back to the legacy row's size unless the path exists,
                                // so check-in rows carry the size of the file actually copied for
                                // them.
                                string name = legacyDoc.Name;
                                if (FileSystemLayer.FileExists(newArchivePath))
                                {
                                    size = FileSystemLayer.GetFileSize(newArchivePath);
                                }
                                //Add this new version and supply the version id
                                lastVersionId = CreateVersion(docHistory, nextversion, size, name);
                                // A failed version insert skips only this entry's audit record.
                                // The remaining history still runs and the document can still be
                                // marked completed.
                                if (lastVersionId == -1)
                                {
                                    string errText = "ArchiveUpgrader: Failed to create version for document " + id.ToString();
                                    CMSLogger.Logger.Error(errText);
                                    AddDocumentError(errText, id);
                                    continue;
                                }
                            }
                            //Create legacy audit entries
                            IDocumentAuditInfo audit = MakeDocumentAuditInfo(docHistory, lastVersionId);
                            // Every history entry, whether it creates a version or not, becomes an
                            // audit row linked through lastVersionId.
                            DocumentAuditDataTier.Instance.Create(audit);
                            CMSLogger.Logger.Debug("ArchiveUpgrader: Created audit entry for document " + id.ToString());
                            // Optional throttle: when cms.archiveupgrade.sleep is true, each
                            // history entry is followed by a half-second pause, which lengthens
                            // the run in proportion to the number of history rows.
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.archiveupgrade.sleep", false))
                            {
                                CMSLogger.Logger.Debug("ArchiveUpgrader sleeping..");
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                        //Remove the document from [archive_history_copy], [archive_copy]
                        DeleteFromArchiveHistoryCopy(id);
                        // Rows are removed only after all history entries are processed, so a
                        // document that throws keeps its archive_copy row until the table is
                        // renamed.
                        DeleteFromArchiveCopy(id);
                        // Deleting legacy files as the last step means an exception anywhere
                        // earlier leaves every source file of the document on disk.
                        foreach (string legacyFile in _legacyFilesToDelete)
                        {
                            FileSystemLayer.DeleteIfExists(legacyFile);
                            CMSLogger.Logger.Debug(string.Format("Deleted legacy document {0} - {1}", id, legacyFile));
                        }
                        // Counted as completed even when individual version or audit steps
                        // recorded errors, because those do not throw.
                        _documentsCompleted.Add(id);
                        LogDocumentPercent();
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the steps above, including failed inserts or reads,
                        // is recorded against the document with its full text.
                        string errText = string.Format("Failed to process document {0} due to {1}", id, exc.ToString());
                        CMSLogger.Logger.Error(errText, exc);
                        AddDocumentError(errText, id);
                    }
                }
                //Rename legacy tables - we do not delete these in case something went wrong
                SqlUtil.RenameTable(ARCHIVE_COPY_TABLE, ARCHIVE_COPY_RENAMED_TABLE);
                // Both copies are renamed only after the loop runs to its end. From then on, a run
                // sees neither archive nor archive_copy and reports no documents.
                SqlUtil.RenameTable(ARCHIVE_HISTORY_COPY_TABLE, ARCHIVE_HISTORY_COPY_RENAMED_TABLE);
            }
            catch (Exception exc)
            {
                // Exceptions escaping setup, listing or renaming end the document phase with
                // false, which Start logs before writing statistics.
                CMSLogger.Logger.Error(exc);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Makes a document audit record for a given legacy history.
        /// </summary>
        /// <param name="legacyHistory">The history retrieved from archive_history</param>
        /// <param name="versionId">The FK version entry</param>
        /// <returns>Audit record to be inserted into document_audit</returns>
        private IDocumentAuditInfo MakeDocumentAuditInfo(LegacyDocHistoryInfo legacyHistory, int versionId)
        {
            // DocumentHistoryInfo serves as the audit record; each field is taken directly from
            // the legacy history row.
            IDocumentAuditInfo audit = new DocumentHistoryInfo();
            audit.Action = legacyHistory.OperationType;
            audit.Comment = legacyHistory.Comment;
            audit.DocumentId = legacyHistory.DocumentId;
            audit.Timestamp = legacyHistory.OperationTimestamp;
            audit.UserId = legacyHistory.UserId;
            audit.Version = legacyHistory.Version;
            //This is the crucial link between version and audit tables
            audit.VersionId = versionId;
            return audit;
        }
        /// <summary>
        /// Adds a link between a document and a folder in [folder_document].
        /// </summary>
        /// <param name="folderId">The folder to link to</param>
        /// <param name="documentId">The document to link to</param>
        /// <returns>True if linking succeeds</returns>
        private bool LinkDocumentToFolder(int folderId, int documentId)
        {
            try
            {
                // Opens its own connection per link. On failure it logs and returns false instead
                // of throwing, so the document still proceeds to its versions.
                string addText = string.Format(ADD_DOC_TO_FOLDER_TEXT, folderId, documentId);
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(addText, conn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }
        /// <summary>
        /// Uses the history entry retrieved from archive_history to create a version entry linked
        /// to the document id also drawn from the archive_history table.
        /// </summary>
        /// <param name="docHistory">The history portion of the version info</param>
        /// <param name="version">The version number</param>
        /// <param name="size">The size of the versioned document</param>
        /// <param name="name">The name of the documents</param>
        /// <returns>The id of the created version, -1 if no version was created.</returns>
        private int CreateVersion(LegacyDocHistoryInfo docHistory, int version, long size, string name)
        {
            try
            {
                int newVersionId = -1;
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    _versionInsertCommand.Connection = conn;
                    // A new id is drawn from the "doc_ver" generator for each version row and
                    // returned, so audit entries can point at it.
                    newVersionId = UidGenerater.GetInstance("doc_ver").Next;
                    _versionInsertCommand.Parameters["@id"].Value = newVersionId;
                    _versionInsertCommand.Parameters["@document_id_fk"].Value = docHistory.DocumentId;
                    _versionInsertCommand.Parameters["@name"].Value = name;
                    _versionInsertCommand.Parameters["@version"].Value = version;
                    _versionInsertCommand.Parameters["@size"].Value = size;
                    // The legacy timestamp is stored back as a decimal through
                    // DateTimeUtil.ToDecimal, the same form used for document dates.
                    _versionInsertCommand.Parameters["@timestamp"].Value = DateTimeUtil.ToDecimal(docHistory.OperationTimestamp);
                    _versionInsertCommand.Parameters["@checksum"].Value = string.Empty;
                    _versionInsertCommand.ExecuteNonQuery();
                }
                return newVersionId;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // -1 tells MigrateDocuments that no row was created, which it records as a
                // document error.
                return -1;
            }
        }
        /// <summary>
        /// Create the new document entry using the data of the legacy document being migrated.
        /// </summary>
        /// <param name="legacyDoc">The legacy document to convert</param>
        /// <param name="version">The latest valid version of the document</param>
        /// <returns>True if the insertion succeeds, exception of false otherwise</returns>
        private bool InsertIntoDocumentTable(LegacyDocumentInfo legacyDoc, int version)
        {
            // The legacy row passes through a DocumentInfo before binding, and master and owner
            // site are fixed at 0. The @version parameter receives the counted version number,
            // while the legacy version string goes to version_tag.
            IDocumentInfo document = new DocumentInfo(null, true);
            document.ID = legacyDoc.Id;
            document.FSID = legacyDoc.FSID;
            document.InfoID = legacyDoc.InfoId;
            document.Name = legacyDoc.Name;
            document.Created = legacyDoc.Created;
            document.Modified = legacyDoc.Modified;
            document.FolderID = legacyDoc.FolderId;
            document.Owner = legacyDoc.OwnerId;
            document.OwnerMachine = legacyDoc.OwnerMachine;
            document.MasterSite = 0;
            document.OwnerSite = 0;
            document.Size = legacyDoc.Size;
            document.Status = legacyDoc.Status;
            document.VersionTag = legacyDoc.Version;
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                _insertCommand.Connection = conn;
                #region build parameters
                _insertCommand.Parameters["@id"].Value = document.ID;
                _insertCommand.Parameters["@name"].Value = document.Name;
                _insertCommand.Parameters["@fs_id"].Value = document.FSID;
                _insertCommand.Parameters["@info_id_fk"].Value = document.InfoID;
                _insertCommand.Parameters["@folder_id_fk"].Value = document.FolderID;
                _insertCommand.Parameters["@created"].Value = DateTimeUtil.ToDecimal(document.Created);
                _insertCommand.Parameters["@modified"].Value = DateTimeUtil.ToDecimal(document.Modified);
                _insertCommand.Parameters["@status"].Value = document.Status;
                _insertCommand.Parameters["@owner_id_fk"].Value = document.Owner;
                _insertCommand.Parameters["@owner_machine"].Value = document.OwnerMachine;
                _insertCommand.Parameters["@master_site"].Value = document.MasterSite;
                _insertCommand.Parameters["@owner_site"].Value = document.OwnerSite;
                _insertCommand.Parameters["@version"].Value = version;
                _insertCommand.Parameters["@version_tag"].Value = document.VersionTag;
                _insertCommand.Parameters["@size"].Value = document.Size;
                #endregion
                // No catch here: any database error propagates to the per-document handler in
                // MigrateDocuments.
                _insertCommand.ExecuteNonQuery();
            }
            return true;
        }
        /// <summary>
        /// Rename the legacy file and move it to its new location in the archive.
        /// </summary>
        /// <param name="legacyFilePath">The current path of the file</param>
        /// <param name="legacyDocInfo">The legacy document being migrated</param>
        /// <param name="versionNumber">The version number to of this document archive entry</param>
        /// <returns>True if the move succeeds, false otherwise</returns>
        private bool MoveFileToNewArchiveLocation(string legacyFilePath, LegacyDocumentInfo legacyDocInfo, int versionNumber)
        {
            // The target is chosen from FSID, info id, document id and version number, so each
            // version of a document gets its own location.
            string newArchiveLocation = ServerDocumentHelper.GetArchiveLocation(legacyDocInfo.FSID, legacyDocInfo.InfoId,
                legacyDocInfo.Id, versionNumber);
            try
            {
                FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(newArchiveLocation));
                // Despite the method name, the file is copied; the source is only queued for
                // deletion, and the copy replaces nothing in the legacy folder.
                FileSystemLayer.FileCopy(legacyFilePath, newArchiveLocation);
                CMSLogger.Logger.Debug(string.Format("Copied document {0} version {1} from {2} to {3}", legacyDocInfo.Id, versionNumber, legacyFilePath, newArchiveLocation));
                // Deleting defaults to true when the setting is absent. The legacy file is
                // deleted only after the whole document has been migrated.
                if (CMSConfigurationSettings.GetConfigBoolean(UPGRADE_DELETE_KEY, true))
                {
                    // Every successful copy queues its own source, so a file reused as a
                    // substitute can appear in the list more than once.
                    _legacyFilesToDelete.Add(legacyFilePath);
                }
                return true;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                string errText = string.Format("Failed to copy document {0} version {1} from {2} to {3}", legacyDocInfo.Id, versionNumber, legacyFilePath, newArchiveLocation);
                CMSLogger.Logger.Debug(errText);
                // The error is recorded against the document. Only the caller that copies the
                // current file acts on the false result.
                AddDocumentError(errText, legacyDocInfo.Id);
                return false;
            }
        }
        /// <summary>
        /// Retrieve all the document versions for a particular legacy document.
        /// </summary>
        /// <param name="legacyDocumentPath">The path to the document in the archive</param>
        /// <returns>A list of full paths for validate document versions found in the old archive</returns>
        private List<string> RetrieveAllVersionFiles(string legacyDocumentPath)
        {
            try
            {
                // The prefix is dir\name~, matching the names MakeTimestampedLocation builds.
                // Collapsing a doubled backslash covers a directory path that already ends in one,
                // as a drive root does.
                StringBuilder sb = new StringBuilder();
                sb.Append(Path.GetDirectoryName(legacyDocumentPath));
                sb.Append("\\");
                sb.Append(Path.GetFileNameWithoutExtension(legacyDocumentPath));
                sb.Append("~");
                string filePath = sb.ToString().Replace("\\\\", "\\");
                List<string> filePaths = new List<string>();
                foreach (string path in Directory.GetFiles(Path.GetDirectoryName(legacyDocumentPath)))
                {
                    // For a.doc, the file a~1234.doc leaves 1234 once the prefix and extension are
                    // removed, which parses and is kept; a~old.doc fails long.Parse and is
                    // skipped.
                    if (path.StartsWith(filePath))
                    {
                        try
                        {
                            //Verify this is a valid long value for the version timestamp
                            long.Parse(Path.GetFileNameWithoutExtension(path.Replace(filePath, string.Empty)));
                        }
                        catch (Exception)
                        {
                            //this file with a suffix is not valid.
                            continue;
                        }
                        filePaths.Add(path);
                    }
                }
                return filePaths;
            }
            catch (Exception exc)
            {
                // Any failure, such as a missing directory, is logged and yields an empty list
                // rather than an exception.
                CMSLogger.Logger.Error("An error occurred while retrieving version files for document" + legacyDocumentPath, exc);
                return new List<string>();
            }
        }
        /// <summary>
        /// Construct a timestamped filename from the given document name.
        /// </summary>
        /// <param name="legacyDocumentPath">The current path of the old document</param>
        /// <param name="timestamp">The timestamp the file was created on</param>
        /// <returns>The constructed path</returns>
        private string MakeTimestampedLocation(string legacyDocumentPath, DateTime timestamp)
        {
            // For ...\345\a.doc the result is ...\345\a~<decimal>.doc, where the decimal is
            // DateTimeUtil.ToDecimal's text for the timestamp. A file is found only when the
            // history timestamp produces exactly the text in its name.
            StringBuilder sb = new StringBuilder();
            sb.Append(Path.GetDirectoryName(legacyDocumentPath));
            sb.Append("\\");
            sb.Append(Path.GetFileNameWithoutExtension(legacyDocumentPath));
            sb.Append("~");
            sb.Append(DateTimeUtil.ToDecimal(timestamp).ToString());
            sb.Append(Path.GetExtension(legacyDocumentPath));
            return sb.ToString();
        }
        /// <summary>
        /// Gets the full path to the current version of a legacy document.
        /// </summary>
        /// <param name="infoId">The infoid of the case the document belongs to</param>
        /// <param name="fsId">The filesystem for the base path to this document</param>
        /// <param name="documentName">The name of the document</param>
        /// <returns>The full path to the document in the legacy archive</returns>
        private string MakeLegacyArchiveLocation(int infoId, int fsId, string documentName)
        {
            // For fsId 12, infoId 345 and name a.doc the result is PrimaryArchive\12\345\a.doc.
            // The name is appended as stored, so it must include its extension for the timestamped
            // names to match.
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerDocumentHelper.PrimaryArchive);
            sb.Append("\\");
            sb.Append(fsId);
            sb.Append("\\");
            sb.Append(infoId);
            sb.Append("\\");
            sb.Append(documentName);
            return sb.ToString();
        }
        /// <summary>
        /// Retrieve the document history for a particular legacy document.
        /// </summary>
        /// <param name="documentId">The document id to retrieve history for</param>
        /// <returns>List of history details ordered by oldest to newest</returns>
        private List<LegacyDocHistoryInfo> GetLegacyHistories(int documentId)
        {
            // order this by oldest event to newest event
            string getHistories = "SELECT * FROM [archive_history_copy] WHERE [documentid] = " + documentId.ToString() +
                " ORDER BY operationtimestamp";
            // No catch here: a connection or cast failure reaches the per-document catch in
            // MigrateDocuments. Ascending timestamps matter because version numbers are assigned
            // in list order.
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                List<LegacyDocHistoryInfo> data = new List<LegacyDocHistoryInfo>();
                using (SqlCommand command = new SqlCommand(getHistories, conn))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        LegacyDocHistoryInfo info = new LegacyDocHistoryInfo();
                        info.InfoId = (int)reader["caseid"];
                        info.OperationType = (string)reader["operationtype"];
                        info.Version = (string)reader["version"];
                        info.DocumentId = (int)reader["documentid"];
                        info.UserId = (int)reader["userid"];
                        // Stored timestamps are decimals that DateTimeUtil.ToDateTime converts; a
                        // NULL in this or any other read column makes the cast throw.
                        info.OperationTimestamp = DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]);
                        info.Comment = (string)reader["comment"];
                        data.Add(info);
                    }
                }
                return data;
            }
        }
        /// <summary>
        /// Retrieve the document from the legacy archive_copy table.
        /// </summary>
        /// <param name="legacyDocId">The id of the document to retrieve</param>
        /// <returns>The document info if found, null otherwise.</returns>
        private LegacyDocumentInfo RetrieveLegacyDocument(int legacyDocId)
        {
            // No catch here either; the document loop handles failures. Returns null when no row
            // matches the id.
            string getDocument = "SELECT * FROM [archive_copy] WHERE [id] = " + legacyDocId.ToString();
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                LegacyDocumentInfo data = null;
                using (SqlCommand command = new SqlCommand(getDocument, conn))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        data = new LegacyDocumentInfo();
                        data.Id = (int)reader["id"];
                        data.Name = (string)reader["name"];
                        data.InfoId = (int)reader["caseid"];
                        data.LinkId = (int)reader["linkid"];
                        data.FolderId = (int)reader["folderid"];
                        data.Category = (string)reader["category"];
                        data.Created = DateTimeUtil.ToDateTime((decimal)reader["created"]);
                        data.Modified = DateTimeUtil.ToDateTime((decimal)reader["modified"]);
                        data.OwnerId = (int)reader["ownerid"];
                        data.OwnerMachine = (string)reader["ownermachine"];
                        data.Status = (int)reader["status"];
                        data.Version = (string)reader["version"];
                        data.Size = (long)reader["size"];
                        // FSID costs up to three extra queries per document, all run by GetFSID on
                        // its own connection.
                        data.FSID = GetFSID(data.InfoId);
                    }
                }
                return data;
            }
        }
        /// <summary>
        /// Gets the filesystem id that is linked to a particular case id.
        /// </summary>
        /// <param name="infoId">The infoid of the information to look for</param>
        /// <returns>An ID of > -1 that represents the client id that owns this case</returns>
        private int GetFSID(int infoId)
        {
            // get the fsid for this folder - the info id we have could be a case or could be an order
            try
            {
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    // The info id is tried as an open case, then as a client, then as a closed
                    // case. A case yields its clientid, a client id is returned as itself, and no
                    // match gives -1.
                    string checkForCaseInCasesTable = "SELECT [id], [clientid] FROM [cases] WHERE [id] = " + infoId.ToString();
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(checkForCaseInCasesTable, conn))
                    {
                        SqlDataReader reader = command.ExecuteReader();
                        // The reader is closed before the next command because a connection
                        // without multiple active result sets allows only one open reader.
                        if (reader.Read())
                        {
                            return (int)reader["clientid"];
                        }
                        else reader.Close();
                    }
                    //Check the client table
                    string checkForCaseInClientTable = "SELECT [id] FROM [client] WHERE [id] = " + infoId.ToString();
                    using (SqlCommand command = new SqlCommand(checkForCaseInClientTable, conn))
                    {
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            return infoId;
                        }
                        else reader.Close();
                    }
                    //Check in the closed cases
                    string checkInClosedCases = "SELECT [id], [clientid] FROM [closedcase] WHERE [id] = " + infoId.ToString();
                    using (SqlCommand command = new SqlCommand(checkInClosedCases, conn))
                    {
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            return (int)reader["clientid"];
                        }
                        else reader.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // Errors and a missing match both give -1, which MakeLegacyArchiveLocation then
                // uses as the path segment.
                return -1;
            }
            return -1;
        }
        /// <summary>
        /// Retrieve the list of all document ids in archive_copy.
        /// </summary>
        /// <returns>A list of all the legacy ids</returns>
        private List<int> GetLegacyDocumentIds()
        {
            // get the ids that were enlisted first for correct versioning
            #region Retrieve all document ids, their linked documents and their children.
            StringBuilder getIds = new StringBuilder();
            // The recursive query starts from documents with linkid 0 and repeatedly adds rows
            // whose linkid equals an id already found. Only documents whose chain of linkids
            // reaches a top-level document are returned, so one whose parent is absent from
            // archive_copy is never listed.
            getIds.Append(" WITH t1 (id, linkid) AS ( ");
            getIds.Append(" SELECT [id], [linkid] FROM [archive_copy] WHERE [linkid]=0 ");
            getIds.Append(" UNION ALL SELECT t2.id, t2.linkid FROM [archive_copy] AS t2, t1 WHERE t2.linkid= t1.id) ");
            getIds.Append(" SELECT id FROM t1 ");
            try
            {
                List<int> data = new List<int>();
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(getIds.ToString(), conn))
                    {
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            data.Add((int)reader["id"]);
                        }
                    }
                    return data;
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // An empty list makes the document loop run zero times, after which
                // MigrateDocuments still renames both copy tables.
                return new List<int>(0);
            }
            #endregion
        }
        #endregion
    }
}
