using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Business.Precedent;
using CMS.Business.Relations;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Data;
using CMS.Data.Case;
using CMS.Data.Client;
using CMS.Data.Precedent;
using CMS.Data.Relations;
using CMS.DataDriven;
using CMS.DD.Case.Report.Shared;
using CMS.Util;
using Lucene.Net.Search;
using Microsoft.SqlServer.Server;

namespace CMS.Business.DataDriven.Persistence
{
    /**
     * Methods for working with the cnm_case and cnm_<dd_case_name> tables in the Database
     */
    public class DataDrivenCasePersistenceSession : ADataDrivenPersistence, ICaseDataSession
    {
        #region Singleton Boilerplate

        /// <summary>
        /// The single instance is built when the class is first touched, so the constructor's table
        /// check runs then; if it throws, the type initializer fails and every later use of
        /// Instance throws TypeInitializationException.
        /// </summary>
        private static DataDrivenCasePersistenceSession instance = new DataDrivenCasePersistenceSession();
        
		/// <summary>
		/// The relation table has no key or unique constraint, so the same parent and child pair
		/// can be stored more than once.
		/// </summary>
		private const string CREATE_RELATION_TABLE_SQL     = "CREATE TABLE parent_child_relation (parent int not null, child int not null)";
        /// <summary>
        /// The ids are put straight into the text with string.Format; both are ints, so only digits
        /// and a minus sign can appear.
        /// </summary>
        private const string ADD_RELATION_SQL              = "INSERT INTO parent_child_relation (parent, child) VALUES ({0}, {1})";
        /// <summary>
        /// The child id is appended at the end of this text, so it must stay the last part of the
        /// statement.
        /// </summary>
        private const string REMOVE_RELATION_SQL           = "DELETE FROM parent_child_relation WHERE child=";
        private const string RELATION_TABLE_NAME           = "parent_child_relation";
        private const string GET_ALL_PARENT_CHILD_RELATIONS_SQL = "SELECT * from parent_child_relation";

        /**
         * Returns a DataDrivenCasePersistenceSession.
         * If no DataDrivenCasePersistenceSession currently exists, one will be made.
         * @return - an instance of DataDrivenCasePersistenceSession
         */
        public static DataDrivenCasePersistenceSession Instance
        {
            get { return instance; }
        }

        /**
         * Used for tagging hooks in the add, delete, and update transactions
         */
        private enum DataDrivenHooks
        {
            Create = 1,
            Update = 2,
            Delete = 3
        }

        /**
         * Private constructor override
         */
        private DataDrivenCasePersistenceSession()
        {
            //Validate table existence
            if (!ValidateTableExists(RELATION_TABLE_NAME)) //If validation fails
            {
                // - try to create one, throw an exception if creation was unsuccessfull
                if (!CreateRelationshipTable()) // If validation fails
                {
                    // Reached only when the table was missing and could not be created; the
                    // exception escapes the static initializer described above.
                    throw new CMS.Business.Exceptions.CMSException("Failed to add relationship due to failure to create database relation table");
                }

            }
        }

        #endregion

        #region ICaseDataSession Methods

        /**
         * Gets all the Case Contact Ids in the database
         * @return an ArrayList filled wiith ClientInfos
         */
        public ArrayList FindCaseContactIDs()
        {
            //Get CaseInfos having entries on case_contact table
            string CASEINFO_CONTACT = @"SELECT [id] from [CASES] where [id] IN (SELECT [caseid] FROM [case_contact])";

            // Stays empty when the query fails, because every error is logged and swallowed below;
            // callers cannot tell a failure from no matching cases.
            ArrayList caseIds = new ArrayList();
            SqlCommand selectWithCaseContactCommand = null;
            SqlConnection selectNotesConnection = ConnectionManager.GetInstance().MakeSqlConnection();

            try
            {
                selectNotesConnection.Open(); //CNM Connection
                selectWithCaseContactCommand = new SqlCommand(String.Empty, selectNotesConnection);
                selectWithCaseContactCommand.CommandText = CASEINFO_CONTACT;
                // The reader is not in a using block; if Read throws, it stays open until the
                // connection is closed in finally.
                SqlDataReader reader = selectWithCaseContactCommand.ExecuteReader();
                while (reader.Read())
                {
                    int id = (int)reader["id"];                    
                    caseIds.Add(id);
                }
                reader.Close();
            }
            catch (SqlException ex)
            {
                CMSLogger.Logger.Error("Failed to find case contact ids", ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to find case contact ids", ex);
            }
            finally
            {
                if (selectWithCaseContactCommand != null)
                {
                    selectWithCaseContactCommand.Dispose();
                }
                // The connection is closed only when it is open, so a failed Open leaves nothing
                // to close.
                if (selectNotesConnection.State == System.Data.ConnectionState.Open)
                {
                    selectNotesConnection.Close();
                }
            }
            return caseIds;
        }

        /**
         * Creates DataDriven Info by modifiying CaseInfo obtained from Cnm_Cases table
         * This modified info is added to the database tables corresponding to the custom DataDriven fields
         * @param casInfo - ICaseInfo interface holding CaseInfo details
         * @param sessionInfo - IUserInfo required for Trigger functionalities
         * @return ICaseInfo - returns casInfo itself
         */
        public ICaseInfo Create(ICaseInfo caseInfo, IUserInfo userInfo)
        {
            //Log creation on TL
            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence Create", caseInfo);

            // Every error is logged and thrown again. "throw exp" resets the stack trace to this
            // method, unlike the bare "throw" used in Delete.
            try
            {
                // Both casts must succeed; any ICaseInfo that is not a DataDrivenCaseInfo gives
                // null and writes nothing.
                IDataDrivenInfo ddInfo = caseInfo as IDataDrivenInfo;
                DataDrivenCaseInfo ddcInfo = caseInfo as DataDrivenCaseInfo;

                //Check if caseInfo is not null
                if (ddInfo == null || ddcInfo == null)
                {
                    return null;
                }

                //Generic SQL generate from CNM_CASES is obtained on case_info
                DataDrivenEntityPersistence.Instance.Create(ddInfo.Model, ref ddInfo);

                //Create the case_contact entries
                //case_contact is model: Name = role:case_contact/category:{}/instance:{}
                ArrayList containerAttributes = GetTaggedAttributes("hasContacts", true.ToString(), ddcInfo);
                
                // The generic case row has to be written first, because ddcInfo.ID is used as the
                // case id for the case_contact rows.
                for(int i = 0; i < containerAttributes.Count; i++)
                {
                    IDataDrivenAttribute attribute = (IDataDrivenAttribute)containerAttributes[i];
                    //The name i.e role of container is named after its relation 
                    string relation = attribute.Model.Attributes["relation"];

                    //Check if there are no Additional Contacts attribute available 
                    //This signifies no additional contacts attribute present in a a model that hasNoContacts=false
                    if (!ddcInfo.AdditionalContacts.ContainsKey(relation))
                    {
                        // A relation that is tagged on the model but missing from
                        // AdditionalContacts is skipped, not treated as an empty list.
                        continue;
                    }

                    List<IDataDrivenInfo> contactList = ddcInfo.AdditionalContacts[relation];
                    
                    if (contactList == null)
                    {
                        continue;
                    }

                    for (int id = 0; id < contactList.Count; id++)
                    {
                        IDataDrivenInfo contact = contactList[id];
                        //Get code Attribute
                        IDataDrivenAttribute nameAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.REFERENCE, contact);
                        // A missing reference or comment attribute, or a null value, is stored as
                        // an empty string, never as null.
                        string code = (nameAttribute != null && nameAttribute.Value != null) ? Convert.ToString(nameAttribute.Value) : String.Empty;

                        nameAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.COMMENT, contact);
                        string comment = (nameAttribute != null && nameAttribute.Value != null) ? Convert.ToString(nameAttribute.Value) : String.Empty;
                        CaseContactSqlDataSession.Instance.Create(ddcInfo.ID, contact.ID, relation, code, comment);
                    }
                }

                // Third parties are saved last, after the case id is known, and only their own
                // rows are written.
                SaveThirdParties(ref ddcInfo);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to create dd case in database", exp);
                // No earlier step is undone, so a failure partway through can leave the case row
                // saved without some contacts or third parties.
                throw exp;
            }

            return caseInfo;
        }

        /**
         * Updates DataDriven Info by modifiying CaseInfo obtained from Cnm_Cases table
         * This modified info is added to the database tables corresponding to the custom DataDriven fields
         * @param casInfo - ICaseInfo interface holding CaseInfo details
         * @param sessionInfo - IUserInfo required for Trigger functionalities
         */
        /// <summary>
        /// A report reads the generic case tables, so the case data session makes it.
        /// </summary>
        public ICaseReportQueryResult CreateCaseReport(ICaseReportDataQuery dataQuery)
        {
            return CaseDataSession.Instance.CreateCaseReport(dataQuery);
        }

        public void Update(ref ICaseInfo caseInfo)
        {
            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence Update", caseInfo);

            try
            {
                IDataDrivenInfo info = caseInfo as IDataDrivenInfo;
                DataDrivenCaseInfo ddcInfo = info as DataDrivenCaseInfo;

                // Non-data-driven cases are ignored silently.
                if (info == null || ddcInfo == null)
                {
                    return;
                }

                //Get all attributes that have contacts
                ArrayList containerAttributes = GetTaggedAttributes("hasContacts", true.ToString(), ddcInfo);

                //Delete all contact under case
                for (int i = 0; i < containerAttributes.Count; i++)
                {
                    // Every tagged relation is cleared, even one with no entry in
                    // AdditionalContacts, so such relations end up with no contacts after Update.
                    IDataDrivenAttribute attribute = (IDataDrivenAttribute)containerAttributes[i];
                    //Contact Role in case_contact is "case" for all
                    string relation = attribute.Model.Attributes["relation"];
                    //No Case Object is changed
                    //There is no deletion of Client Relation, because it would default
                    //or occur in the editor workflow
                    CaseContactSqlDataSession.Instance.Delete(caseInfo.ID, relation);
                }

                // Delete existing Thirdparties
                PurgeThirdParties(ddcInfo);
                //Updates the entry of Case generically
                DataDrivenEntityPersistence.Instance.Update(info.Model, ref info);

                //Create the case_contact entries
                //case_contact is model: Name = role:case_contact/category:{}/instance:{}
                for (int i = 0; i < containerAttributes.Count; i++)
                {
                    // The relation list was taken before the update, so the deletes and inserts
                    // use the same set of relations.
                    IDataDrivenAttribute attribute = (IDataDrivenAttribute)containerAttributes[i];
                    //The name i.e role of container is attribute name
                    string relation = attribute.Model.Attributes["relation"];

                    //Check if there are no Additional Contacts attribute available 
                    //This signifies no additional contacts attribute present in a a model that hasNoContacts=false
                    if (!ddcInfo.AdditionalContacts.ContainsKey(relation))
                    {
                        continue;
                    }

                    // Unlike Create, there is no null check here; a null list for a present key
                    // throws NullReferenceException, which is logged and thrown again.
                    List<IDataDrivenInfo> contactList = ddcInfo.AdditionalContacts[relation];

                    for (int id = 0; id < contactList.Count; id++)
                    {
                        IDataDrivenInfo contact = contactList[id];

                        //Get code Attribute
                        IDataDrivenAttribute codeAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.REFERENCE, contact);
                        string code = (codeAttribute != null && codeAttribute.Value != null) ? Convert.ToString(codeAttribute.Value) : String.Empty;

                        codeAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.COMMENT, contact);
                        string comment = (codeAttribute != null && codeAttribute.Value != null) ? Convert.ToString(codeAttribute.Value) : String.Empty;

                        CaseContactSqlDataSession.Instance.Create(info.ID, contact.ID, relation, code, comment);
                    }
                }

                //Do a lot of work, create the associated records for third parties that don't get updated via the workflow
                SaveThirdParties(ref ddcInfo);

            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to update dd case in database", exp);
                throw exp;
            }
        }

        /**
         * Updates a closed DataDriven Case
         * @param case Info - ICaseInfo interface holding CaseInfo details
         */
        public void UpdateClosedCase(ref ICaseInfo caseInfo)
        {
            try
            {
                // Passed straight to the generic case session; the data-driven table is not
                // touched.
                CaseDataSession.Instance.UpdateClosedCase(ref caseInfo);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to update dd case in database", exp);
                throw;
            }
        }

        /**
         * Deletes the case entry on the database
         * @param caseID - case id of the case to be deleted
         */
        public void Delete(int caseID)
        {
            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence Delete", caseID, KnownDataDrivenEntities.CASE);

            try
            {
                // Deleted cases are not found, so deleting a case that is already deleted or has
                // no data-driven row returns quietly.
                CaseInfo cInfo = FindByPrimaryKey(caseID, false);
                //Find will only find ddCaseInfo
                DataDrivenCaseInfo ddcInfo = cInfo as DataDrivenCaseInfo;

                if (ddcInfo == null)
                {
                    return;
                }

                // Execute any delete commands that are attached to the associated model
                ExecuteCommands(ddcInfo, ddcInfo.DeleteCommands);

                //Relations to the Case are not deleted
                //They should be explicitly deleted for eg just as cnm_note is deleted when task is deleted

                // Again, this is hard coded because of the fact that  client relation is a special relation.
                // Remember the CaseClientSqlDataSession only takes a caseID parameter, not a relation
                CaseContactSqlDataSession.Instance.Delete(ddcInfo.ID, ClientConstants.CLIENT);

                //Delete all other case_contacts
                ArrayList containerAttributes = GetTaggedAttributes("hasContacts", true.ToString(), ddcInfo);
                
                for(int i = 0; i < containerAttributes.Count; i++)
                {
                    IDataDrivenAttribute attribute = (IDataDrivenAttribute)containerAttributes[i];

                    //The name i.e role of container is attribute name
                    string relation = attribute.Model.Attributes["relation"];

                    //Check if there are no Additional Contacts attribute available 
                    //This signifies no additional contacts attribute present in a a model that hasNoContacts=false
                    if (!ddcInfo.AdditionalContacts.ContainsKey(relation))
                    {
                        continue;
                    }

                    //No Case Object is changed  
                    CaseContactSqlDataSession.Instance.Delete(ddcInfo.ID, relation);
                }

                // Delete Third parties based on the modle
                PurgeThirdParties(ddcInfo);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to delete dd case in database", exp);
                throw;
            }
        }

        /**
         * Checks if a case is closed or not
         * @param caseId the id of the case
         * @return - Returns true if the case is closed or false if the case is still open
         */
        public bool IsClosed(int caseId)
        {
            //Get case from CASES table
            using (SqlConnection sqlConn = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlComm = new SqlCommand(string.Empty, sqlConn))
                {
                    //Open the connection
                    sqlComm.Connection.Open();
                    //Getting the case from the database
                    sqlComm.CommandText = string.Format("select [closed] from [cases] where [id]={0} and [deleted]=0", caseId);
                    SqlDataReader reader = sqlComm.ExecuteReader();
                    //Move to first row
                    bool b = false;
                    // A missing or deleted case counts as not closed.
                    if (reader.Read())
                    {
                        // A NULL closed column would make this cast throw.
                        b = (bool)reader[0];
                    }

                    //Close the reader and the database connection
                    reader.Close();
                    sqlComm.Connection.Close();

                    //Return case info
                    return b;
                }
            }
        }

        /**
         * Gets the case count for the passed in table name and case
         * @param sqlName - The name of the table being acted upon
         * @param whereClause - The where clause fiter to pass in
         */
        private int GetCaseCount(String sqlName, string whereClause)
        {
            var stringBuilder = new StringBuilder();
            
            // sqlName is wrapped in brackets but not escaped; the table behind the model and CASES
            // both need an id column.
            stringBuilder.AppendFormat("SELECT COUNT([CASES].id) FROM CASES INNER JOIN [{0}] ON [CASES].[id]=[{0}].[id] WHERE [cases].[deleted]=0", sqlName);
            
            // An empty where clause counts every case that is not deleted and has a row in the
            // model table.
            if(whereClause.Length > 0)
            {
                stringBuilder.Append(" AND ");
                stringBuilder.Append(whereClause);
            }

			using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand sqlComm = new SqlCommand(stringBuilder.ToString(), sqlConn))
                {
                    sqlConn.Open();
                    SqlDataReader reader = sqlComm.ExecuteReader();
                    // An empty result cannot happen for COUNT; the 0 below is only a fallback.
                    if(reader.Read())
                    {
                        return (int)reader[0];
                    }
                }
            }

            return 0;
        }

        /**
         * Help method for mapping CASES table field name to label
         * @param caseFieldName - the Case Field Name
         * @return - a String containing the name used in the sql
         */
        private string GetColumnNameForCasesField(string caseFieldName)
        {
            // Only known CASES columns are mapped; anything else gives an empty string, which
            // callers treat as an invalid name.
            switch (caseFieldName)
            {
                case "cases.casedate":
                    return string.Format("cases.casedate");
                case "cases.category":
                    return string.Format("cases.category");
                case "cases.clientid":
                    return string.Format("cases.clientid");
                case "cases.closed":
                    return string.Format("cases.closed");
                case "cases.id":
                    return string.Format("cases.id");
                case "cases.instance":
                    return string.Format("cases.instance");
                case "cases.name":
                    return string.Format("cases.name");
                case "cases.reference":
                    return string.Format("cases.reference");
                case "cases.storage":
                    return string.Format("cases.storage");
                case "cases.created":
                    return string.Format("cases.created");
                case "cases.modified":
                    return string.Format("cases.modified");
                default:
                    return String.Empty;
            }
        }

        /**
         * Generates the where clause for a query on a dd_case
         * @param attextNameToModel - A map of attribute name to attribute model
         * @param queryElements - a list of IDataDrivenQueryElements providing the query Elements
         * @return - the where clause comprised of the select statements
         */
        private string GenerateQueryWhereClause(Dictionary<string, IDataDrivenAttributeModel> attrNameToModel, List<IDataDrivenQueryElement> queryElements)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            // An empty list gives an empty string, so callers must skip the " AND " before it.
            if(queryElements.Count > 0)
            {
                sqlBuilder.Append(" ( ");

                bool isFirstElement = true;
                foreach(IDataDrivenQueryElement element in queryElements)
                {
                    if(!isFirstElement)
                    {
                        // All filters are joined with AND; OR is not supported.
                        sqlBuilder.Append(" AND ");
                    }

                    sqlBuilder.Append(" ( ");

                    if(DataDrivenQueryCaseFields.Fields.Contains(element.AttributeName))
                    {
                        sqlBuilder.Append(GetColumnNameForCasesField(element.AttributeName));
                    }
                    else
                    {
                        // A name that is neither a CASES field nor a model attribute throws
                        // KeyNotFoundException.
                        sqlBuilder.Append(attrNameToModel[element.AttributeName].SqlName);
                    }

                    sqlBuilder.Append(" ");
                    // The operator text comes from the enum's Description attribute, such as "="
                    // or "LIKE".
                    sqlBuilder.Append(EnumUtil.GetDescription(element.Comparison));
                    sqlBuilder.Append(" ");

                    // Any other value type appends nothing after the operator, which leaves the
                    // SQL incomplete.
                    switch (element.ValueType)
                    {
                        case DataDrivenQueryValueType.NUMERIC:
                        {
                            // Numbers are parsed and written in invariant culture, so a value like
                            // 1.5 is written as 1.5 and never as 1,5.
                            decimal numericValue = Convert.ToDecimal(element.Value, CultureInfo.InvariantCulture);
                            sqlBuilder.Append(numericValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        }
                        case DataDrivenQueryValueType.BOOLEAN:
                        {
                            // A cast that throws when Value is not a bool, for example the string
                            // "true".
                            string val = (bool)element.Value ? "1" : "0";
                            sqlBuilder.Append(val);
                            break;
                        }
                        case DataDrivenQueryValueType.TEXT:
                        {
                            sqlBuilder.Append("'");
                            // Single quotes are doubled so the value stays one SQL string literal:
                            // O'Brien becomes 'O''Brien'.
                            sqlBuilder.Append(((string)element.Value).Replace("'", "''"));
                            // Like adds only a trailing %, so this match is a prefix match ("abc"
                            // becomes 'abc%'); any % or _ in the value still acts as a wildcard.
                            if (element.Comparison == DataDrivenQueryOperator.Like)
                            {
                                sqlBuilder.Append("%");
                            }

                            sqlBuilder.Append("'");
                            break;
                        }
                    }

                    sqlBuilder.Append(" ) ");

                    isFirstElement = false;
                }

                sqlBuilder.Append(" ) ");
            }

            return sqlBuilder.ToString();
        }

        /**
         * Checks if there are any cases on the database with the passed in data model
         * @param model - the model we are looking for
         * @return - a true or false as to whether or not records matching the input exist
         */
        public bool AnyCases(IDataDrivenCaseModel model)
        {
            // A table name taken from the model and joined in without brackets or escaping.
            string countSql = @"SELECT COUNT(0) FROM " + model.SqlName;
            using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlComm = new SqlCommand(countSql, sqlConn))
                {
                    sqlConn.Open();
                    SqlDataReader reader = sqlComm.ExecuteReader();
                    while (reader.Read())
                    {
                        // Compared as text; any count other than "0" means cases exist.
                        if(reader[0].ToString() == "0")
                            return false;
                    }
                }
            }
            // Also reached only if no row comes back, which COUNT always returns.
            return true;
        }

        /**
         * creates a pagedCollection of CaseSummaryInfoDescriptors each have a list of attributes based
         * on a dataddriven case query
         * @param model - The model we are wanting to query
         * @param attributeNames - A list of Attributes that we wish to return
         * @param from - where to start - used for paging - not optimised
         * @param to - where to end - used for paging - not optimised
         * @param queryElements - A list of attributes to filter on
         * @param querySort - The attribute to sort on - can be null
         * @return - a Paged Collection of Descriptors with attributes listed
         */
        public IPagedCollection<ICaseSummaryInfoDescriptor> GetSummaryCaseInfoDescriptors(IDataDrivenModel model, List<string> attributeNames, int from, int to, List<IDataDrivenQueryElement> queryElements, IDataDrivenQuerySort querySort)
        {
            // Create a dictionary so we can quickly look up the actual attribute model from the attribute name
            Dictionary<string, IDataDrivenAttributeModel> attrNameToModel = new Dictionary<string, IDataDrivenAttributeModel>();
            foreach (IDataDrivenAttributeModel attrModel in model.AttributeModels)
            {
                // Two attribute models with the same Name make Add throw ArgumentException.
                attrNameToModel.Add(attrModel.Name, attrModel);
            }

            // Update all fixed attribute names (e.g. name, reference, etc) in the attributeNames arraylist
            string nameAttribName      = attrNameToModel[model.AttributeRoles["Name"]].Name;
            string referenceAttribName = attrNameToModel[model.AttributeRoles["Reference"]].Name;
            string casedateAttribName  = String.Empty;
            if(model.AttributeRoles.ContainsKey("CaseDate"))
                casedateAttribName = attrNameToModel[model.AttributeRoles["CaseDate"]].Name;

            // The caller's attributeNames list is changed in place, so the caller sees cases.*
            // names afterwards.
            for (int i = 0; i < attributeNames.Count; i++)
            {
                if (attributeNames[i] == nameAttribName)
                {
                    attributeNames[i] = "cases.name";
                }
                else if (attributeNames[i] == referenceAttribName)
                {
                    attributeNames[i] = "cases.reference";
                }
                else if (attributeNames[i] == casedateAttribName)
                {
                    attributeNames[i] = "cases.casedate";
                }
            }

            // Update the query elements
            for (int i = 0; i < queryElements.Count; i++)
            {
                // The new element is stored back in queryElements, so the list passed to
                // GenerateQueryWhereClause uses the cases.* names.
                IDataDrivenQueryElement queryElement = queryElements[i];

                if (queryElement.AttributeName == nameAttribName)
                {
                    queryElement = new DataDrivenQueryElement("cases.name", queryElement.Comparison, queryElement.Value, queryElement.ValueType);
                }
                else if (queryElement.AttributeName == referenceAttribName)
                {
                    queryElement = new DataDrivenQueryElement("cases.reference", queryElement.Comparison, queryElement.Value, queryElement.ValueType);
                }
                else if (queryElement.AttributeName == casedateAttribName)
                {
                    queryElement = new DataDrivenQueryElement("cases.casedate", queryElement.Comparison, queryElement.Value, queryElement.ValueType);
                }

                queryElements[i] = queryElement;
            }

            // Update the query order
            if(querySort != null)
            { 
                if (querySort.SortAttributeName == nameAttribName)
                {
                    querySort = new DataDrivenQuerySort("cases.name", querySort.SortOrder);
                }
                else if (querySort.SortAttributeName == referenceAttribName)
                {
                    querySort = new DataDrivenQuerySort("cases.reference", querySort.SortOrder);
                }
                else if (querySort.SortAttributeName == casedateAttribName)
                {
                    querySort = new DataDrivenQuerySort("cases.casedate", querySort.SortOrder);
                }
            }

            List<ICaseSummaryInfoDescriptor> caseInfoDescriptorList = new List<ICaseSummaryInfoDescriptor>();
            // Query 
            StringBuilder sql = new StringBuilder();
            // ROW_NUMBER sets the paging order; the outer query filters on that number, so the
            // window must sort the same way on every call for pages to stay consistent.
            sql.Append("select [t1].* FROM (SELECT ROW_NUMBER() OVER  ");
            sql.Append("(ORDER BY ");
            if(querySort != null)
            {
                string sortColumn = String.Empty;
                
                if(DataDrivenQueryCaseFields.Fields.Contains(querySort.SortAttributeName))
                {
                    sortColumn = GetColumnNameForCasesField(querySort.SortAttributeName);
                }
                else if(attrNameToModel.ContainsKey(querySort.SortAttributeName))
                {
                    sortColumn = attrNameToModel[querySort.SortAttributeName].SqlName;
                }

                // A sort on a name that is unknown or unmapped fails before any SQL runs.
                if(String.IsNullOrEmpty(sortColumn))
                {
                    throw new CMSException("Query sorting parameters were provided with an invalid attribute name");
                }

                sql.Append(sortColumn);
                // Any other sort order appends nothing, and SQL Server sorts ascending by default.
                switch(querySort.SortOrder)
                {
                    case DataDrivenQuerySortOrder.ASCENDING:
                    {
                        sql.Append(" ASC ");
                        break;
                    }
                    case DataDrivenQuerySortOrder.DESCENDING:
                    {
                        sql.Append(" DESC ");
                        break;
                    }
                }
            }
            else
            {
                // With no sort given, rows are ordered by case id.
                sql.Append(" [CASES].[id] ASC");
            }

            sql.Append(") AS [ROW_NUMBER], ");
            sql.Append(model.SqlName);
            // The model's columns come first, and the CASES columns get cases_ aliases so they
            // cannot clash with model columns of the same name.
            sql.Append(".*,  ");

            sql.Append("[CASES].id as cases_casesid, ");
            sql.Append("[CASES].clientid as cases_clientid, ");
            sql.Append("[CASES].name as cases_name, ");
            sql.Append("[CASES].reference as cases_reference, ");
            sql.Append("[CASES].category as cases_category, ");
            sql.Append("[CASES].instance as cases_instance, ");
            sql.Append("[CASES].closed as cases_closed, ");
            sql.Append("[CASES].casedate as cases_casedate, ");
            sql.Append("[CASES].undertaking as cases_undertaking, ");
            sql.Append("[CASES].storage as cases_storage, ");
            sql.Append("[CASES].created as cases_created, ");
            sql.Append("[CASES].modified as cases_modified ");
            sql.Append("FROM cases  ");
            sql.Append("INNER JOIN ");
            sql.Append(model.SqlName);
            sql.Append(" ON [CASES].id=");
            sql.Append(model.SqlName);
            sql.Append(".id ");
                        
            sql.Append(" WHERE [cases].[deleted]=0");

			if (queryElements.Count > 0)
			{
				sql.Append(" AND ");
				sql.Append(GenerateQueryWhereClause(attrNameToModel, queryElements));
			}

			// The inner query takes its filter only from GenerateQueryWhereClause, so the row
			// numbers count only matching cases.
			sql.Append(") ");
            sql.Append("AS [t1] WHERE ( [t1].[ROW_NUMBER] BETWEEN ");
            // from is a zero-based offset and to is an inclusive end: from=20, to=40 gives rows 21
            // to 40, 20 rows in all.
            sql.Append(from + 1);
            sql.Append(" AND ");
            sql.Append(to);
			sql.Append(") ");
			sql.Append(" ORDER BY [t1].[ROW_NUMBER]");

            using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlComm = new SqlCommand(sql.ToString(), sqlConn))
                {
                    sqlConn.Open();
                    SqlDataReader sqlReader = sqlComm.ExecuteReader();

                    // One shared cache for all rows, passed to each factory so it can reuse infos
                    // it has already loaded.
                    ConcurrentDictionary<int, IInfo> cachedInfoList = new ConcurrentDictionary<int, IInfo>();
                    while (sqlReader.Read())
                    {
                        // These casts need non-NULL clientid, name, reference and closed columns,
                        // or they throw InvalidCastException.
                        ICaseSummaryInfoDescriptor caseInfoDesc = new CaseSummaryInfoDescriptor(model.ID, (int)sqlReader["cases_casesid"], (int)sqlReader["cases_clientid"], (string)sqlReader["cases_name"], (string)sqlReader["cases_reference"], (bool)sqlReader["cases_closed"]);
                        caseInfoDesc.Attrbiutes = new List<IDataDrivenAttribute>();

                        foreach(string attrName in attributeNames)
                        {
                            // Case fields get an attribute with no model, so callers can match
                            // them to attributeNames only by position.
                            IDataDrivenAttribute attribute = new DataDrivenAttribute(String.Empty, null);
                            if(DataDrivenQueryCaseFields.Fields.Contains(attrName))
                            {
                                switch(attrName)
                                {
                                    case "cases.id":
                                    {
                                        attribute.Value = (int)sqlReader["cases_casesid"];
                                        break;
                                    }
                                    case "cases.name":
                                    {
                                        attribute.Value = (string)sqlReader["cases_name"];
                                        break;
                                    }
                                    case "cases.casedate":
                                    {
                                        attribute.Value = DateTimeUtil.AsUtcDt((System.DateTime)sqlReader["cases_casedate"]);
                                        break;
                                    }
                                    case "cases.category":
                                    {
                                        attribute.Value = (string)sqlReader["cases_category"];
                                        break;
                                    }
                                    case "cases.clientid":
                                    {
                                        attribute.Value = (int)sqlReader["cases_clientid"];
                                        break;
                                    }
                                    case "cases.closed":
                                    {
                                        attribute.Value = (bool)sqlReader["cases_closed"];
                                        break;
                                    }
                                    case "cases.instance":
                                    {
                                        attribute.Value = (string)sqlReader["cases_instance"];
                                        break;
                                    }
                                    case "cases.reference":
                                    {
                                        attribute.Value = (string)sqlReader["cases_reference"];
                                        break;
                                    }
                                    case "cases.storage":
                                    {
                                        attribute.Value = (string)sqlReader["cases_storage"];
                                        break;
                                    }
                                    case "cases.created":
                                    {
                                        // created and modified are stored as decimals and turned
                                        // into DateTime before being marked as UTC.
                                        attribute.Value = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)sqlReader["cases_created"]));
                                        break;
                                    }
                                    case "cases.modified":
                                    {
                                        attribute.Value = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)sqlReader["cases_modified"]));
                                        break;
                                    }
                                }
                                caseInfoDesc.Attrbiutes.Add(attribute);
                            }
                            else
                            {
                                IDataDrivenAttributeModel attributeModel = null;
                                if (attrNameToModel.ContainsKey(attrName))
                                {
                                    attributeModel = attrNameToModel[attrName];
                                }
                                else
                                {
                                    // A null is added for an unknown name so positions still line
                                    // up with attributeNames.
                                    caseInfoDesc.Attrbiutes.Add(null);
                                    continue;
                                }

                                if ((attributeModel.SqlClass != null) && (attributeModel.SqlClass != null)
                                && (!string.IsNullOrEmpty(attributeModel.SqlClass.ClassName)) && (!String.IsNullOrEmpty(attributeModel.SqlName)))
                                {
                                    // check cache for a factory for this sql class
                                    ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attributeModel];

                                    // When there is no factory, or the cast fails below, nothing
                                    // is added and later positions shift against attributeNames.
                                    if (factory != null)
                                    {
                                        // use the factory to make type/value pairs
                                        IDataDrivenAttribute attrib = new DataDrivenAttribute(attributeModel, null);
                                        try
                                        {
                                            // The model column is read by its SqlName, which comes
                                            // from the [model].* part of the select.
                                            attrib.Value = factory.FromSqlObject(sqlReader[attributeModel.SqlName], cachedInfoList);
                                            caseInfoDesc.Attrbiutes.Add(attrib);
                                        }
                                        catch (InvalidCastException castException)
                                        {
                                            // Not returning an error at the moment because things screw up if we don't execute this on the data
                                            CMSLogger.Logger.Error(String.Format("Invalid DataType for {0}", attributeModel.SqlName), castException);
                                        }
                                    }
                                }
                            }
                        }
                        caseInfoDescriptorList.Add(caseInfoDesc);
                    }
                }
            }

            // The count runs as a second query without a transaction, so it can differ from the
            // page if rows change in between.
            int numRecords = GetCaseCount(model.SqlName, GenerateQueryWhereClause(attrNameToModel, queryElements));
            return new PagedCollection<ICaseSummaryInfoDescriptor>(numRecords, caseInfoDescriptorList);
        }

        /**
        * Overload for FindByPrimaryKey with default parameters
        * Performs a query on a cnm_case table for all attributes
        * @param caseId - the case id
        * @return - a case created from a cnm_case table
        */
        public CaseInfo FindByPrimaryKey(int caseId, bool includeDeleted = false)
        {
            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence FindByPrimaryKey(a)", caseId, KnownDataDrivenEntities.CASE);
            // null attributes means all attributes are loaded.
            return FindByPrimaryKey(caseId, null, includeDeleted);
        }

        /**
        * Overloaded FindByPrimarykey with default parameters
        * Performs a query on a cnm_case table under given attributes
        * @param caseId - the case id
        * @param attributes - List of attributes to be included in the case, if set to include the attribute id, it will exclude the case client
        * @return - a case created from a cnm_case table and list of attributes
        */
        public CaseInfo FindByPrimaryKey(int caseId, List<string> attributes, bool includeDeleted = false)
        {
            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence FindByPrimaryKey(b)", caseId, KnownDataDrivenEntities.CASE);
            return FindByPrimaryKey(caseId, attributes, null, includeDeleted);
        }

       /**
        * Overloaded FindByPrimaryKey with default parameters
        * Performs a query on a cnm_case table and the respective client information
        * @param caseId - the case id
        * @param attributes - List of attributes to be included in the case, if set to include the attribute id, it will exclude the case client
        * @param clientInfo - Info for the case client
        * @return - a case created from a cnm_case table with client info loaded if passed in
        */
        public CaseInfo FindByPrimaryKey(int caseId, List<string> attributes, IClientInfo clientInfo, bool includeDeleted = false)
        {
            // This overload adds the client to the case unless shallow is set.
            return FindByPrimaryKey(caseId, attributes, clientInfo, true, includeDeleted);
        }

       /**
        * Overloaded FindByPrimaryKey with default parameters
        * Performs a query on a cnm_case table and the respective client information
        * @param caseId - the case id
        * @param attributes - List of attributes to be included in the case, if set to include the attribute id, it will exclude the case client
        * @param IClientInfo - Info for the case client
        * @param includeClient flag showing whether or not to include the client info in the returned case
        * @return - a case created from a cnm_case table with client info loaded if passed in or if include client is set to true then client will be included
        */
        public CaseInfo FindByPrimaryKey(int caseId, List<string> attributes, IClientInfo clientInfo, bool includeClient, bool includeDeleted = false)
        {
            return FindByPrimaryKey(caseId, attributes, clientInfo, includeClient, false, includeDeleted);
        }
        /**
         * Performs a query on a cnm_case table and the respective client information
         * @param caseId - the case id
         * @param attributes - List of attributes to be included in the case, if set to include the attribute id, it will exclude the case client
         * @param IClientInfo - Info for the case client
         * @param includeClient flag showing whether or not to include the client info in the returned case
         * @param shallow - a flag to retrieve only simple attributes like contact name
         * @return - a case created from a cnm_case table with client info loaded if passed in or if include client is set to true then client will be included
         */
        public CaseInfo FindByPrimaryKey(int caseId, List<string> attributes, IClientInfo clientInfo, bool includeClient, bool shallow, bool includeDeleted = false)
        {
            //Add the id attribute to attributes
            if (attributes != null && !attributes.Contains(KnownEntityAttributeProperties.ID, StringComparer.CurrentCultureIgnoreCase))
            {
                attributes.Add(KnownEntityAttributeProperties.ID);
            }

            DataDrivenLogUtil.Debug("CaseDataDrivenPersistence FindByPrimaryKey(c)", caseId, KnownDataDrivenEntities.CASE);

            try
            {
                // The generic row decides the category and instance, and those choose the model.
                CaseInfo caseInfo = CaseDataSession.Instance.FindByPrimaryKey(caseId, includeDeleted);

                if (caseInfo == null)
                {
                    CMSLogger.Logger.ErrorFormat("Could not find the generic Case for {0}", caseId);
                    return null;
                }

                IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance(caseInfo.Category, caseInfo.Instance);

                if (model == null)
                {
                    CMSLogger.Logger.ErrorFormat("Could not find the model for {0}:{1}:{2}", caseId, caseInfo.Category, caseInfo.Instance);
                    return null;
                }

                //Query To find a particular casebased ID
                //CaseInfo generic does not provide DataDrivenCaseInfo
                DDQueryParameter param = new DDQueryParameter(EntityAttributeRoles.ID, caseId, " AND ", " = " );
                // Exactly one match is expected; no match or more than one logs a warning and
                // returns null.
                List<IDataDrivenInfo> infos = DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(model, new List<DDQueryParameter> { param }, null, attributes, null, new ConcurrentDictionary<int, IInfo>(), shallow, true, includeDeleted, true).Values;

                //Check for casted DataDrivenCaseInfo
                if (infos == null || infos.Count != 1)
                {
                    CMSLogger.Logger.Warn(String.Format("Failed to find extended DataDrivenCaseInfo for category {0} and instance {1}", caseInfo.Category, caseInfo.Instance));
                    return null;
                }
                DataDrivenCaseInfo ddCaseInfo = infos[0] as DataDrivenCaseInfo;

                if (ddCaseInfo == null)
                {
                    CMSLogger.Logger.Warn(String.Format("Failed to find extended DataDrivenCaseInfo for category {0} and instance {1}", caseInfo.Category, caseInfo.Instance));
                    return null;
                }

                //now copy the case variables (ID must remain same)
                ddCaseInfo.Undertaking = caseInfo.Undertaking;
                ddCaseInfo.Closed = caseInfo.Closed;
                ddCaseInfo.Storage = caseInfo.Storage;
                ddCaseInfo.Reference = caseInfo.Reference;
                ddCaseInfo.CaseDate = caseInfo.CaseDate;
                ddCaseInfo.ClientId = caseInfo.ClientId;
                ddCaseInfo.ModifiedDate = caseInfo.ModifiedDate;
                ddCaseInfo.CreatedDate = caseInfo.CreatedDate;

                //Include client
                if (clientInfo == null && !shallow)
                {
                    clientInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), caseInfo.ClientId, null) as IClientInfo;
                }

                if (clientInfo != null)
                {
                    if (includeClient && !shallow)
                    {
                        //The Client Attribute can only have a role called "cnm_client"
                        IDataDrivenAttribute attrib = new DataDrivenAttribute(new DataDrivenAttributeModel(), clientInfo);
                        // Added under a fixed name, so a second call on the same object would
                        // collide on this key.
                        attrib.Model.Name = KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE;
                        attrib.Model.Attributes.Add(OneToManyConstants.SUMMARY_DISPLAY_PASSTHROUGH, true.ToString());
                        attrib.Value = clientInfo;
                        ddCaseInfo.AttributePairs.Add(attrib.Model.Name, attrib);
                    }
                }

                //Get all attributes that have contacts
                ArrayList containerAttributes = GetTaggedAttributes("hasContacts", true.ToString(), ddCaseInfo);

                for (int i = 0; i < containerAttributes.Count; i++)
                {
                    IDataDrivenAttribute attribute = (IDataDrivenAttribute)containerAttributes[i];

                    //The name i.e role of container is attribute name
                    string roleName = attribute.Model.Attributes["relation"];

                    //Gets a list  
                    //No contact is considered related to cases if caseID and caseType are set of
                    List<IDataDrivenInfo> caseContacts = CaseContactSqlDataSession.Instance.FindByCaseID(caseId, roleName);
                    
                    //Set this list to the existing container
                    if(!caseInfo.AdditionalContacts.ContainsKey(roleName))
                        ddCaseInfo.AdditionalContacts.Add(roleName, caseContacts);
                }

                FindThirdParties(ref ddCaseInfo);

                return ddCaseInfo;
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                // Every failure returns null after logging, so callers cannot tell it apart from a
                // case that does not exist.
                return null;
            }
        }

        /**
         * FindCaseby Case Reference
         * @param name - case reference
         * @return - ICaseInfoDescriptor, or null if no case is found
         */
        public ICaseInfoDescriptor GetCaseByReference(string reference)
        {
            string sqlCommand = String.Format(@"SELECT top(1) [ID], [CLIENTID], [NAME], [CLOSED], [CATEGORY], [INSTANCE] FROM [CASES] WHERE [reference]=@reference AND [cases].[deleted]=0");
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand comm = new SqlCommand(sqlCommand, conn))
                {
                    // A parameter, so the reference needs no quoting.
                    comm.Parameters.AddWithValue("@reference", reference);

                    SqlDataReader reader = comm.ExecuteReader();
                    CaseInfoDescriptor descriptor = null;
                    // top(1) with no ORDER BY: when several cases share a reference, which one
                    // comes back is not fixed.
                    if (reader.Read())
                    {
                        string modelId = String.Empty;

                        string category = (string)reader["CATEGORY"];
                        string instance = (string)reader["INSTANCE"];

                        Dictionary<string, IDataDrivenModel> models = DDMdlCache.Instance.GetModels(true);
                        foreach (IDataDrivenModel model in models.Values)
                        {
                            // An ordinal, case-sensitive compare. With no matching model the
                            // descriptor carries an empty model id.
                            if (String.Compare(model.Category, category) == 0 && String.Compare(model.Instance, instance) == 0)
                            {
                                modelId = model.ID;

                                break;
                            }
                        }

                        descriptor = new CaseInfoDescriptor(modelId, (int)reader["ID"], (int)reader["CLIENTID"], (string)reader["NAME"], reference, (bool)reader["CLOSED"]);
                    }

                    return descriptor;
                }
            }
        }

        /**
          * Finds a ICaseInfoDescriptor based on the id 
          * @param id - case id
          * @return - ICaseInfoDescriptor
          */
        public ICaseInfoDescriptor FindDescriptorByPrimaryKey(int id)
        {
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				{
					using (SqlCommand sqlComm = new SqlCommand(String.Empty, sqlConn))
					{
						sqlComm.CommandText = @"SELECT [id], [clientid], [name], [category], [instance], [reference], [closed] FROM [cases] WHERE [cases].[deleted]=0 AND [cases].[id]=@id";
						sqlComm.Parameters.AddWithValue("@id", id);
						sqlComm.Connection.Open();
						SqlDataReader reader = sqlComm.ExecuteReader();

						// The id is unique, so the first row returns at once.
						while (reader.Read())
						{
                            int clientId = (int)reader["clientid"];

							// A row with the invalid client id is treated as not found.
							if (clientId == InfoBase.INVALID_ID)
							{
								return null;
							}

                            IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);

							if (model == null)
							{
                                CMSLogger.Logger.Warn("No model found for case id-" + id.ToString());
                                return null;
							}

							return new CaseInfoDescriptor(model.ID, id, (int)reader["clientid"], (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]);
						}
					}
				}

				return null;
			}
			catch (Exception exp)
			{
				CMSLogger.Logger.Error(exp);
				return null;
			}
		}


        	/// <summary>
		/// Get all case descriptors within a single method to shorten execution time
		/// </summary>
		/// <returns>A dictionary of caseid, descriptor</returns>
		public ConcurrentDictionary<int, ICaseInfoDescriptor> FindAllCaseDescriptors()
		{
			ConcurrentDictionary<int, ICaseInfoDescriptor> caseInfoDescriptorList = new ConcurrentDictionary<int, ICaseInfoDescriptor>();


			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				{
					using (SqlCommand sqlComm = new SqlCommand(String.Empty, sqlConn))
					{
						sqlComm.CommandText = @"SELECT [id], [clientid], [name], [category], [instance], [reference], [closed] FROM [cases] WHERE [cases].[deleted]=0";
						sqlComm.Connection.Open();
						SqlDataReader reader = sqlComm.ExecuteReader();

						while (reader.Read())
						{
							int caseId = (int)reader["id"];

							// Errors inside one row are logged and skipped, so a single bad row
							// does not stop the rest.
							try
							{
								int clientId = (int)reader["clientid"];

								if (caseId == InfoBase.INVALID_ID || clientId == InfoBase.INVALID_ID)
								{
									continue;
								}

                                IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);

								if (model == null)
								{
                                    CMSLogger.Logger.Warn("No model found for case id-" + caseId.ToString());
                                    continue;
								}

                                CaseInfoDescriptor item = new CaseInfoDescriptor(model.ID, caseId, clientId, (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]);
								// The indexer writes or overwrites the entry; it does not throw on
								// duplicates the way TryAdd-style methods can fail.
								caseInfoDescriptorList[caseId] = item;
							}
							catch (Exception ex)
							{
                                CMSLogger.Logger.Error("Failed to load case descriptor for id-" + caseId.ToString(), ex);
							}
						}

						reader.Close();
						sqlComm.Connection.Close();

						return caseInfoDescriptorList;
					}
				}
			}
			catch (Exception exp)
			{
                CMSLogger.Logger.Error("Failed to load all case descriptors", exp);
				// A null return means the whole load failed; an empty dictionary means there were
				// no cases.
				return null;
			}
		}

		/// <summary>
		/// Get all case descriptors within a single method to shorten execution time
		/// </summary>
		/// <param name="clientId">Client Id for the case being queries</param>
		/// <returns>A list of descriptors</returns>
		public List<ICaseInfoDescriptor> FindAllCaseDescriptors(int clientId)
		{
			List<ICaseInfoDescriptor> caseInfoDescriptorList = new List<ICaseInfoDescriptor>();


			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				{
					using (SqlCommand sqlComm = new SqlCommand(String.Empty, sqlConn))
					{
						// clientId is an int, so only digits and a minus sign reach the SQL text.
						sqlComm.CommandText = string.Format(@"SELECT [id], [clientid], [name], [category], [instance], [reference], [closed] FROM [cases] WHERE [cases].[deleted]=0 AND [cases].[clientid]={0}", clientId);

						sqlComm.Connection.Open();
						SqlDataReader reader = sqlComm.ExecuteReader();

						while (reader.Read())
						{
							int caseId = (int)reader["id"];

							try
							{
								// The check on clientId gives the same result for every row; an
								// invalid client simply yields an empty list.
								if (caseId == InfoBase.INVALID_ID || clientId == InfoBase.INVALID_ID)
								{
									continue;
								}

                                IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);

                                if (model == null)
								{
                                    CMSLogger.Logger.Warn("No model found for case id-" + caseId.ToString());
                                    continue;
								}

                                caseInfoDescriptorList.Add(new CaseInfoDescriptor(model.ID, caseId, clientId, (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]));
							}
							catch (Exception ex)
							{
                                CMSLogger.Logger.Error("Failed to load case descriptor for id-" + caseId.ToString(), ex);
							}
						}

						reader.Close();
						sqlComm.Connection.Close();
					}
				}

				return caseInfoDescriptorList;
			}
			catch (Exception exp)
			{
                CMSLogger.Logger.Error("Failed to load all case descriptors", exp);
				return null;
			}
		}

        /**
        * Help method to traverse the entire list of attributes for only attributes that have "hasContacts" flags
        * @param attributes - The list of attributes
        * @return - returns an ArrayList having attributes which have "hasContacts" key with "true" evaluation
        */
        private ArrayList GetTaggedAttributes(string key, string value, IDataDrivenCaseInfo caseInfo)
        {
            ArrayList containerAttributes = new ArrayList();
            foreach (IDataDrivenAttribute attribute in caseInfo.Attributes)
            {
                if (attribute == null || attribute.Model == null || attribute.Model.Attributes == null)
                {
                        continue;
                }

                // The value is compared without case, so "True" and "true" both match.
                if (attribute.Model.Attributes.ContainsKey(key) && String.Compare(value, attribute.Model.Attributes[key], true) == 0)
                {
                    containerAttributes.Add(attribute);
                }
            }

            return containerAttributes;
        }

       /**
        * Help method to parent id of a dd case
        * Will return InfoBase.INVALID_ID in case of failure
        * @param caseInfo - A DataDrivenCaseInfo type
        * @return - parent id
        */
        public int GetParentId(DataDrivenCaseInfo caseInfo)
        {
            int parentId = CaseInfo.INVALID_CASE_ID;

            if (caseInfo == null)
            {
                return parentId;
            }

            //Form the table name
            string relationTable = GenerateRelationTableName(caseInfo.Model.ParentModel, caseInfo.Model);
            // The relation table is named parent_child after the two models, and it is searched by
            // the child model's SqlName column; column 0 of the first row is taken as the parent
            // id.
            string sql = string.Format("select * from {0} where {1}={2}", relationTable, caseInfo.Model.SqlName, caseInfo.ID);

            SqlCommand sqlCommand = new SqlCommand();
            try
            {
                sqlCommand.Connection = ConnectionManager.GetInstance().MakeSqlConnection();
                sqlCommand.CommandText = sql;
                sqlCommand.Connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();

                if (!reader.Read())
                {
                    CMSLogger.Logger.Warn("Cannot find parent instance for this case - " + caseInfo.ID);
                    // This early return skips reader.Close, but finally still closes the
                    // connection.
                    return CaseInfo.INVALID_CASE_ID;
                }
                parentId = (int)reader[0];
                reader.Close();
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to find parent id for case - " + caseInfo.ID, exp);
            }
            finally
            {
                if (sqlCommand != null && sqlCommand.Connection.State == ConnectionState.Open)
                {
                    sqlCommand.Connection.Close();
                }
            }

            return parentId;
        }

        /**
         * Finds all cases belonging to a client
         * @param clientID - the id of the client
         * @return - an ArrayList of cases
         */
        public ArrayList FindByClientID(int clientID)
        {
            //Create Sql for finding case_ids for client
            string sql = string.Format(@"SELECT [cases].[id] FROM [cases] WHERE [cases].[clientid]={0}", clientID);

            //Get case_ids for client
            List<int> caseIds = new List<int>();

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        caseIds.Add((int)reader[0]);
                    }

                    reader.Close();
                    command.Connection.Close();
                }
            }

            //For all caseids get case_info and add it to generic list
            ConcurrentBag<IDataDrivenCaseInfo> ret = new ConcurrentBag<IDataDrivenCaseInfo>();

            // Each case loads in parallel on its own connection. ConcurrentBag keeps no order, so
            // results come back in no fixed order.
            Parallel.ForEach(caseIds, (caseId) =>
            {
                IDataDrivenCaseInfo ddCaseInfo = FindByPrimaryKey(caseId, false) as IDataDrivenCaseInfo;

                if (ddCaseInfo != null)
                {
                    ret.Add(ddCaseInfo);
                }
            });

            return new ArrayList(ret);
        }

        /**
        * Find all ddcases belonging to a client
        * @param clientInfo - Info for the particular client
        * @param attributes - List of attributes to be included in each case in the dictionary, if set to include the attribute id, it will exclude the case client
        * @return - ArrayList of all the cases catering to a client id provided
       */
        public List<IDataDrivenCaseInfo> FindByClient(IClientInfo clientInfo, List<string> attributes)
        {
            //Create Sql for finding case_ids for client
            string sql = string.Format(@"SELECT [cases].[id] FROM [cases] WHERE [cases].[clientid]={0}", clientInfo.ID);

            //Get case_ids for client
            List<int> caseIds = new List<int>();

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        caseIds.Add((int)reader[0]);
                    }

                    reader.Close();
                    command.Connection.Close();
                }
            }

            //For all caseids get case_info and add it to generic list
            ConcurrentBag<IDataDrivenCaseInfo> ret = new ConcurrentBag<IDataDrivenCaseInfo>();

            Parallel.ForEach(caseIds, (caseId) =>
            {
                List<string> copyAttributes = null;
                if (attributes != null)
                {
                    // Each thread gets its own copy, because FindByPrimaryKey may add the id to
                    // the list it is given.
                    copyAttributes = new List<string>(attributes);
                }

                // The shared clientInfo is passed to every case, so the client is not loaded again
                // per case, and includeClient is false.
                IDataDrivenCaseInfo ddCaseInfo = FindByPrimaryKey(caseId, copyAttributes, clientInfo, false) as IDataDrivenCaseInfo;

                if (ddCaseInfo != null)
                {
                    ret.Add(ddCaseInfo);
                }
            });

            return new List<IDataDrivenCaseInfo>(ret);
        }

        /**
         * Retrieves all the cases with the given name
         * @param name - The name of the case
         * @return an ArrayList of matching cases
         */
        public ArrayList FindByName(string name)
        {
            return CaseDataSession.Instance.FindByName(name);
        }

        /**
         * Returns all the cases that were created before the give date
         * If no cases are found, an empty list will be returned.
         * 
         * @param beforeDate the targeted date
         * 
         * @return
         */
        public List<ICaseInfoDescriptor> FindCasesBefore(DateTime beforeDate)
        {
            return CaseDataSession.Instance.FindCasesBefore(beforeDate);
        }

        /**
         * Closes a dd case
         * @param caseInfo - the case to close
         * @param storageLocation - the default storage location
         */
        public void Close(int caseID, String storageLocation = "")
        {
            CaseDataSession.Instance.Close(caseID, storageLocation);
        }

        /**
         * Re-Opens a dd case
         * @param caseInfo - the case to close
         */
        public void Reopen(int caseID)
        {
            CaseDataSession.Instance.Reopen(caseID);
        }

        /**
        * Gets a Client Id list for closed cases by a particular case category
        * @param caseCategory - the Category of cases
        * @return - Returns an ArrayList consisting of client ids for closed cases
        */
        public List<IClientInfoDescriptor> FindClientIdsForClosedCases(String caseCategory)
        {
            try
            {
                const string parameterizedSqlQuery = "SELECT DISTINCT([clientid]) FROM [cases] WHERE [category] = @category AND [closed] = 1 AND [deleted]=0";

                using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    List<IClientInfoDescriptor> descriptors = new List<IClientInfoDescriptor>();
                    var query = parameterizedSqlQuery;

                    sqlConn.Open();
                    using (SqlCommand sqlComm = new SqlCommand(query, sqlConn))
                    {
                        // A null category is sent as an empty string; a null value would make
                        // AddWithValue fail at execution.
                        sqlComm.Parameters.AddWithValue("@category", caseCategory ?? String.Empty);
                        SqlDataReader reader = sqlComm.ExecuteReader();

                        while (reader.Read())
                        {
                            var clientId = (int)reader[0];

                            // The client lookup runs once per row while the reader is open;
                            // clients not found are dropped.
                            IClientInfoDescriptor descriptor = ClientMgmtSession.Session.GetClientDescriptor(clientId);
                            if (descriptor != null)
                            {
                                descriptors.Add(descriptor);
                            }
                        }
                    }

                    return descriptors;
                }
            }
            catch (Exception ex)
            {
                throw new CMSException("Failed to find client ids for closed cases", ex);
            }
        }

        /**
        * Gets the client case count
        * @param clientId - the client id
        * @return - an int representing the case count
        */
        public int GetCaseCount(int clientID)
        {
            return CaseDataSession.Instance.GetCaseCount(clientID);
        }

        public ArrayList FindAll()
        {
            // It always throws, so callers must use the filtered finders.
            throw new CMSException("Never to be Called");
        }

        /**
         * Help function to get the unique values in the data from the table
         * @param tableName - the name of the table to query
         * @param columnName - the name of the column to find unique values in
         * @return - returns all unique values
         */
        public List<string> GetUniqueValues(string tableName, string columnName)
        {
            List<string> sqlFirmNames = new List<string>();

            StringBuilder sqlbuilder = new StringBuilder();
            sqlbuilder.Append("SELECT DISTINCT([");
            // Brackets around identifiers with ] doubled keep the table and column names from
            // leaving the brackets.
            sqlbuilder.Append(EscapeIdentifier(columnName));
            sqlbuilder.Append("]) FROM [");
            sqlbuilder.Append(EscapeIdentifier(tableName));
            sqlbuilder.Append("]");

            using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
            {

                sqlConn.Open();
                using (SqlCommand sqlComm = new SqlCommand(sqlbuilder.ToString(), sqlConn))
                {
                    SqlDataReader rdr = sqlComm.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Read by column name, so the column must be text; a NULL value makes the
                        // cast throw.
                        sqlFirmNames.Add((string)rdr[columnName]);
                    }
                }
            }

            return sqlFirmNames;
        }

        /**
         * Escapes a name for use inside a bracketed SQL Server identifier
         * @param name - the identifier name
         * @return - the name with closing brackets doubled
         */
        private static string EscapeIdentifier(string name)
        {
            // A null name gives "[]".
            return (name ?? String.Empty).Replace("]", "]]");
        }

        /**
         * Finds open cases for the given models
         * @param modelList - The models for the cases we are wanting
         * @return - an ArrayList consisting of instances of IDataDrivenCaseInfo related to the models
         */
        public ArrayList FindAllCasesForModels(List<IDataDrivenCaseModel> modelList)
        {
            //Create Sql for finding case_ids for each model
            List<int> caseIds = new List<int>();

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                // One connection is reused for every model, opened and closed for each query.
                foreach (IDataDrivenCaseModel model in modelList)
                {
                    using (SqlCommand command = new SqlCommand("SELECT [cases].[id] FROM [cases] WHERE [cases].[category]=@category"
                        + " AND [cases].[instance]=@instance AND [cases].[deleted] = 0 AND [cases].[closed] = 0", connection))
                    {
                        command.Parameters.AddWithValue("@category", model.Category ?? String.Empty);
                        command.Parameters.AddWithValue("@instance", model.Instance ?? String.Empty);
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            caseIds.Add((int)reader[0]);
                        }

                        reader.Close();
                        command.Connection.Close();
                    }
                }

            }

            //For all caseids get case_info and add it to generic list
            ConcurrentBag<IDataDrivenCaseInfo> ret = new ConcurrentBag<IDataDrivenCaseInfo>();

            // Results from all models are merged in no fixed order.
            Parallel.ForEach(caseIds, (caseId) =>
            {
                IDataDrivenCaseInfo ddCaseInfo = FindByPrimaryKey(caseId, false) as IDataDrivenCaseInfo;

                if (ddCaseInfo != null)
                {
                    ret.Add(ddCaseInfo);
                }
            });

            return new ArrayList(ret);
        }

        #endregion

        #region Third Party Helpers

        /**
         * Helper method to save ThirdPartyRelationship to the CASE_PERSON(CasePersonDataSession)
         * also save Third Party Details to respective tables
         * Contact of the Third Parties are set to CASECONTACT(CaseContactSqlDataSession)
         * @param caseInfo The case that we are saving the data for
        */
        private void SaveThirdParties(ref DataDrivenCaseInfo caseInfo)
        {
            foreach(string key in caseInfo.ThirdPartyKeys) 
            {
                foreach(DataDrivenThirdParty party in caseInfo.ThirdParties(key))
                {
                    object value = party.Value;
                    // The factory may replace value, for example with a newly saved object, so it
                    // is written back to the party before its ID is used.
                    if (!ThirdPartyTypeFactoryCache.Instance[party.Model.SqlClass.Value].Create(ref value, party.Model.Replacement, party.Model.Alias))
                    {
                        CMSLogger.Logger.Error("Failed to Create a third party");
                        // When creation fails, no case link is written, but contacts are still
                        // saved below.
                        continue;
                    }

                    party.Value = value;
                    CasePersonDataSession.Instance.Create(caseInfo.ID, party.ID, party.Model.Relation);
                }

                //Save Third Party contacts
                foreach(IContactInfo contactInfo in caseInfo.ThirdParties(key).Contacts.Values)
                {
                    // The collection contacts are stored under the relation of the key's
                    // third-party pair.
                    IDataDrivenThirdParty thirdParty = (caseInfo.ThirdPartyPairs[key]) as IDataDrivenThirdParty;
                    CaseContactSqlDataSession.Instance.Create(caseInfo.ID, contactInfo.ID, thirdParty.Model.Relation, contactInfo.CaseReference, contactInfo.CaseComment);   
                }
            }
        }

        /**
         * Helper method to delete all ThirdPartyRelationship from the CASE_PERSON(CasePersonDataSession)
         * also deletes the Third Party Details from respective tables
         * Contact of the Third Parties are removed from CASECONTACT(CaseContactSqlDataSession)
         * @param caseInfo The case that we are saving the data for
        */
        private void PurgeThirdParties(DataDrivenCaseInfo caseInfo)
        {
            // Rows come from the database, not from caseInfo, so third parties no longer in memory
            // are removed too.
            ArrayList caseThirdParties = CasePersonDataSession.Instance.FindByCaseID(caseInfo.ID);
            foreach (CasePersonRelationInfo relation in caseThirdParties)
            {
                IDataDrivenThirdParty existingTP = caseInfo.MakeThirdParty(relation.Relation);
                if (existingTP == null)
                {
                    CMSLogger.Logger.Error(String.Format("PurgeThirdParties: Failed to Make a third Party fro Case {0}", caseInfo.ID));
                    continue;
                }

                // The link row is deleted before the person row; if the person delete fails, the
                // link is already gone.
                CasePersonDataSession.Instance.Delete(relation.CaseID, relation.PersonID, relation.Relation);
                if (!ThirdPartyTypeFactoryCache.Instance.GetFactoryByKey(existingTP.Model.SqlClass.Value).Delete(relation.PersonID))
                {
                    CMSLogger.Logger.Error("Failed to purge existing thirdparties");
                    continue;
                }
            }

            // Only contacts for relations currently on caseInfo are removed.
            foreach (string key in caseInfo.ThirdPartyKeys)
            {
                IDataDrivenThirdParty thirdParty = (caseInfo.ThirdPartyPairs[key]) as IDataDrivenThirdParty;
                CaseContactSqlDataSession.Instance.Delete(caseInfo.ID, thirdParty.Model.Relation);
            }
        }
        
        /*
         * Help method to retrieve all thirdparty information from the database into memory for a case
         * @param caseInfo - containing the information of the case of which the third party needs to be retrieved, would be updated with the thirdparty details
         */
        private void FindThirdParties(ref DataDrivenCaseInfo caseInfo)
        {
            ArrayList caseThirdParties = CasePersonDataSession.Instance.FindByCaseID(caseInfo.ID);
            foreach (CasePersonRelationInfo relation in caseThirdParties)
            {
                IDataDrivenThirdParty newTP = caseInfo.MakeThirdParty(relation.Relation);
                if (newTP == null)
                {
                    CMSLogger.Logger.Error(String.Format("FindThirdParties: Failed to Make a third Party for Case {0}", caseInfo.ID));
                    continue;
                }

                // Replacement and Alias go to the factory along with the stored person id.
                object newValue = ThirdPartyTypeFactoryCache.Instance.GetFactoryByKey(newTP.Model.SqlClass.Value).Find(relation.PersonID, newTP.Model.Replacement, newTP.Model.Alias);
                if (newValue == null)
                {
                    CMSLogger.Logger.Error("Failed to find third party");
                    continue;
                }

                newTP.Value = newValue;
                caseInfo.AddThirdParty(newTP);
            }

            foreach (string key in caseInfo.ThirdPartyKeys)
            {
                IDataDrivenThirdParty thirdParty = (caseInfo.ThirdPartyPairs[key]) as IDataDrivenThirdParty;
                
                IDataDrivenThirdPartyCollection thirdCollPty = caseInfo.ThirdParties(key);
                if (thirdCollPty == null)
                {
                    continue;
                }
                // Contacts load after all parties are added, so each collection already exists.
                thirdCollPty.Contacts.Values = CaseContactSqlDataSession.Instance.FindByCaseID(caseInfo.ID, thirdParty.Model.Relation);
            }

        }

        #endregion

        #region Relationship Methods

        /**
         * Gets all parent child relationships defined on the database
         * @return A Hashtable containing a key of the child case ids mapped to the parent case ids
         */
        public Hashtable GetAllParentChildRelationships()
        {
            //connection to CNM
            SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();

            if (conn == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to get all parent-child relations");
                throw new CMSException("Failed to get parent child relations due to failure to get db connection");
            }

            try
            {
                SqlCommand getRelationssqlcommand = new SqlCommand();

                // The command uses conn, so finally closes it.
                getRelationssqlcommand.Connection = conn;
                getRelationssqlcommand.CommandText = GET_ALL_PARENT_CHILD_RELATIONS_SQL;
                getRelationssqlcommand.Connection.Open();
                
                SqlDataReader reader = getRelationssqlcommand.ExecuteReader();
                while (reader.Read())
                {
                    // Column 0 is parent and column 1 is child, as set by
                    // CREATE_RELATION_TABLE_SQL; the order of columns matters for SELECT *.
                    RelationCache.Instance.AddParentRelationship((int)reader[0], (int)reader[1]);
                }

                reader.Close();

            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to get parent-child relations with command - " + "SELECT * from parent_child_relation", exp);
                throw new CMSException("Failed to get parent child relations. Failed to select from database.");
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            // The cache is returned whole, including entries added before this call.
            return CMS.Cache.RelationCache.Instance.ParentChildRelations;
        }

        /**
         * Adds a relationship to the database from a parent-child model pair
         * This function generates a INSERT SQL to use.
         * The format of this SQL is described in ADD_RELATION_SQL. It is simply - INSERT INTO tablename (parent, child) VALUES(parentid, childid)
         * @param parentId the id of the parent case, if this id does not make a valid relation with the child id, a validation exception will be thrown by the DB
         * @param childCaseId the id of the child case, if this id does not make a valid relation with the child id, a validation exception will be thrown by the DB.
         * @return true if insert happens, false if an exception is thrown
         */
        public bool AddRelationship(int parentId, int childCaseId)
        {
            // Some well placed validation
            if (parentId == InfoBase.INVALID_ID || childCaseId == InfoBase.INVALID_ID)
            {
                // Thrown for an invalid id; the message does not describe that case.
                throw new ArgumentException("DataDrivenModel cannot be null");
            }

            //Get the SQL for getting insert in relations table
            string sql = string.Format(ADD_RELATION_SQL, parentId, childCaseId);

            SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();

            if (conn == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to delete relationship");
                return false;
            }

            try
            {
                //Get a sql command
                SqlCommand insertATtributeCommand = new SqlCommand();
                // The insert runs on conn, which is closed in finally.
                insertATtributeCommand.Connection = conn;

                //Provide the Insert SQL to the command
                insertATtributeCommand.CommandText = sql;
                insertATtributeCommand.Connection.Open();

                insertATtributeCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to insert dd relationship with command - " + sql, exp);
                // Any failure, including a database error, becomes false.
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return true;
        }

        /**
         * Deletes a relationship for a child case
         * This function generates a DELETE SQL to use.
         * The format of this SQL is described as REMOVE_RELATION_SQL. 
         * It is simply - "DELETE WHERE child ="+ childCaseId.
         * @param childCaseId the id for the child case. There must already exist a record of the childcaseid as a child relationship in the databse,
         *  before the function is invoked. 
         * @return true if delete happens, false if an exception is thrown
         */
        public bool DeleteParentRelationship(int childCaseId)
        {
            // Some well placed validation
            if (childCaseId == InfoBase.INVALID_ID)
            {
                throw new ArgumentException("childCaseId cannot be invalid");
            }

            string sql = REMOVE_RELATION_SQL + childCaseId.ToString();
            SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();

            if (conn == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to delete relationship");
                return false;
            }

            try
            {
                SqlCommand insertATtributeCommand = new SqlCommand();
                // The command uses conn, so finally closes it.
                insertATtributeCommand.Connection = conn;

                insertATtributeCommand.CommandText = sql;
                insertATtributeCommand.Connection.Open();

                int rowsAffected = insertATtributeCommand.ExecuteNonQuery();
                // Zero deleted rows still returns true; duplicate pairs can delete more than one
                // row.
                if (rowsAffected == 1)
                {
                    CMSLogger.Logger.Info("Deleted parent child relation for child id - " + childCaseId);
                }

            }
            catch (Exception exp)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to delete dd relationship with command - " + sql, exp);
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return true;
        }

        /**
         * Validates if a table exists in the CNM database
         * This function generates a SELECT * FROM so that to check if a entry matching 
         * the table name passed exists
         * @param tableName the name of the table
         * @return true if the table exists, false if the table does not exist
         */
        public bool ValidateTableExists(string tableName)
        {
            SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();

            if (conn == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to validate database");
                return false;
            }

            bool doesTableExist = false;
            try
            {
                conn.Open();

                // A null SQL text from a null tableName makes ExecuteReader throw, which is caught
                // and returns false.
                SqlCommand selectCommand = new SqlCommand(null, conn);
                selectCommand.CommandText = GetFindTableSql(tableName);

                SqlDataReader dataReader = selectCommand.ExecuteReader();
                //there should be a non empty row if the table exists..
                doesTableExist = dataReader.Read();
                dataReader.Close();

            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to validate existence db table - " + tableName, exp);
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return doesTableExist;
        }
       
        /**
         * Creates a relationship table in the database
         * This function creates a new table called parent_child_relation where the parent case id and child case id 
         * will be stored
         * @return true if the table was created, false otherwise
         */
        public bool CreateRelationshipTable()
        {
            SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Unable to get an SQL connect. Unable to create relation table");
                return false;
            }

            try
            {
                SqlCommand insertAssociationCommand = new SqlCommand();
                insertAssociationCommand.CommandText = CREATE_RELATION_TABLE_SQL;
                insertAssociationCommand.Connection = conn;

                conn.Open();
                // A table that already exists makes this throw a SqlException, so the result is
                // false.
                insertAssociationCommand.ExecuteNonQuery();
            }
            catch (SqlException sexp)
            {
                // Only SqlException is caught; other exceptions propagate after finally closes the
                // connection.
                CMSLogger.Logger.Error("Unable to create table with SQL - " + CREATE_RELATION_TABLE_SQL, sexp);
                return false;
            }
            finally
            {
                conn.Close();
            }

            CMSLogger.Logger.Info("Successfully created relation table with SQL - " + RELATION_TABLE_NAME);

            return true;
        }

        /**
         * Generates the DataDrivenRelationship table name for a given set of DataDrivenModel s
         * This function returns string "<model1SqlName>_<model2SqlName>
         * @param model1 the 
         * @param model2
         * @return
         */
        public string GenerateRelationTableName(IDataDrivenModel model1, IDataDrivenModel model2)
        {
            // For example, models "cnm_a" and "cnm_b" give "cnm_a_cnm_b"; the names are not
            // escaped.
            StringBuilder tableNameBuilder = new StringBuilder(model1.SqlName);
            tableNameBuilder.Append("_");
            tableNameBuilder.Append(model2.SqlName);

            return tableNameBuilder.ToString();
        }

        /**
         * A helper method to get the find table SQL
         * This function returns a string that represents the Find Table SQL.
         * This SQL has MS SQL specific formatting.
         * @param tableName the name of the table 
         * @return the find table SQL
         */
        private string GetFindTableSql(string tableName)
        {
            if (tableName == null)
            {
                return null;
            }

            //Truncate leading and trailing whitespace
            tableName = tableName.Trim();

            StringBuilder findTableBuilder = new StringBuilder("SELECT * FROM sysobjects WHERE name='");
            // Quotes are doubled, so the name stays inside the string literal.
            findTableBuilder.Append(tableName.Replace("'", "''"));
            findTableBuilder.Append("'");

            return findTableBuilder.ToString();
        }

        #endregion
    }
}
