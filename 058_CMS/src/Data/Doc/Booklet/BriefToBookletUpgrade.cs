/*
 * Converts the rows of the legacy brief and brief_history tables into booklets, booklet contents
 * and BOOKLET_AUDIT rows. NeedUpgrade must run first: it reports whether the brief table exists
 * and adds the name and tag columns that GetAllBriefs later reads. PerformUpgrade creates the
 * audit table and loads every brief row grouped by case. It then hands each case to
 * ConvertBriefCase, which builds one booklet per brief name from a linked list of section headers
 * and documents. Both legacy tables are renamed at the end, so a later NeedUpgrade call finds no
 * brief table and returns false.
 */
namespace CMS.Data.Doc.Booklet
{
    using CMS.Business;
    using CMS.Business.Booklet;
    using CMS.Business.Case;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Folder;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;
    using log4net;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// One-time upgrade utility that converts the brief tables into booklets.
    /// </summary>
    class BriefToBookletUpgrade
    {

        /// <summary>
        /// Targets of the renames at the end of PerformUpgrade; once brief is renamed,
        /// VerifyTableExists(BRIEF_TABLE) fails and no further upgrade is reported.
        /// </summary>
        private const string BRIEF_TABLE = "brief";
        private const string BRIEF_OLD_TABLE = "brief_old";
        private const string BRIEF_HISTORY_TABLE = "brief_history";
        private const string BRIEF_HISTORY_OLD_TABLE = "brief_history_old";

        #region member variables
        /// <summary>
        /// Booklet name given to rows whose name is null or empty, so those rows and rows literally
        /// named "Default" end up in the same booklet.
        /// </summary>
        public static readonly string DEFAULT_BRIEF = "Default";
        /// <summary>
        /// Keys looked up in the tag string, whose entries have the form key:value separated by
        /// '|', e.g. "folder:\A\B|docName:report.pdf|".
        /// </summary>
        public static readonly string DOCUMENT_NAME_TAG = "docName";
        public static readonly string FOLDER_TAG = "folder";
        public static readonly string STRICT_ORDER_KEY = "cms.brief.order.strict";
        #endregion

        #region public methods

        /// <summary>
        /// Returns true whenever the brief table exists, even when this call had to add columns.
        /// The check also changes the schema, so calling it has side effects.
        /// </summary>
        public bool NeedUpgrade()
        {
            // To find out whether we need to perform upgrade, check to see whether the following conditions are met:
            // 1) check whether brief table exists, if not, no upgrade needed
            // 2) check whether column "name" preset in the brief table, if not, add this column.
            // 3) check whether column "tag" preset in the brief table, if not, add this column.

            bool bExists = SqlUtil.VerifyTableExists(BRIEF_TABLE);
            // Both ALTER statements add NOT NULL columns with an empty default, so existing rows
            // get '' and later map to the default booklet with no folder tag.
            if (bExists)
            {
                SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
                if (conn == null)
                    return false;
                SqlCommand command = new SqlCommand(null, conn);
                command.CommandText = "SELECT * FROM sysobjects WHERE name='brief'";
                // sp_columns returns one row per column of the table; ordinal 3 is the column
                // name.
                command.CommandText = "sp_columns brief";
                command.Connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                bool bHasName = false;
                while (reader.Read())
                {
                    // The reader and connection are closed before the ALTER below because command2
                    // reuses and reopens the same connection.
                    if (reader.GetString(3) == "name")
                    {
                        bHasName = true;
                        break;
                    }
                }
                reader.Close();
                command.Connection.Close();
                if (!bHasName)
                {
                    SqlCommand command2 = new SqlCommand(null, conn);
                    command2.CommandText = "ALTER TABLE brief ADD name [NVarChar](50) NOT NULL DEFAULT('')";
                    command2.Connection.Open();
                    command2.ExecuteNonQuery();
                    command2.Connection.Close();
                }

                // The column list is read a second time with the same command, reopening the
                // connection it closed above.
                bool bHasTag = false;
                command.CommandText = "sp_columns brief";
                command.Connection.Open();
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (reader.GetString(3) == "tag")
                    {
                        bHasTag = true;
                        break;
                    }
                }
                reader.Close();
                command.Connection.Close();
                if (!bHasTag)
                {
                    SqlCommand command2 = new SqlCommand(null, conn);
                    command2.CommandText = "ALTER TABLE [brief] ADD tag [NVarChar](500) NOT NULL DEFAULT('')";
                    command2.Connection.Open();
                    command2.ExecuteNonQuery();
                    command2.Connection.Close();
                }

            }
            // The value reflects only whether the table existed before any columns were added.
            return bExists;
        }

        /// <summary>
        /// Runs the full conversion; NeedUpgrade must have returned true, since GetAllBriefs casts
        /// the name and tag columns.
        /// </summary>
        public void PerformUpgrade()
        {
            CMSLogger.Logger.Info("Starting Brief -> Booklet upgrade");

            //Create the new audit table
            CreateAuditTable();

            //Get the content from the brief table
            Dictionary<int, List<BookletDocument>> caseBriefs = GetAllBriefs();

            //Iterate over each case
            foreach (int caseId in caseBriefs.Keys)
            {
                // A failure in one case is logged and the loop moves on. Booklets already created
                // for that case stay in place.
                try 
                {
                    CMSLogger.Logger.Info("...Converting Brief for case-" + caseId);
                    ConvertBriefCase(caseId, caseBriefs[caseId]);
                    CMSLogger.Logger.Info("...Finished converting Brief for case-" + caseId);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to convert brief case " + caseId, e);
                }
            }
            
            // The renames run even when some cases failed, so rows of failed cases remain only in
            // brief_old and brief_history_old.
            SqlUtil.RenameTable(BRIEF_TABLE, BRIEF_OLD_TABLE);
            SqlUtil.RenameTable(BRIEF_HISTORY_TABLE, BRIEF_HISTORY_OLD_TABLE);

            CMSLogger.Logger.Info("Finished Brief -> Booklet upgrade.");

        }

        #endregion

        #region helper methods

        /// <summary>
        /// Returns early when BOOKLET_AUDIT already exists, so running the upgrade again does not
        /// fail here.
        /// </summary>
        private void CreateAuditTable()
        {
            bool bExists = SqlUtil.VerifyTableExists("BOOKLET_AUDIT");
            if (bExists)
            {
                //Table already exists, do nothing
                return;
            }

            // Columns match the INSERT in CreateNewAuditLog: id from the audit uid generator,
            // id_fk the booklet id, and note and addinfo always written as empty strings.
            string cmdText = "CREATE TABLE [BOOKLET_AUDIT] ([id] [int] PRIMARY KEY NOT NULL default(-1),[id_fk] [int] NOT NULL, [user_id_fk] [int] NOT NULL, [timestamp] [decimal](18, 0) NOT NULL,[operation] [NVarChar](50) NOT NULL, [note] [NVarChar](200) NOT NULL, [addinfo] [NVarChar](200) NOT NULL)";
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = cmdText;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the Brief table and returns a dictionary of caseid to BookletDocument list with the relevant information for it.
        /// The BookletDocument list contains the brief name, the IDocumentInfo, the order and the tag
        /// </summary>
        /// <returns>The caseId to BookletDocument list mapping</returns>
        private Dictionary<int, List<BookletDocument>> GetAllBriefs()
        {
            // Every brief row is loaded at once, keyed by caseid.
            Dictionary<int, List<BookletDocument>> result = new Dictionary<int,List<BookletDocument>>();
             
            using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("SELECT * FROM brief", conn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each column is cast directly, so a NULL in caseid, archiveid,
                        // ordernumber, name or tag throws InvalidCastException and aborts the
                        // whole read.
                        int id = (int)reader["caseid"];

                        // The case entry is created before the document lookup. A case whose
                        // documents are all missing still appears, with an empty list, and
                        // ConvertBriefCase then creates no booklet for it.
                        if (!result.ContainsKey(id))
                        {
                            result[id] = new List<BookletDocument>();
                        }

                        List<BookletDocument> caseBooklets = result[id];

                        BookletDocument bDocInfo = new BookletDocument();

                        List<int> documentIdList = new List<int>();
                        // Documents are looked up one id at a time, and a row is kept only when
                        // exactly one document comes back.
                        documentIdList.Add((int)reader["archiveid"]);

                        List<IDocumentInfo> infoList = DocumentDataTierManager.Instance.Get(documentIdList, false, null);
                        if (infoList.Count != 1)
                        {
                            // Skip documents that cannot be found
                            continue;
                        }
                                                
                        bDocInfo.Document = infoList[0];
                        // Order is carried over so ConvertBriefCase can sort on it; -1 in the
                        // first row of a brief disables sorting for that whole brief.
                        bDocInfo.Order = (int)reader["ordernumber"];
                        bDocInfo.Name = (string)reader["name"];
                        bDocInfo.Tag = (string)reader["tag"];

                        // Add document
                        caseBooklets.Add(bDocInfo);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the history rows of one case and caches them per instance in _caseIdToAuditList.
        /// Every booklet created for the same case receives the same full list, fetched from the
        /// database only once.
        /// </summary>
        private List<BookletAudit> GetAuditLog(int caseId)
        {
            // Use the cache if possible
            if (_caseIdToAuditList.ContainsKey(caseId))
            {
                return _caseIdToAuditList[caseId];
            }

            // Only user, timestamp and operation type are copied; the new audit rows get empty
            // note and addinfo.
            List<BookletAudit> result = new List<BookletAudit>();

            using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("SELECT * FROM [brief_history] WHERE [caseid]=" + caseId, conn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        BookletAudit bookletInfo = new BookletAudit();

                        bookletInfo.UserId = (int) reader["userid"];
                        bookletInfo.Timestamp = (decimal)reader["operationtimestamp"];
                        bookletInfo.OpType = (string) reader["operationtype"];

                        result.Add(bookletInfo);
                    }
                }
            }                                 

            //Store in cache
            _caseIdToAuditList[caseId] = result;            

            return result;
        }

        /// <summary>
        /// Writes one INSERT per history entry on a single open connection, each with a fresh id
        /// from the "audit" uid generator and id_fk set to the booklet id. caseId is not used in
        /// the statement.
        /// </summary>
        public void CreateNewAuditLog(int caseId, int bookletId, List<BookletAudit> bAuditList)
        {
            // Copy over the data
            using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open(); 
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;

                    foreach (BookletAudit bInfo in bAuditList)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("INSERT INTO [");
                        sb.Append("BOOKLET_AUDIT");
                        sb.Append("]");
                        sb.Append(" ([id], [id_fk], [user_id_fk], [timestamp], [operation], [note], [addinfo]) VALUES (");
                        // Each row takes the next value from the generator, so ids come from that
                        // generator rather than from the column default of -1.
                        sb.Append(UidGenerater.GetInstance("audit").Next);
                        sb.Append(",");
                        sb.Append(bookletId);
                        sb.Append(",");
                        sb.Append(bInfo.UserId);
                        sb.Append(",");
                        sb.Append(bInfo.Timestamp);
                        sb.Append(",@operation,'','')");

                        cmd.CommandText = sb.ToString();
                        // The parameter collection is cleared on each pass; otherwise AddWithValue
                        // would add a second @operation to the reused command. A null OpType is
                        // stored as DBNull.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@operation", (object)bInfo.OpType ?? DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Groups one case's documents by brief name, then for each name: optional sort, building
        /// of the section/document list, creation of the booklet and its contents, and copying of
        /// the case's audit history.
        /// </summary>
        private void ConvertBriefCase(int caseId, List<BookletDocument> bookletDocList)
        {            
            // Example: names "", "Trial" and "" give two booklets, "Default" with two documents
            // and "Trial" with one.
            Dictionary<string, List<BookletDocument>> briefNameToContent = new Dictionary<string, List<BookletDocument>>();

            //Split the content by briefs name
            foreach (BookletDocument bookletDoc in bookletDocList)
            {
                string bookletName = bookletDoc.Name;

                //If this is the default booklet, set a default name
                if (string.IsNullOrEmpty(bookletName))
                {
                    bookletName = DEFAULT_BRIEF;
                }

                if (!briefNameToContent.ContainsKey(bookletName))
                {
                    briefNameToContent[bookletName] = new List<BookletDocument>();
                }
                List<BookletDocument> briefContent = briefNameToContent[bookletName];
                briefContent.Add(bookletDoc);
            }

            //Create a booklet for each booklet name            
            foreach (string briefName in briefNameToContent.Keys)
            {                              
                List<BookletDocument> briefContent = briefNameToContent[briefName];
                //Sort by order when order information is present
                if (briefContent.Count > 0 && briefContent[0].Order != -1)
                {
                    // BookletComparer sorts ascending by Order. List.Sort is not stable, so
                    // documents with equal Order may swap places.
                    briefContent.Sort(new BookletComparer());
                }

                // Process
                LinkedList<IBookletContent> cases = ProcessUnordered(briefContent);

                //Create the booklet
                IBooklet tempBooklet = new BookletImpl();
                tempBooklet.InfoId = caseId;
                tempBooklet.Name = briefName;
                // The booklet must exist before its contents, because CreateBookletContent needs
                // the returned id.
                int bookletId  = BookletDataTier.Instance.CreateBooklet(tempBooklet);
                CMSLogger.Logger.Info("......Created booklet-" + bookletId);
                
                // Order is renumbered 1..n over sections and documents together in linked-list
                // order, replacing the document orders read from the brief table. For example,
                // [\A, doc1, \A\B, doc2] get 1, 2, 3, 4.
                int order = 1;
                foreach (IBookletContent content in cases)
                {
                    content.Order = order++;
                    BookletDataTier.Instance.CreateBookletContent(bookletId, content);
                }
                
                CMSLogger.Logger.Info("......Created booklet content (" + cases.Count + ")");

                // The audit list comes from the per-case cache, so a case with three briefs writes
                // its history three times, once per booklet.
                List<BookletAudit> auditList = GetAuditLog(caseId);
                CreateNewAuditLog(caseId, bookletId, auditList);                

                CMSLogger.Logger.Info("......Copied Audit log"+ bookletId);
            }
        }

        /// <summary>
        /// Returns the name of the first entry of the folder path for folderId. When there is no
        /// path or the lookup throws (the error is logged), it returns an empty string.
        /// </summary>
        public static string GetDocumentCategory(int folderId)
        {
            try
            {
                List<IFolderInfo> templist = DocumentFolderDataTierManager.Instance.GetFolderPath(folderId);
                if (templist != null && templist.Count > 0)
                {
                    return templist[0].Name;
                }

                return string.Empty;
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the flat, ordered list of a booklet: Section nodes carry a Level for nesting, and
        /// each document follows its section at Level + 1.
        /// </summary>
        private LinkedList<IBookletContent> ProcessUnordered(List<BookletDocument> briefDocList)
        {
            LinkedList<IBookletContent> contents = new LinkedList<IBookletContent>();
            // Keyed by the accumulated path such as "\A\B". This lets both passes find the same
            // header object for a path.
            Dictionary<string, IBookletContent> folderPath2HeaderContentDict = new Dictionary<string, IBookletContent>();
            
            // Do two passes over the list to "make it sane"
            foreach (BookletDocument briefDocInfo in briefDocList)
            {
                // First pass: create every section header before any document is inserted.
                // GetLastSection relies on the list holding only sections, so new sibling sections
                // land after the existing subsections of their parent and are not split by
                // documents.
                GetHeader(briefDocInfo, folderPath2HeaderContentDict, contents);
            }

            foreach (BookletDocument briefDocInfo in briefDocList)
            {
                // Second pass: each path is already in the dictionary, so GetHeader only returns
                // the existing deepest header and adds nothing.
                IBookletContent header = GetHeader(briefDocInfo, folderPath2HeaderContentDict, contents);
                if (header == null)
                {
                    continue;
                }
                
                BookletContentImpl document = new BookletContentImpl(BookletContentType.Document);
                document.Name = GetDocumentNameFromTag(briefDocInfo.Tag, briefDocInfo.Document.Name);
                
                //Load by reference, set the doc id accordingly
                document.DocId = briefDocInfo.Document.ID;

                // Example: tag folder "\A\B" gives header \A\B at level 2, so the document gets
                // level 3.
                document.Level = header.Level + 1;
                // Find is a linear search by reference on the header object.
                LinkedListNode<IBookletContent> node = contents.Find(header);
                LinkedListNode<IBookletContent> lastDocOfParent = GetLastDoc(node);
                // Inserting after the last document under the header places the new document after
                // its earlier siblings and before the next section. Documents therefore keep the
                // order of briefDocList.
                contents.AddAfter(lastDocOfParent, document);                
            }

            return contents;
        }

        /// <summary>
        /// Walks forward from a header past every non-section node and stops before the next
        /// Section of any level or at the list end. With [\A, d1, d2, \A\B] and parent \A it
        /// returns d2.
        /// </summary>
        private LinkedListNode<IBookletContent> GetLastDoc(LinkedListNode<IBookletContent> parent)
        {
            LinkedListNode<IBookletContent> result = parent;
            while (true)
            {
                if (result.Next == null)
                {
                    return result;
                }
                else if (result.Next.Value.Type == BookletContentType.Section)
                {
                    return result;
                }

                result = result.Next;
            }
        }

        /// <summary>
        /// Walks forward past consecutive Sections deeper than parent and stops before a document
        /// or a section at the parent's level or shallower. With [\A(1), \A\B(2), \C(1)] and parent
        /// \A it returns \A\B, so a new \A\D goes before \C.
        /// </summary>
        private LinkedListNode<IBookletContent> GetLastSection(LinkedListNode<IBookletContent> parent)
        {
            LinkedListNode<IBookletContent> result = parent;
            while (true)
            {
                if (result.Next == null)
                {
                    return result;
                }
                else if (result.Next.Value.Type != BookletContentType.Section || result.Next.Value.Level < parent.Value.Level+1)
                {
                    return result;
                }

                result = result.Next;
            }
        }

        /// <summary>
        /// Gets the "header" for bDoc. This attempts to make sure a Doc has its "unique" header...
        /// This will only handle a Whole folder path increase, not one folder at the time performing duplicate checks.
        /// </summary>
        /// <param name="bDoc">Document to get header for</param>
        /// <param name="folderPathToContentDict">Map folder path -> IBookletContent</param>
        /// <param name="contentList">List to modify...</param>
        /// <returns>Resulting header</returns>
        private IBookletContent GetHeader(BookletDocument bDoc, Dictionary<string, IBookletContent> folderPathToContentDict, LinkedList<IBookletContent> contentList)
        {           
            // Returns the deepest header of the document's folder path, creating any missing
            // headers along the way.
            IBookletContent lastTopHeader = null; // By not starting with header the Doc can be added unsorted to the "top"...
            List<string> folders = GetFoldersFromTag(bDoc.Tag); // Get full folder path in doc
            if (folders.Count == 0) // Get folder path from real folder when the tag holds none
            {
                // GetDocumentCategory may return an empty string, which still gives a section with
                // an empty name at path "\". All documents without a folder tag whose category is
                // empty share that section.
                folders.Add(GetDocumentCategory(bDoc.Document.FolderID));
            }

            string pathBuilder = String.Empty;
            // level follows the position in the path (first folder 1, second 2, ...), whether the
            // header is reused or newly created.
            int level = 1;

            // Check existing "Brief Content", create child nodes
            foreach (string folder in folders)
            {
                // Example: folders A, B build "\A" and then "\A\B". The same folder name under
                // different parents therefore gets separate headers.
                pathBuilder += "\\" + folder;
                if (folderPathToContentDict.ContainsKey(pathBuilder))
                {
                    lastTopHeader = folderPathToContentDict[pathBuilder];
                    level++; //also increase otherwise duplicate fp entries in doc will mess up badly...
                    continue;
                }

                BookletContentImpl header = new BookletContentImpl(BookletContentType.Section);
                header.Name = folder;
                header.Level = level++;
                folderPathToContentDict[pathBuilder] = header;
                
                // A new nested header goes after the existing subsections of its parent, using
                // GetLastSection.
                if (lastTopHeader != null) // nested data
                {
                    LinkedListNode<IBookletContent> node = contentList.Find(lastTopHeader);
                    LinkedListNode<IBookletContent> lastTopHeaderSection = GetLastSection(node);
                    contentList.AddAfter(lastTopHeaderSection, header);
                }
                else
                {
                    // A top-level header that is new goes to the end of the list, so top sections
                    // keep the order of first appearance.
                    contentList.AddLast(header);
                }

                lastTopHeader = header;
            }
            
            return lastTopHeader;
        }

        private void AddBriefDocument(BookletDocument briefDocInfo, List<IBookletContent> contentList)
        {            
            try
            {   
                List<string> folders = GetFoldersFromTag(briefDocInfo.Tag);

                // if folders are empty and briefDocInfo.Tag == String.empty, just return category.
                if (folders.Count == 0 && briefDocInfo.Tag == String.Empty)
                {
                    string category = GetDocumentCategory(briefDocInfo.Document.FolderID);
                    folders.Add(category);
                }
                
                for (int i = 0; i < folders.Count; i++)
                {
                    string folderPath = GetFolderPath(briefDocInfo.Tag);
                    folderPath = FormatFolderPath(folderPath, folders[i]);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Cuts folderPath at the first occurrence of folderName and normalizes it to a leading
        /// backslash with no trailing one. Example: "A\B\C" with "B" gives "A\", then "\A\", then
        /// "\A". On an exception it returns the path as modified so far.
        /// </summary>
        private string FormatFolderPath(string folderPath, string folderName)
        {
            try
            {
                // An empty folderName matches at index 0 and empties the whole path.
                if (folderPath.Contains(folderName))
                {
                    int index = folderPath.IndexOf(folderName);
                    folderPath = folderPath.Remove(index);
                }

                if (!string.IsNullOrEmpty(folderPath))
                {
                    // A leading backslash is added only to non-empty paths, so an empty result
                    // stays empty.
                    if (folderPath.Length >= 1 && folderPath.Substring(0,1) != "\\")
                    {
                        folderPath = folderPath.Insert(0, "\\");
                    }
                }
                // Only one trailing backslash is removed; "\" alone becomes "".
                if (folderPath.Length>=1 && folderPath.Substring(folderPath.Length-1, 1) == "\\")
                {
                    folderPath = folderPath.Remove(folderPath.Length-1);
                }

                return folderPath;
            }
            catch (Exception)
            {
                return folderPath;
            }
        }

        /// <summary>
        /// Sorts the passed list of Brief documents
        /// </summary>
        /// <param name="briefDocuments">List of Brief documents</param>
        /// <param name="infoDes">IDDInfoDescriptor that describes the case</param>
        /// <param name="title">Title of the Brief to sort (e.g. Brief of Collection)</param>
        /// <returns>The sorted list</returns>
        private static ArrayList SortBriefDocuments(ArrayList briefDocuments, IDDInfoDescriptor infoDes, string title)
        {
            // Sorts the ArrayList in place with a BriefDocumentComparer built from the case
            // profiles and the plural title, e.g. "Brief" becomes "Briefs", and returns the same
            // list.
            string[] caseProfiles = CaseProfileHelper.GetCaseProfile(infoDes);
            briefDocuments.Sort(new BriefDocumentComparer(caseProfiles, title + "s"));

            return briefDocuments;
        }

        /// <summary>
        /// Appends "tagKey:text|" to tag, or removes the first entry with that key and appends the
        /// new value at the end. Example: tag "a:1|b:2|" with key "a" and text "3" gives
        /// "b:2|a:3|".
        /// </summary>
        private static string AddToTag(string text, string tag, string tagKey)
        {
            //add "tagKey:text" to tag. if there is an existing tagKey, replace it.
            string[] tags = tag.Split('|');
            foreach (string round in tags)
            {
                if (round.Split(':').Length != 2)
                    continue;
                string tempkey = round.Split(':')[0];
                
                if (tempkey == tagKey)
                {
                    // The separating '|' after the old entry is removed too when present, so no
                    // empty "||" is left behind.
                    int removeCount = round.Length;
                    int endpos = tag.IndexOf(round) + round.Length;
                    if (tag.Length >= endpos + 1)
                    {
                        string temp = tag.Substring(endpos, 1);
                        if(!string.IsNullOrEmpty(temp)
                            && string.Compare(temp, "|") == 0)
                        {
                            removeCount += 1;
                        }
                    }
                    // The removal uses the first textual occurrence of the entry in tag.
                    tag = tag.Remove(tag.IndexOf(round), removeCount);
                    tag = tag.Insert(tag.Length, tempkey + ":" + text + "|");
                    return tag;
                }
            }
            tag = tag.Insert(tag.Length, tagKey + ":" + text + "|");
            return tag;
        }

        /// <summary>
        /// Returns the docName value from the tag without its extension, e.g. "docName:report.pdf"
        /// gives "report". Otherwise it falls back to documentName without its extension.
        /// </summary>
        private static string GetDocumentNameFromTag(string tag, string documentName)
        {
            try
            {
                // A null tag throws here; the exception is swallowed and the fallback below is
                // used.
                string[] tags = tag.Split('|');
                foreach (string round in tags)
                {
                    if (round.Split(':').Length != 2)
                        continue;

                    string tempkey = round.Split(':')[0];

                    if (tempkey == DOCUMENT_NAME_TAG)
                    {
                        // Entries must split into exactly two parts on ':', so a value that itself
                        // contains ':' is skipped.
                        return System.IO.Path.GetFileNameWithoutExtension(round.Split(':')[1]);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Path.GetFileNameWithoutExtension also strips any directory part of the stored
            // document name.
            return System.IO.Path.GetFileNameWithoutExtension(documentName);
        }

        /// <summary>
        /// Collects the non-empty backslash-separated parts of every folder entry in tag, in order.
        /// Example: "folder:\A\B|docName:x.pdf|" gives [A, B]. No folder entry gives an empty list,
        /// and GetHeader then uses the category instead.
        /// </summary>
        private static List<string> GetFoldersFromTag(string tag)
        {
            List<string> folders = new List<string>();
            string[] tags = tag.Split('|');
            foreach (string round in tags)
            {
                // Entries such as the trailing empty string after the last '|', or "folder:C:\x"
                // with two colons, do not split into two parts and are ignored.
                if (round.Split(':').Length != 2)
                    continue;

                string tempkey = round.Split(':')[0];

                if (tempkey == FOLDER_TAG)
                {
                    // Several folder entries in one tag are concatenated into a single path.
                    string folderPath = round.Split(':')[1];
                    string[] tempPath = folderPath.Split('\\');
                    foreach (string temp in tempPath)
                    {
                        if (!string.IsNullOrEmpty(temp))
                        {
                            folders.Add(temp);
                        }
                    }
                }
            }
            return folders;
        }

        /// <summary>
        /// Returns the first folder value with leading backslashes removed, e.g. "folder:\A\B"
        /// gives "A\B", or an empty string when there is none.
        /// </summary>
        private static string GetFolderPath(string tag)
        {
            string folderPath = String.Empty;
            string[] tags = tag.Split('|');
            foreach (string round in tags)
            {
                if (round.Split(':').Length != 2)
                    continue;

                string tempkey = round.Split(':')[0];

                if (tempkey == FOLDER_TAG)
                {
                    string tempFolderPath = round.Split(':')[1];
                    return tempFolderPath.TrimStart('\\');
                }
            }

            return folderPath.TrimStart('\\');
        }

        #endregion        

        #region member variable

        /// <summary>
        /// Per-instance cache of brief_history rows by case. It lives as long as this object, so
        /// one instance should cover a single PerformUpgrade run to reflect the current table.
        /// </summary>
        private Dictionary<int, List<BookletAudit>> _caseIdToAuditList = new Dictionary<int, List<BookletAudit>>();

        #endregion
    }

    /// <summary>
    /// Orders BookletDocument by ascending Order for ConvertBriefCase.
    /// </summary>
    class BookletComparer : IComparer<BookletDocument>
    {
         public int Compare(BookletDocument x, BookletDocument y)
         {
             // A null x sorts first even when y is also null; two non-null items with equal Order
             // compare as 0.
             if (x == null)
                 return -1;
             else if (y == null)
                 return 1;
             else if (x.Order < y.Order)
             {
                 return -1;
             }
             else if (x.Order > y.Order)
             {
                 return 1;
             }

             return 0;
         }

    }    
}
