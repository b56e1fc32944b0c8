/*
 * Stores workflow auto-start rules in SQL Server: one row per rule in a main table, plus link
 * tables for each rule's actions and its users. Save writes a rule by first deleting any existing
 * rows for its ID and then inserting the rule row followed by every action link and user link. The
 * Find overloads read the matching rule rows, turn each row back into an object with ToAutoStart,
 * then run two more queries per rule to fill in its sorted actions and its users. Every statement
 * opens its own connection from ConnectionManager, and no transaction spans the steps.
 * GetTableDescriptors describes the three tables so the base data tier can create them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using CMS.Business.Workflow;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;

namespace CMS.Data.Workflow {
    /// <summary>
    /// Data tier for auto-start rules, usually reached through the shared Instance. The public
    /// constructor also allows separate instances, but these keep no state of their own.
    /// </summary>
    class AutoStartPersistence : ASqlDataTier {

        /// <summary>
        /// Main table with one row per rule. Its id is the key that both link tables refer to
        /// through autostartid_fk.
        /// </summary>
        private static readonly string TABLE = "workflowautostart";
        /// <summary>
        /// Link table with one row per action a rule reacts to. Each row stores the integer value
        /// of an AutoStartAction.
        /// </summary>
        private static readonly string ACTION_TABLE_RELATION = "workflowautostart_action";
        /// <summary>
        /// Link table with one row per user or role entry attached to a rule.
        /// </summary>
        private static readonly string USER_TABLE_RELATION = "workflowautostart_user";


        private static readonly AutoStartPersistence instance = new AutoStartPersistence();

        public static AutoStartPersistence Instance {
            get {
                return instance;
            }
        }

        public AutoStartPersistence() {
        }


        /// <summary>
        /// Writes the whole rule and returns true, or logs the exception and returns false. The
        /// argument is passed by ref because a new rule (ID -1) is given its ID here, and the
        /// caller sees that new ID afterwards.
        /// </summary>
        public bool Save(ref IAutoStartInfo autoStartInfo) {
            try {
                // An existing rule is replaced, not updated. Delete removes its main row and all
                // its link rows, so the inserts below can write the current state from scratch
                // without leaving stale action or user links behind.
                if (autoStartInfo.ID != -1) {
                    Delete(autoStartInfo);
                } else {
                    autoStartInfo.ID = UidGenerater.Instance.Next;
                }

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandText = string.Format("insert into {0} (id, documentid_fk, name, formula) VALUES (@id, @documentid_fk, @name, @formula)", TABLE);
                // The parameters are declared here with placeholder values and get their real
                // values below, after the connection is attached.
                sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = -1;
                sqlCommand.Parameters.Add("@documentid_fk", SqlDbType.Int).Value = -1;
                sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar, 75).Value = string.Empty;
                sqlCommand.Parameters.Add("@formula", SqlDbType.NVarChar, 3000).Value = string.Empty;
                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand) {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters["@id"].Value = autoStartInfo.ID;
                        sqlCommand.Parameters["@documentid_fk"].Value = autoStartInfo.Template.ID;
                        // Model and Attribute are packed into one name column as
                        // "Model.Attribute", or just "Model" when there is no attribute.
                        // ToAutoStart splits them apart again, so the two methods must agree on
                        // this format.
                        sqlCommand.Parameters["@name"].Value = string.IsNullOrEmpty(autoStartInfo.Attribute) ? autoStartInfo.Model : string.Format("{0}.{1}", autoStartInfo.Model, autoStartInfo.Attribute);
                        sqlCommand.Parameters["@formula"].Value = autoStartInfo.Formula;
                        sqlCommand.Connection.Open();
                        sqlCommand.ExecuteNonQuery();
                    }
                }

                // From here on, each insert runs on its own connection with no shared transaction.
                // If one throws, the rows already written stay in place and the method returns
                // false.
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.CommandText = string.Format("insert into {0} (autostartid_fk, actionid) VALUES (@autostartid_fk, @actionid)", ACTION_TABLE_RELATION);
                sqlCommand2.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
                sqlCommand2.Parameters.Add("@actionid", SqlDbType.Int).Value = -1;
                // Inserts one row per action. An empty Actions list writes no rows.
                foreach (AutoStartAction item in autoStartInfo.Actions) {
                    using (SqlConnection sqlConnection2 = ConnectionManager.GetInstance().MakeSqlConnection()) {
                        using (sqlCommand2) {
                            sqlCommand2.Connection = sqlConnection2;
                            sqlCommand2.Connection.Open();
                            sqlCommand2.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                            sqlCommand2.Parameters["@actionid"].Value = item;
                            sqlCommand2.ExecuteNonQuery();
                        }
                    }
                }

                // Inserts one row per user entry, all under the same rule ID.
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.CommandText = string.Format("insert into {0} (autostartid_fk, userrole, userroleid, attribute, isowner) VALUES (@autostartid_fk, @userrole, @userroleid, @attribute, @isowner)", USER_TABLE_RELATION);
                sqlCommand3.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
                sqlCommand3.Parameters.Add("@userrole", SqlDbType.NVarChar, 50).Value = -1;
                sqlCommand3.Parameters.Add("@userroleid", SqlDbType.NVarChar, 50).Value = -1;
                sqlCommand3.Parameters.Add("@attribute", SqlDbType.NVarChar, 75).Value = -1;
                sqlCommand3.Parameters.Add("@isowner", SqlDbType.Int).Value = -1;
                foreach (IAutoStartUser autoStartUser in autoStartInfo.Users) {
                    using (SqlConnection sqlConnection3 = ConnectionManager.GetInstance().MakeSqlConnection()) {
                        using (sqlCommand3) {
                            sqlCommand3.Connection = sqlConnection3;
                            sqlCommand3.Connection.Open();
                            sqlCommand3.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                            sqlCommand3.Parameters["@userrole"].Value = autoStartUser.UserRole;
                            sqlCommand3.Parameters["@userroleid"].Value = autoStartUser.UserRoleId;
                            sqlCommand3.Parameters["@attribute"].Value = autoStartUser.Attribute;
                            sqlCommand3.Parameters["@isowner"].Value = autoStartUser.IsOwner;
                            sqlCommand3.ExecuteNonQuery();
                        }
                    }
                }

                return true;
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Removes the rule row and all its action and user links by ID, and returns true. On error
        /// it logs and returns false. Save also calls it to clear a rule before writing it again.
        /// The three deletes each commit on their own, so a failure partway leaves the earlier
        /// deletes in effect.
        /// </summary>
        public bool Delete(IAutoStartInfo autoStartInfo) {
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandText = string.Format("delete from {0} where id=@id", TABLE);
                sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = -1;
                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand) {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters["@id"].Value = autoStartInfo.ID;
                        sqlCommand.Connection.Open();
                        sqlCommand.ExecuteNonQuery();
                    }
                }

                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.CommandText = string.Format("delete from {0} where autostartid_fk=@autostartid_fk", ACTION_TABLE_RELATION);
                sqlCommand2.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
                using (SqlConnection sqlConnection2 = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand2) {
                        sqlCommand2.Connection = sqlConnection2;
                        sqlCommand2.Connection.Open();
                        sqlCommand2.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                        sqlCommand2.ExecuteNonQuery();
                    }
                }

                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.CommandText = string.Format("delete from {0} where autostartid_fk=@autostartid_fk", USER_TABLE_RELATION);
                sqlCommand3.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
                using (SqlConnection sqlConnection3 = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand3) {
                        sqlCommand3.Connection = sqlConnection3;
                        sqlCommand3.Connection.Open();
                        sqlCommand3.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                        sqlCommand3.ExecuteNonQuery();
                    }
                }

                return true;
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Loads every rule in the main table with its actions and users. Unlike Save and Delete,
        /// errors are logged and then rethrown to the caller.
        /// </summary>
        public List<IAutoStartInfo> Find() {
            try {
                List<IAutoStartInfo> list = new List<IAutoStartInfo>();
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandText = string.Format("select * from {0}", TABLE);
                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand) {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Connection.Open();
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader()) {
                            while (sqlDataReader.Read()) {
                                list.Add(ToAutoStart(sqlDataReader));
                            }
                        }
                    }
                }

                // Actions and users are loaded after the reader above has closed, with two more
                // queries per rule. The action list is sorted with AutoStartActionComparer, so
                // callers see a stable order no matter how the rows come back.
                foreach (IAutoStartInfo autoStart in list) {
                    autoStart.Actions = FindAutoStartActions(autoStart);
                    autoStart.Actions.Sort(new AutoStartActionComparer());
                }

                foreach (IAutoStartInfo autoStart in list) {
                    autoStart.Users = FindAutoStartUsers(autoStart);
                }

                return list;
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Returns how many action links match the model and the action. It returns 0 when nothing
        /// matches or when the query fails, after logging the error, so a failure cannot be told
        /// apart from an empty result.
        /// </summary>
        public int FindCount(string model, AutoStartAction action) {
            try {
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    // This counts one row per matching action link. A name matches if it equals
                    // the model or starts with the model text followed by a dot, so rules stored as
                    // "Model.Attribute" are counted along with the model's own rules.
                    using (SqlCommand cmd = new SqlCommand(string.Format("select count(*) from [{0}] inner join [{1}] on [{0}].id=[{1}].[autostartid_fk] where ([{0}].[name]=@name  or [{0}].[name] like @namelike) " + "and [{1}].[actionid]=@action", TABLE, ACTION_TABLE_RELATION), connection)) {
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 75).Value = model;
                        // The trailing ".%" turns @namelike into a prefix pattern. For example, the
                        // model "Order" gives "Order.%".
                        cmd.Parameters.Add("@namelike", SqlDbType.NVarChar, 75).Value = string.Format("{0}.%", model);
                        cmd.Parameters.Add("@action", SqlDbType.Int).Value = action;
                        cmd.Connection.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        int result;
                        if (dr.Read()) {
                            // count(*) comes back as a SQL int, so the direct cast to int matches
                            // its type.
                            result = (int)dr[0];
                        } else { result = 0; }
                        dr.Close();
                        cmd.Connection.Close();
                        return result;
                    }
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Finds rules by their stored name. With like = false, only the exact name matches, so
        /// "Order" finds rules stored as "Order" but not "Order.Total". With like = true, the model
        /// is wrapped as "%Order%", which matches any name containing it, such as "Order",
        /// "Order.Total" or "PurchaseOrder". The columns use a case-insensitive collation, so both
        /// forms ignore case.
        /// </summary>
        public List<IAutoStartInfo> Find(string model, bool like = false) {
            try {
                List<IAutoStartInfo> result = new List<IAutoStartInfo>();
                using (SqlConnection connection = ConnectionManager.NewConnection) {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, connection)) {
                        if (like) {
                            cmd.CommandText = string.Format("select * from [{0}] where name like @name", TABLE);
                            cmd.Parameters.Add("@name", SqlDbType.NVarChar, 75).Value = string.Format("%{0}%", model);
                        } else {
                            cmd.CommandText = string.Format("select * from [{0}] where name=@name", TABLE);
                            cmd.Parameters.Add("@name", SqlDbType.NVarChar, 75).Value = model;
                        }
                        cmd.Connection.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read()) {
                            result.Add(ToAutoStart(dr));
                        }
                        dr.Close();
                        cmd.Connection.Close();
                    }
                }
                // Same loading of links as in the parameterless Find: sorted actions first, then
                // users, one query per rule for each.
                foreach (IAutoStartInfo autoStart in result) {
                    autoStart.Actions = FindAutoStartActions(autoStart);
                    autoStart.Actions.Sort(new AutoStartActionComparer());
                }
                foreach (IAutoStartInfo autoStart in result) {
                    autoStart.Users = FindAutoStartUsers(autoStart);
                }
                return result;
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Filters the exact-name results of Find(model, false) down to the rules whose action list
        /// contains the given action. Rules stored as "Model.Attribute" are therefore left out,
        /// unlike in FindCount. There is no try block here, so exceptions rethrown by Find reach
        /// the caller.
        /// </summary>
        public List<IAutoStartInfo> Find(string model, AutoStartAction action) {
            List<IAutoStartInfo> result = new List<IAutoStartInfo>();
            var list = Instance.Find(model, false);
            foreach (var item in list) {
                if (item.Actions.Contains(action)) {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads the rules linked to a document through documentid_fk, with their sorted actions
        /// and users. Errors are logged and rethrown.
        /// </summary>
        public List<IAutoStartInfo> Find(IDocumentInfo documentInfo) {
            try {
                List<IAutoStartInfo> list = new List<IAutoStartInfo>();
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandText = string.Format("select * from {0} where documentid_fk=@documentid_fk", TABLE);
                sqlCommand.Parameters.Add("@documentid_fk", SqlDbType.Int).Value = -1;
                using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                    using (sqlCommand) {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters["@documentid_fk"].Value = documentInfo.ID;
                        sqlCommand.Connection.Open();
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader()) {
                            while (sqlDataReader.Read()) {
                                list.Add(ToAutoStart(sqlDataReader));
                            }
                        }
                    }
                }

                foreach (IAutoStartInfo autoStart in list) {
                    using (ConnectionManager.GetInstance().MakeSqlConnection()) {
                        autoStart.Actions = FindAutoStartActions(autoStart);
                        autoStart.Actions.Sort(new AutoStartActionComparer());
                    }
                }

                foreach (IAutoStartInfo autoStart in list) {
                    autoStart.Users = FindAutoStartUsers(autoStart);
                }

                return list;
            } catch (Exception exception) {
                CMSLogger.Logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Reads the user link rows for one rule. The casts require non-null values of matching
        /// types, which the table definition ensures through NOT NULL columns with defaults.
        /// isowner is a bit column and reads back as bool.
        /// </summary>
        private List<IAutoStartUser> FindAutoStartUsers(IAutoStartInfo autoStartInfo) {
            List<IAutoStartUser> list = new List<IAutoStartUser>();
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = string.Format("select * from {0} where autostartid_fk=@autostartid_fk", USER_TABLE_RELATION);
            sqlCommand.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                using (sqlCommand) {
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    sqlCommand.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader()) {
                        while (sqlDataReader.Read()) {
                            IAutoStartUser autoStartUser = new AutoStartUser();
                            autoStartUser.UserRole = (string)sqlDataReader["userrole"];
                            autoStartUser.UserRoleId = (string)sqlDataReader["userroleid"];
                            autoStartUser.Attribute = (string)sqlDataReader["attribute"];
                            autoStartUser.IsOwner = (bool)sqlDataReader["isowner"];
                            list.Add(autoStartUser);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Reads the action link rows for one rule and casts each stored integer back to
        /// AutoStartAction. The list comes back in database order, and the callers sort it
        /// afterwards.
        /// </summary>
        private List<AutoStartAction> FindAutoStartActions(IAutoStartInfo autoStartInfo) {
            List<AutoStartAction> list = new List<AutoStartAction>();
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = string.Format("select * from {0} where autostartid_fk=@autostartid_fk", ACTION_TABLE_RELATION);
            sqlCommand.Parameters.Add("@autostartid_fk", SqlDbType.Int).Value = -1;
            using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection()) {
                using (sqlCommand) {
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    sqlCommand.Parameters["@autostartid_fk"].Value = autoStartInfo.ID;
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader()) {
                        while (sqlDataReader.Read()) {
                            list.Add((AutoStartAction)(int)sqlDataReader["actionid"]);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a rule from the current reader row. The Actions and Users lists are not filled in
        /// here; the calling Find methods load them afterwards.
        /// </summary>
        private IAutoStartInfo ToAutoStart(SqlDataReader reader) {
            IAutoStartInfo autoStartInfo = new AutoStartInfo();
            autoStartInfo.ID = (int)reader["id"];
            string text = (string)reader["name"];
            // Splits the stored name at dots so that an attribute suffix can be separated from the
            // model name.
            string[] array = text.Split('.');
            // The whole name is kept as the model when the model cache knows it, since a model
            // name may itself contain dots, or when there is no dot at all. Otherwise only the
            // last dot separates the two parts. For example, if "Sales.Order.Total" is not a known
            // model, Model becomes "Sales.Order" and Attribute becomes "Total".
            if (DDMdlCache.Instance.GetModel(text) != null || array.Length == 1) {
                autoStartInfo.Model = text;
            } else {
                autoStartInfo.Model = string.Join(".", array.Take(array.Length - 1));
                autoStartInfo.Attribute = array[array.Length - 1];
            }

            // The template document is looked up by its ID through the master document session for
            // every row read.
            autoStartInfo.Template = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument((int)reader["documentid_fk"]);
            autoStartInfo.Formula = (string)reader["formula"];
            return autoStartInfo;
        }

        /// <summary>
        /// Describes the three tables, each with its creation script, so the base data tier can
        /// build the schema.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors() {
            var results = new List<TableDescriptor>();

            // The names use the case-insensitive Latin1_General_CI_AS collation, so the name
            // comparisons in FindCount and in both forms of Find ignore case.
            const string TABLE_CREATION = @"CREATE TABLE [dbo].[workflowautostart](
	            [id] [int] NOT NULL,
	            [name] [NVarChar](75) COLLATE Latin1_General_CI_AS NOT NULL,
	            [documentid_fk] [int] NOT NULL,
            PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]";
            // formula is not in the creation script. It is added as a separate column with a NOT
            // NULL default of '' and is tagged with a version string, so rows that existed before
            // the column was added read back with an empty formula.
            var columnDescriptor1 = new TableDescriptor.ColumnDescriptor("formula",
                    "ALTER TABLE [dbo].[workflowautostart] ADD [formula] [NVarChar](3000) NOT NULL DEFAULT('')",
                    "3.2.4");

            TableDescriptor table1 = new TableDescriptor(TABLE,
                TABLE_CREATION, new List<TableDescriptor.ColumnDescriptor>() { columnDescriptor1 });
            results.Add(table1);

            // This table has no key or constraint, so the database itself does not stop duplicate
            // action rows for a rule. Save avoids them only by deleting the old rows before
            // inserting new ones.
            const string TABLE_CREATION2 = @"CREATE TABLE [dbo].[workflowautostart_action](
	            [autostartid_fk] [int] NOT NULL,
	            [actionid] [int] NOT NULL
            ) ON [PRIMARY]";
            TableDescriptor table2 = new TableDescriptor(ACTION_TABLE_RELATION,
                TABLE_CREATION2, new List<TableDescriptor.ColumnDescriptor>());
            results.Add(table2);

            // Every column except the foreign key has a default, so the casts in
            // FindAutoStartUsers always get a non-null value.
            const string TABLE_CREATION3 = @"CREATE TABLE [dbo].[workflowautostart_user](
	            [autostartid_fk] [int] NOT NULL,
	            [userrole] [NVarChar](50) COLLATE Latin1_General_CI_AS NOT NULL DEFAULT (''),
	            [userroleid] [NVarChar](50) COLLATE Latin1_General_CI_AS NOT NULL DEFAULT (''),
	            [attribute] [NVarChar](75) COLLATE Latin1_General_CI_AS NOT NULL DEFAULT (''),
	            [isowner] [bit] NOT NULL DEFAULT ((0))
            ) ON [PRIMARY]";
            TableDescriptor table3 = new TableDescriptor(USER_TABLE_RELATION,
              TABLE_CREATION3, new List<TableDescriptor.ColumnDescriptor>());
            results.Add(table3);

            return results;
        }

    }

}
