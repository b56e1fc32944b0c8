using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;

namespace CMS.Data.Hooks
{
    /// <summary>
    /// This class outlines the EntityContext table.
    /// The intent of this table is to expedite the retrieval of associated Cases/Projects/Documents for any given Entity.
    /// 
    /// Given that all enitites are many-to-many, it has taken 5-15 seconds for this data to be calculated in the past
    /// coupled with the fact that it resulted in database loading and relatively frequent db pooling errors.
    /// </summary>
    /// <remarks>
    /// It is worth noting that this table does not support maintaining a context when the context record itself no longer has any awareness of the related enitity.
    /// 
    /// Possible examples include the deletion of a Contact or the deletion of a Case from which a Contact is derived.
    ///
    /// In some cases this may be a relatively rare limitation as a record will more often be altered than deleted (ie: deletion vs revocation of trusteeship)
    /// In other cases such as with a Contact (ie: client, provider, committee) these are more often deleted.
    /// In all cases at least some context will be maintianed as Cases/Projects/Documents are explicitly aware of Entities of all types regardless of the importance of rest of the Case/Project/Document.
    /// </remarks>
    public class EntityContextPersistence
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        static EntityContextPersistence instance = new EntityContextPersistence();
        
        /// <summary>
        /// Singleton instance access
        /// </summary>
        public static EntityContextPersistence Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Singleton private constructor
        /// </summary>
        private EntityContextPersistence()
        {
            // Runs once when the static instance is first touched, so every process makes sure the
            // table and its indexes exist before any read or write. A failure is logged and
            // swallowed, so the instance is still handed out even when the table is missing.
            ValidateDatabase();            
        }

        /// <summary>
        /// Ensures the EntityContextTable exists
        /// </summary>
        private bool ValidateDatabase()
        {
            // Returns true only when the table exists and every missing index was created. Any SQL
            // error is logged and gives false instead of being thrown.
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(null, conn))
            {
                try
                {
                    // Looks the table up by name only, so any object called EntityContext, of any
                    // type or owner, counts as existing and stops the create.
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='EntityContext'";
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // One row is enough to know the table exists. The reader must be closed before
                    // the same command runs again, because the connection allows only one open
                    // reader.
                    bool exists = reader.Read();
                    reader.Close();
                    StringBuilder sql = null;
                    if (!exists)
                    {
                        sql = new StringBuilder();
                        // Every column is not null. That is why Find and the other readers cast
                        // the fields straight to int or string without checking for DBNull.
                        sql.Append("CREATE TABLE dbo.[EntityContext](");
                        sql.Append("[fk_ancestor_id] int not null,");                       
                        sql.Append("[ancestor_modelid] [NVarChar](250) not null,");
                        sql.Append("[ancestorname] [NVarChar](500) not null,");
                        sql.Append("[contextType] [NVarChar](250) not null,");
                        sql.Append("[decorator] [NVarChar](250) not null,");
                        sql.Append("[fk_entity_id] int not null)");
                        cmd.CommandText = sql.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    //Check that all the indexes are there
                    List<string> attributes = new List<string>() { "fk_ancestor_id", "contexttype", "decorator", "fk_entity_id" };
                    // Reads every index row on the table, including the heap entry, whose name is
                    // null.
                    cmd.CommandText = string.Format("select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}')", "EntityContext");
                    reader = cmd.ExecuteReader();
                    List<string> found = new List<string>();
                    while(reader.Read())
                    {
                        // If this is a non-enforced index, it will yield a dbnull for name
                        if (reader["name"] is DBNull) { continue; }
                        string name = reader["name"] as string;
                        name = name.ToLower();
                        // Strips the "idx" prefix so "idxfk_entity_id" becomes "fk_entity_id" and
                        // can be matched against the list. An index with any other naming is not
                        // recognised, so a second index would be created for that column.
                        if (name.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                        {
                            name = name.Substring(3, name.Length - 3);
                        }
                        // Whatever is left in the list after this loop has no index yet and gets
                        // one created below.
                        if (attributes.Contains(name))
                        {
                            attributes.Remove(name);
                        }                        
                    }
                    reader.Close();
                    foreach (string attribute in attributes)
                    {
                        // Each index is named "idx" plus its column, which is the form the loop
                        // above looks for on the next start. Changing this pattern would make
                        // every start create the indexes again.
                        cmd.CommandText = string.Format("CREATE INDEX idx{0} ON {1} ({0})", attribute, "EntityContext");
                        cmd.ExecuteNonQuery();
                    }
                    cmd.Connection.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("While attempting to validate EntityContext table", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Distinct Known Decorators
        /// </summary>
        /// <returns>List of Decorators</returns>
        public List<string> DistinctDecorators(DecoratorSource source)
        {
            // Builds the role labels offered for a decorator: entity model names, the distinct
            // role names stored for contacts, party roles for TransientEntity only, and the
            // configured well-known labels. The list is deduplicated without regard to case, has
            // the empty label removed and is sorted. Any error gives an empty list.
            List<string> decorators;
            try
            {
                decorators = new List<string>();

                IDataDrivenModel contactModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);

                foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, false))
                {
                    // The contact model itself is left out because its labels come from its
                    // business-type values further down.
                    if (contactModel != null && model == contactModel) { continue; }

                    // Model names are added as they come, with no duplicate check, so two models
                    // with the same trimmed name both appear. Only the later sources are
                    // deduplicated.
                    decorators.Add(model.ModelName.Trim());
                }

                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    #region Contact Decorators
                    if (contactModel != null && !string.IsNullOrEmpty(contactModel.SqlName))
                    {
                        // The business-type attribute points through its "model" setting to a
                        // lookup model. Its NAME column is read, or ROLE when NAME has no column.
                        IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(KnownContactAttributeRoles.BUSINESSTYPE, contactModel, false);
                        if (attributeModel != null && attributeModel.SqlClass != null && attributeModel.SqlClass.Attributes.ContainsKey("model"))
                        {
                            contactModel = DDMdlCache.Instance.GetModel((string)attributeModel.SqlClass.Attributes["model"]);
                            if (contactModel != null)
                            {
                                attributeModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, contactModel, false);
                                if (attributeModel == null || string.IsNullOrWhiteSpace(attributeModel.SqlName))
                                {
                                    attributeModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ROLE, contactModel, false);
                                }

                                if (attributeModel != null && !string.IsNullOrEmpty(attributeModel.SqlName))
                                {
                                    // The column and table names come from model metadata and are
                                    // put straight into the SQL, wrapped in brackets.
                                    cmd.CommandText = string.Format("SELECT DISTINCT([{0}]) FROM [{1}]", attributeModel.SqlName, contactModel.SqlName);
                                    // The connection is opened here and closed after the read. The
                                    // party block below opens it again, so these open and close
                                    // calls must stay paired.
                                    cmd.Connection.Open();
                                    SqlDataReader reader = cmd.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        // GetString throws on a NULL value. That error is caught
                                        // by the outer catch, and the whole list then comes back
                                        // empty.
                                        string decorator = (reader.GetString(0)).Trim();
                                        // Labels are compared without regard to case, so "client"
                                        // from the table is dropped when "Client" is already in
                                        // the list. The first spelling seen is the one kept.
                                        if (!decorators.Contains(decorator, StringComparer.CurrentCultureIgnoreCase))
                                        {
                                            decorators.Add(decorator);
                                        }
                                    }
                                    cmd.Connection.Close();
                                }
                            }
                        }
                    }
                    #endregion
                    #region Loop Parties Decorators
                    // Party role labels are added only when asked for through ContactAndParty.
                    if (source == DecoratorSource.ContactAndParty)
                    {
                        IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PARTY);
                        if (model != null && !string.IsNullOrEmpty(model.SqlName))
                        {
                            // Same lookup chain as the contact block, but it starts from the party
                            // model's "Roles" attribute.
                            IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute("Roles", model, false);
                            if (attributeModel != null && attributeModel.SqlClass != null && attributeModel.SqlClass.Attributes.ContainsKey("model"))
                            {
                                model = DDMdlCache.Instance.GetModel((string)attributeModel.SqlClass.Attributes["model"]);
                                if (model != null)
                                {
                                    attributeModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, model, false);
                                    if (attributeModel == null || string.IsNullOrWhiteSpace(attributeModel.SqlName))
                                    {
                                        attributeModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ROLE, model, false);
                                    }

                                    if (attributeModel != null && !string.IsNullOrEmpty(attributeModel.SqlName))
                                    {
                                        cmd.CommandText = string.Format("SELECT DISTINCT([{0}]) FROM [{1}]", attributeModel.SqlName, model.SqlName);
                                        cmd.Connection.Open();
                                        SqlDataReader reader = cmd.ExecuteReader();
                                        while (reader.Read())
                                        {
                                            string decorator = (reader.GetString(0)).Trim();
                                            if (!decorators.Contains(decorator, StringComparer.CurrentCultureIgnoreCase))
                                            {
                                                decorators.Add(decorator);
                                            }
                                        }
                                        cmd.Connection.Close();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region Well Known Decorators
                    // Semicolon-separated labels, with "Client;Party;Parties" used when the
                    // setting is missing. Blank entries, for example from ";;", are skipped and
                    // the others are trimmed before the duplicate check.
                    string[] wellKnowDecorators = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.decorator.source.parties", "Client;Party;Parties").Split(';');
                    // Split never returns null, so this check always passes.
                    if (wellKnowDecorators != null)
                    {
                        foreach (string party in wellKnowDecorators)
                        {
                            if (string.IsNullOrWhiteSpace(party)) { continue; }
                            if (!decorators.Contains(party.Trim(), StringComparer.CurrentCultureIgnoreCase))
                            {
                                decorators.Add(party.Trim());
                            }
                        }
                    }
                    #endregion

                    // Blank decorators were potentially derived from the use of string.empty or other fallback scenarios
                    decorators.Remove(string.Empty);
                    // Sort the decorators
                    decorators.Sort();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                decorators = new List<string>();
            }
            return decorators;
        }
        
        /// <summary>
        /// Finds EntityContexts by the EntityId
        /// </summary>
        /// <param name="entityId">Id of the entity</param>        
        /// <returns>Collection of EntityInvolvement</returns>
        public List<EntityInvolvement> FindByEntityId(int entityId)
        {
            // The id is an int, so formatting it into the SQL can only give digits and a minus
            // sign.
            return Find(string.Format("select distinct * from [entitycontext] where [fk_entity_id]={0}", entityId));
        }

        /// <summary>
        /// Finds EntityContexts by the AncestorId
        /// </summary>
        /// <param name="ancestorId">Id of the ancestor</param>        
        /// <returns>Collection of EntityInvolvement</returns>
        public List<EntityInvolvement> FindByAncestorId(int ancestorId)
        {
            return Find(string.Format("select distinct * from [entitycontext] where [fk_ancestor_id]={0}", ancestorId));
        }

        /// <summary>
        /// Find entity contexts based on the str part of the command text only
        /// </summary>
        /// <param name="commandText">SQL to execute</param>
        /// <returns>Found entity contexts or empty list</returns>
        private List<EntityInvolvement> Find(string commandText)
        {
            // Opens its own connection for each call. A SQL error is not caught here and goes to
            // the caller. When nothing matches, the result is an empty list.
            List<EntityInvolvement> involvements = new List<EntityInvolvement>();
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(commandText, conn))
            {
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    EntityInvolvement involvement = new EntityInvolvement();
                    // These casts depend on every column being not null, which is set where the
                    // table is created.
                    involvement.EntityId        = (int)reader["fk_entity_id"];
                    involvement.Id              = (int)reader["fk_ancestor_id"];
                    involvement.ModelName       = (string)reader["ancestor_modelid"];
                    involvement.DisplayName     = (string)reader["ancestorname"];
                    involvement.ContextType     = (string)reader["contexttype"];
                    involvement.Decorator       = (string)reader["decorator"];                    
                    involvements.Add(involvement);
                }
            }
            return involvements;
        }

        /// <summary>
        /// Finds EntityContexts by the EntityIds, recursive limits iterations
        /// </summary>
        /// <param name="entityIds">List of entity ids</param>
        /// <param name="recursive">Recursion limiter</param>
        /// <returns>Collection of EntityInvolvement</returns>
        public Dictionary<int /*EntityID*/, List<EntityInvolvement>> FindByEntityIds(List<int> entityIds, List<IDataDrivenModel> models, bool recursive = false)
        {
            // Holds each entity id mapped to its involvements. Every entity already in the map is
            // skipped on later rounds of the search.
            Dictionary<int /*EntityID*/, List<EntityInvolvement>> involvements = new Dictionary<int /*EntityID*/, List<EntityInvolvement>>();
            // With recursive off, only the given ids and their aggregators are searched. With it
            // on, the search goes on through the ids of every involvement it finds.
            _FindByEntityIds(entityIds, models, ref involvements, recursive);
            return involvements;
        }

        /// <summary>
        /// Add any aggregated entities not in already in the EntityContext table (weird but true)
        /// </summary>
        /// <param name="entityIds">List up entity ids to check for one to many relationships</param>
        /// <param name="models">List of target models</param>
        /// <param name="involvements">Up top this point, found context</param>        
        /// <param name="ancestors">List of entities to check for context</param>
        private void AddAggregators(List<int> entityIds, List<IDataDrivenModel> models, ref Dictionary<int /*EntityID*/, List<EntityInvolvement>> involvements, ref List<int> ancestors)
        {
            // Builds an IN list such as "4,9,12" from the ids. The ids are ints, so only digits
            // and commas go into the SQL.
            StringBuilder idCommandText = new StringBuilder();
            foreach(int entityId in entityIds)
            {
                if(idCommandText.Length != 0)
                {
                    idCommandText.Append(",");
                }
                idCommandText.Append(entityId);
            }

            // Looks at each aggregating entity model through dd_manytomany, because the
            // EntityContext table never stores these links.
            foreach (IDataDrivenModel ddMdl in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
            {
                // Models the caller did not ask for are skipped here.
                if (models != null && models.Count != 0 && !models.Contains(ddMdl))
                    continue;

                // A model with no aggregated-entity column, or with no display name and no name
                // column, cannot be joined or labelled, so it is skipped.
                IDataDrivenAttributeModel aggEntAttr = EntityUtil.GetAggregatedEntityAttribute(ddMdl);
                if(aggEntAttr == null || string.IsNullOrWhiteSpace(aggEntAttr.SqlName))
                {
                    continue;
                }
                IDataDrivenAttributeModel nameAttrMdl = EntityUtil.GetAttribute(KnownEntityAttributeRoles.DISPLAY_NAME, ddMdl, false);
                if (nameAttrMdl == null || string.IsNullOrWhiteSpace(nameAttrMdl.SqlName))
                {
                    nameAttrMdl = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, ddMdl, false);
                    if (nameAttrMdl == null || string.IsNullOrWhiteSpace(nameAttrMdl.SqlName))
                    {
                        continue;
                    }
                }
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // Unlike the main search, this runs for every id passed in, even ids already
                    // in the map. That can add aggregator involvements that are already there.
                    cmd.CommandText = string.Format("select distinct dd_entity.id as entityid, [{0}].id as aggid, [{0}].[{1}] as aggname from [{0}] inner join dd_manytomany on [{0}].[{2}] = dd_manytomany.fkid inner join dd_entity on dd_manytomany.pkid = dd_entity.id where dd_entity.id in ({3})", ddMdl.SqlName, nameAttrMdl.SqlName, aggEntAttr.SqlName, idCommandText.ToString());
                    // Rows flagged as deleted are filtered out. Client models always use the
                    // column "deleted". Other models use the column mapped to their "deleted"
                    // attribute, and only when that column has a name.
                    if (ddMdl is Business.DataDriven.IDataDrivenClientModel || EntityUtil.GetAttribute("deleted", ddMdl, false) != null)
                    {
                        string sqlName = "deleted";
                        if (!(ddMdl is Business.DataDriven.IDataDrivenClientModel))
                        {
                            sqlName = EntityUtil.GetAttribute("deleted", ddMdl, false).SqlName;
                        }
                        if (!string.IsNullOrWhiteSpace(sqlName))
                        {
                            // Appended after the WHERE clause, so it narrows the results with AND.
                            cmd.CommandText = string.Format("{0} AND [{1}]=0", cmd.CommandText, sqlName);
                        }
                    }
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        EntityInvolvement involvement = new EntityInvolvement();
                        int entityId = (int)reader["entityid"];
                        if (!involvements.ContainsKey(entityId))
                        {
                            involvements[entityId] = new List<EntityInvolvement>();
                        }
                        List<EntityInvolvement> involvementsForEntityId = involvements[entityId];

                        involvement.EntityId = entityId;
                        involvement.Id = (int)reader["aggid"];
                        // A new aggregator id goes into the caller's follow-up list so the
                        // recursive step can look up its own contexts. Ids already searched or
                        // already queued are not added again.
                        if(!involvements.ContainsKey(involvement.Id) && !ancestors.Contains(involvement.Id))
                        { 
                            ancestors.Add(involvement.Id); // Will need to search for this id
                        }
                        involvement.DisplayName = (string)reader["aggname"];
                        // Model id and model name fill ModelName and ContextType. The decorator is
                        // empty because no role is stored for an aggregator link.
                        involvement.ModelName = ddMdl.ID;
                        involvement.ContextType = ddMdl.ModelName;
                        involvement.Decorator = string.Empty;
                        involvementsForEntityId.Add(involvement);
                    }
                    reader.Close();
                    cmd.Connection.Close();
                }

            }
        }

        /// <summary>
        /// Implementation of the FindByEntityIds
        /// </summary>
        /// <param name="entityIds">List of entity ids</param>
        /// <param name="involvements">By Ref - Results accumulator</param>
        /// <param name="recursive">Recursion limiter</param>
        private void _FindByEntityIds(List<int> entityIds, List<IDataDrivenModel> models, ref Dictionary<int /*EntityID*/, List<EntityInvolvement>> involvements, bool recursive = false)
        {
            // An empty list ends the recursion right away.
            if (entityIds.Count == 0) { return; }   
            
            // Holds ancestor ids found in this round that have not yet been searched. They become
            // the ids for the next recursive round.
            List<int> followups = new List<int>(24);
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
            {
                //Build a Where clause out of these ids
                StringBuilder inClause = new StringBuilder();
                foreach (int entityId in entityIds)
                {
                    // Ids already in the map were searched before. Skipping them is what stops the
                    // recursion from going round in cycles.
                    if (involvements.ContainsKey(entityId)) { continue; }
                    // Builds the filter as OR terms rather than an IN list. The ids are ints, so
                    // formatting them in directly gives only numbers.
                    inClause.AppendFormat("{0}[EntityContext].[fk_entity_id]={1}", (inClause.Length != 0 ? " OR " : string.Empty), entityId);
                }

                // All ids were searched already, so the search stops and the aggregator step is
                // skipped.
                if (inClause.Length == 0) {return;}
                
                StringBuilder whereClause = new StringBuilder();
                whereClause.AppendFormat("({0})", inClause.ToString());

                if (models != null && models.Count != 0)
                {
                    StringBuilder modelClause = new StringBuilder();
                    for (int ndx = 0; ndx < models.Count; ndx++)
                    {
                        // One parameter per model, @m0, @m1 and so on. Two models give "(… OR …)
                        // AND (ancestor_modelid=@m0 OR ancestor_modelid=@m1)".
                        modelClause.AppendFormat("{0}[EntityContext].[ancestor_modelid]=@m{1}", (modelClause.Length != 0 ? " OR " : string.Empty), ndx);
                        cmd.Parameters.Add(string.Format("@m{0}", ndx), SqlDbType.NVarChar, 250).Value = models[ndx].ID;
                    }
                    if (modelClause.Length != 0)
                    {
                        whereClause.AppendFormat(" AND ({0})", modelClause.ToString());
                    }
                }
                cmd.CommandText = string.Format("SELECT DISTINCT * FROM [EntityContext] WHERE {0}", whereClause.ToString());

                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    EntityInvolvement involvement = new EntityInvolvement();
                    int entityId = (int)reader["fk_entity_id"];
                    if (!involvements.ContainsKey(entityId))
                    {
                        // The list is created on first sight, so an id is only in the map once it
                        // has rows. Ids with no rows stay out and can be asked for again.
                        involvements[entityId] = new List<EntityInvolvement>();
                    }
                    List<EntityInvolvement> involvementsForEntityId = involvements[entityId];

                    involvement.EntityId = entityId;
                    involvement.Id = (int)reader["fk_ancestor_id"];
                    // Any ancestor not already in the map is queued for the next round. The map's
                    // keys are entity ids, so this check treats ancestor ids as entity ids too.
                    if(!involvements.ContainsKey(involvement.Id) && !followups.Contains(involvement.Id))
                    {
                        followups.Add(involvement.Id); // Will need to search for this id
                    }
                    involvement.DisplayName = (string)reader["ancestorname"];
                    // These read with "as string", so a value of the wrong type becomes null
                    // instead of throwing.
                    involvement.ModelName = reader["ancestor_modelid"] as string;
                    involvement.ContextType = reader["contextType"] as string;
                    involvement.Decorator = reader["decorator"] as string;                    
                    involvementsForEntityId.Add(involvement);
                }
                reader.Close();
                cmd.Connection.Close();
            }

            //Add any aggregators (not going to table because EntityContext was never designed to track these)
            AddAggregators(entityIds, models, ref involvements, ref followups);

            // For each child id, find involvements in the context of that child id 
            if (recursive && followups.Count != 0)
            {
                // Each round searches only the new ids. It ends once a round adds nothing, because
                // every id searched is added to the map.
                _FindByEntityIds(followups, models, ref involvements, recursive);
            }
        }
        
        /// <summary>
        /// Saves a context record
        /// </summary>
        /// <param name="ancestorInfo">Given a case or project</param>
        /// <param name="entityInfo">Model and id of Entity we want Context on</param>
        /// <param name="contextType">Contextual metadata on ancestorInfo</param>
        /// <param name="decorator">Relationship between entity and ancestor (Client, Provider, Payee, etc)</param>
        public void Save(IDataDrivenInfo ancestorInfo, IDataDrivenInfo entityInfo, string contextType, string decorator)
        {
            // A null ancestor name is stored as an empty string because the column does not allow
            // null.
            Save(ancestorInfo.ID, ancestorInfo.Model.ID, entityInfo.ID, ancestorInfo.Name == null ? string.Empty : ancestorInfo.Name, contextType, decorator);
        }

        /// <summary>
        /// Saves a context record
        /// </summary>
        /// <param name="ancestorId">id of the case/project</param>
        /// <param name="ancestorModelId">model of the case/project</param>
        /// <param name="entityId">id of the entity </param>
        /// <param name="ancestorName">case/project name</param>
        /// <param name="contextType">Contextual metadata on ancestorInfo</param>
        /// <param name="decorator">Relationship between entity and ancestor (Client, Provider, Payee, etc)</param>
        public void Save(int ancestorId, string ancestorModelId, int entityId, string ancestorName, string contextType, string decorator)
        {
            // Inserts without checking for duplicates, so saving the same link twice leaves two
            // rows. The readers use SELECT DISTINCT to hide them. Errors are logged and not
            // thrown.
            DataDrivenLogUtil.Debug(string.Format("EntityContextPersistence Save {0}:{1}:{2}:{3}", ancestorId, entityId, contextType, decorator));
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "INSERT INTO [EntityContext] ([fk_ancestor_id], [ancestor_modelid], [ancestorname], [contextType], [decorator], [fk_entity_id]) VALUES (@fkancestorid, @ancestormodelid, @ancestorname, @contexttype, @decorator, @fkentityid)";
                    cmd.Parameters.Add("@fkancestorid", SqlDbType.Int).Value = ancestorId;
                    cmd.Parameters.Add("@ancestormodelid", SqlDbType.NVarChar, 250).Value = ancestorModelId;
                    cmd.Parameters.Add("@ancestorname", SqlDbType.NVarChar, 500).Value = ancestorName;
                    // Throws on a null context type. That error is caught and logged, and no row
                    // is written.
                    cmd.Parameters.Add("@contexttype", SqlDbType.NVarChar, 250).Value = contextType.Trim();
                    // The decorator is expanded, for example splitting a capitalised word into
                    // spaced parts, and then trimmed, so stored labels can differ from the text
                    // passed in. A null value ends up in the catch, the same as for the context
                    // type.
                    cmd.Parameters.Add("@decorator", SqlDbType.NVarChar, 250).Value = StringUtil.ExpandCapitalization(decorator).Trim();
                    // This parameter name has no '@'. SqlClient accepts that and matches it to
                    // @fkentityid.
                    cmd.Parameters.Add("fkentityid", SqlDbType.Int).Value = entityId;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Updates a context record
        /// </summary>
        /// <param name="ancestorId">id of the case/project</param>
        /// <param name="ancestorModelId">model of the case/project</param>
        /// <param name="entityId">id of the entity </param>
        /// <param name="ancestorName">case/project name</param>
        public void Update(string ancestorModelId, int entityId, int ancestorId, string ancestorName)
        {
            DataDrivenLogUtil.Debug(string.Format("EntityContextPersistence Update {0}:{1}:{2}:{3}", ancestorModelId, entityId, ancestorId, ancestorName));
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // Renames only the one ancestor and entity link given by model, ancestor and
                    // entity. UpdateName renames every link of the ancestor.
                    cmd.CommandText = "UPDATE [EntityContext] SET [ancestorname]=@ancestorname WHERE ancestor_modelid=@ancestormodelid AND fk_ancestor_id=@fkancestorid AND fk_entity_id=@fkentityid";
                    cmd.Parameters.Add("@fkancestorid", SqlDbType.Int).Value = ancestorId;
                    cmd.Parameters.Add("@ancestormodelid", SqlDbType.NVarChar, 250).Value = ancestorModelId;
                    cmd.Parameters.Add("@ancestorname", SqlDbType.NVarChar, 500).Value = ancestorName;
                    cmd.Parameters.Add("fkentityid", SqlDbType.Int).Value = entityId;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }


        /// <summary>
        /// Renames the ancestor on every row for that ancestor id, whatever its model. Returns
        /// false only when the SQL fails. Having no matching rows still gives true.
        /// </summary>
        public bool UpdateName(int ancestorId, string ancestorName)
        {
            DataDrivenLogUtil.Debug(string.Format("EntityContextPersistence Update Name {0}:{1}", ancestorId, ancestorName));
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "UPDATE [EntityContext] SET [ancestorname]=@ancestorname WHERE fk_ancestor_id=@fkancestorid";
                    cmd.Parameters.Add("@fkancestorid", SqlDbType.Int).Value = ancestorId;
                    cmd.Parameters.Add("@ancestorname", SqlDbType.NVarChar, 500).Value = ancestorName;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Moves every row for that ancestor id to the new model id, whatever model it had before.
        /// Returns true even when no rows change.
        /// </summary>
        public bool UpdateModel(int ancestorId, string ancestorModelId)
        {
            DataDrivenLogUtil.Debug(string.Format("EntityContextPersistence Update ModelId {0}:{1}", ancestorId, ancestorModelId));
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "UPDATE [EntityContext] SET [ancestor_modelid]=@ancestormodelid WHERE fk_ancestor_id=@fkancestorid";
                    cmd.Parameters.Add("@fkancestorid", SqlDbType.Int).Value = ancestorId;
                    cmd.Parameters.Add("@ancestormodelid", SqlDbType.NVarChar, 250).Value = ancestorModelId;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Deletes a context record
        /// </summary>
        /// <param name="ancestorInfo">the case/project or entity whose contexts are removed</param>
        public void Delete(IDataDrivenInfo ancestorInfo)
        {
            // Removes links in three stages. When the record is an entity, matching case links
            // held by its related entities are removed first. Next come links that the ancestor's
            // own link types passed on. Last, every row where this record is the ancestor is
            // removed. Errors are logged and not thrown, so a failure can leave the earlier stages
            // done and the later ones not.
            DataDrivenLogUtil.Debug("EntityContextPersistence Delete", ancestorInfo);

            List<int> unrelatableIds = new List<int>();

            // We can't find contexts for unsaved entites, entities don't have 'em
            foreach (IDataDrivenInfo entityInfo in EntityUtil.Entities(ancestorInfo, true))
            {
                unrelatableIds.Add(entityInfo.ID);
            }
            
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    #region Delete EntityContext records in terms of a directly contextualized entity using indirect entity context

                    /*
                     * We need to find indirect entity contexts for case records that were direct contexts
                     * for the member entity being deleted
                     * 
                     * What does that even mean?
                     * 
                     * That means if we are deleting a contact that has an entitycontext for a case where the
                     * context with that case is a direct context, we need to find derivative case contexts before
                     * we delete and denude the context table of the base entity context.
                     * 
                     * To accomplish this we need to find direct contexts for the case directly deleted for the
                     * member entity and for the associated case records in directly deleted records,
                     * cluster them together and then evaluate them against our directly deleted record
                     * to find the contexts that we need to remove.
                     */
                    SqlDataReader reader;
                    // The first stage runs only when the record being deleted is itself an entity.
                    if(String.Compare(ancestorInfo.ModelId, KnownDataDrivenEntities.ENTITY, true)==0)
                    {
                        cmd.CommandText = string.Format("SELECT DISTINCT * FROM [entitycontext] WHERE [fk_entity_id]={0}", ancestorInfo.ID);
                        List<EntityInvolvement> directInvolvements = new List<EntityInvolvement>();
                        cmd.Connection.Open();
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            string ancestor_modelid = (string)reader["ancestor_modelid"];
                            // Only case models are kept. Links to projects, documents or other
                            // entities are left for the later stages.
                            IDataDrivenCaseModel modelMdl = DDMdlCache.Instance.GetModel(ancestor_modelid) as IDataDrivenCaseModel;
                            if (modelMdl != null)
                            {
                                EntityInvolvement involvement = new EntityInvolvement();
                                int entityId = (int)reader["fk_entity_id"];

                                involvement.EntityId = entityId;
                                involvement.Id = (int)reader["fk_ancestor_id"];
                                involvement.DisplayName = (string)reader["ancestorname"];
                                involvement.ModelName = reader["ancestor_modelid"] as string;
                                involvement.ContextType = reader["contextType"] as string;
                                involvement.Decorator = reader["decorator"] as string;                    
                                directInvolvements.Add(involvement);
                            }
                        }
                        reader.Close();

                        List<int> indirectSubordinateIds = new List<int>();
                        // Gets every link of every entity that has this entity as its ancestor,
                        // which means the entities hanging under it. Case links are gathered for
                        // matching. Entity-to-entity decorators are gathered for each entity.
                        cmd.CommandText = string.Format("SELECT DISTINCT * from [entitycontext] WHERE [fk_entity_id] IN (SELECT DISTINCT [fk_entity_id] FROM [entitycontext] WHERE [fk_ancestor_id]={0} AND [fk_entity_id]!={0})", ancestorInfo.ID);
                        reader = cmd.ExecuteReader();
                        List<EntityInvolvement> indirectInvolvements = new List<EntityInvolvement>();
                        Dictionary<int, List<string>> indirectCaseOtherEntities = new Dictionary<int, List<string>>();
                        while (reader.Read())
                        {
                            string ancestor_modelid = (string)reader["ancestor_modelid"];
                            int entityId = (int)reader["fk_entity_id"];
                            IDataDrivenModel modelMd = DDMdlCache.Instance.GetModel(ancestor_modelid);
                            if (modelMd is IDataDrivenCaseModel)
                            {
                                EntityInvolvement involvement = new EntityInvolvement();
                                involvement.EntityId = entityId;
                                involvement.Id = (int)reader["fk_ancestor_id"];
                                involvement.DisplayName = (string)reader["ancestorname"];
                                involvement.ModelName = reader["ancestor_modelid"] as string;
                                involvement.ContextType = reader["contextType"] as string;
                                involvement.Decorator = reader["decorator"] as string;                    
                                indirectInvolvements.Add(involvement);
                            }
                            else if (string.Compare(ancestor_modelid, KnownDataDrivenEntities.ENTITY, true) == 0)
                            {
                                if (!indirectCaseOtherEntities.ContainsKey(entityId))
                                {
                                    indirectCaseOtherEntities[entityId] = new List<string>();
                                }
                                indirectCaseOtherEntities[entityId].Add((string)reader["decorator"]);
                            }
                        }
                        reader.Close();
                        // For Direct Entity records being deleted, find any indirect entity contexts for other entities present in the directly deleted entity's contexts
                        int delCount = 0;
                        foreach(EntityInvolvement directInvolvement in directInvolvements)
                        {
                            //Find direct relationships to Entity being deleted                            
                            foreach(EntityInvolvement indirectInvolvement in indirectInvolvements)
                            {
                                // A sub-entity's case link is removed only when case, model,
                                // context type and decorator all match one of the deleted entity's
                                // direct case links. Everything else about the sub-entity is kept.
                                if(directInvolvement.Id == indirectInvolvement.Id &&
                                   string.Compare(directInvolvement.ModelName, indirectInvolvement.ModelName)==0 &&
                                   string.Compare(directInvolvement.ContextType, indirectInvolvement.ContextType)==0 &&
                                   string.Compare(directInvolvement.Decorator, indirectInvolvement.Decorator)==0)
                                {   
                                    cmd.Parameters.Clear();
                                    cmd.CommandText = string.Format("DELETE FROM [EntityContext] WHERE [fk_entity_id]={0} AND [fk_ancestor_id]={1} AND [ancestor_modelid]=@ancestor_modelid AND [contextType]=@contexttype AND [decorator]=@decorator", indirectInvolvement.EntityId, indirectInvolvement.Id);
                                    cmd.Parameters.Add("@ancestor_modelid", SqlDbType.NVarChar, 250).Value = indirectInvolvement.ModelName;
                                    cmd.Parameters.Add("@contexttype", SqlDbType.NVarChar, 250).Value = indirectInvolvement.ContextType;
                                    cmd.Parameters.Add("@decorator", SqlDbType.NVarChar, 250).Value = indirectInvolvement.Decorator;
                                    int rtn = cmd.ExecuteNonQuery();

                                    if(indirectCaseOtherEntities.ContainsKey(indirectInvolvement.EntityId))
                                    {
                                        foreach (string decorator in indirectCaseOtherEntities[indirectInvolvement.EntityId].Distinct())
                                        {
                                            // Runs the same delete again with each decorator the
                                            // sub-entity has under other entities, so those
                                            // role-labelled copies of the case link go too.
                                            cmd.Parameters["@decorator"].Value = decorator;
                                            delCount += cmd.ExecuteNonQuery();
                                        }
                                    }
                                    if (rtn != 0)
                                    {
                                        CMSLogger.Logger.Debug(string.Format("{0} Indirect Case Contexts Deleted for {1}:{2}", rtn, indirectInvolvement.EntityId, indirectInvolvement.ModelName));
                                    }
                                    delCount += rtn;
                                    // Every matching sub-entity link is removed for each direct
                                    // link.
                                }
                            }                        
                        }
                        CMSLogger.Logger.Debug(string.Format("{0} Total Indirect Case Contexts Deleted for {1}:{2}", delCount, ancestorInfo.ID, ancestorInfo.ModelId));
                        // The connection must be closed here because the next stage opens it
                        // again.
                        cmd.Connection.Close();
                    }
                    #endregion

                    #region Delete EntityContext records in terms of a base entity

                    /* Deleting a contact means relinquishing contact context as well as case contexts for that contact
                     * 
                     * An easier way to think of this is that a relationship exists between the contact and their
                     * associated cases based in part on the contact being a member entity of those cases.
                     * 
                     * By deleting the contact, we remove the base entity from all cases. In the wake of that removal
                     * we are left with case records that have contexts based on the contact, but no longer have any
                     * awareness of the contact as the reference base entity has been removed.
                     * 
                     * Put another way, some cases will have been contextualized by the contact as an entity on the case,
                     * other cases will have been contextualized by the contact as part of a deeper relationship, regardless 
                     * of the relationship, we end up with contexts that are now meaningless because they referenced a deleted record.
                     * 
                     * To correct this we need to consider a few things:
                     * 
                     * 1) We need to know what cases/projects/documents are being contextualized by the removal of a base entity context
                     * 2) We need to identify if the base contexts are the only reason additional contexts exist for these records.
                     * 3) We need to then remove such records if they are meaningless.
                     *
                     */

                    #region Find a coalition of ancestor contexts so that we can destroy contexts with no other basis
                    cmd.CommandText = string.Format("SELECT DISTINCT [ancestor_modelid], [contexttype], [decorator] FROM [entitycontext] WHERE [fk_ancestor_id]={0}", ancestorInfo.ID);
                    cmd.Connection.Open();
                    Dictionary<string, List<string>> ancestorDistinctCtx = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                    reader = cmd.ExecuteReader();
                    while(reader.Read())
                    {
                        string ancestor_modelid = (string)reader["ancestor_modelid"];
                        string contexttype = (string)reader["contexttype"];
                        string decorator = (string)reader["decorator"];
                        // Uses the key "model:type:decorator" without regard to case, so
                        // combinations that differ only in case are treated as one.
                        string key = string.Format("{0}:{1}:{2}", ancestor_modelid, contexttype, decorator);
                        if(!ancestorDistinctCtx.ContainsKey(key))
                        {
                            ancestorDistinctCtx[key] = new List<string>() { ancestor_modelid, contexttype, decorator };
                        }
                    }
                    reader.Close();
                    cmd.Connection.Close();
                    #endregion
                    #region Find EntityContexts with the same root causes so that if we destroy links we can identify a remnant
                    // Here is where you get involved Entity Context, at least in terms of the more detailed results.                    
                    StringBuilder queryBuilder = new StringBuilder();
                    int pNdx = 0;
                    foreach (List<string> ancestorCtx in ancestorDistinctCtx.Values)
                    {
                        if(queryBuilder.Length != 0)
                        {
                            queryBuilder.Append(" UNION ");
                        }
                        // One SELECT per combination, joined with UNION, each with its own
                        // parameter group @…0, @…1 and so on. Three combinations give three
                        // SELECTs and nine parameters.
                        queryBuilder.Append(string.Format("SELECT DISTINCT [fk_entity_id], [fk_ancestor_id], [ancestor_modelid], [contextType], [decorator] FROM [entitycontext] WHERE [fk_ancestor_id] IN (SELECT [fk_ancestor_id] FROM [entitycontext] WHERE [fk_entity_id] = {0}) AND [ancestor_modelid]=@ancestor_modelid{1} AND [contextType]=@contexttype{1} AND [decorator]=@decorator{1}", ancestorInfo.ID, pNdx));
                        cmd.Parameters.Add(string.Format("@ancestor_modelid{0}", pNdx), SqlDbType.NVarChar, 250).Value = ancestorCtx[0];
                        cmd.Parameters.Add(string.Format("@contexttype{0}", pNdx), SqlDbType.NVarChar, 250).Value = ancestorCtx[1];
                        cmd.Parameters.Add(string.Format("@decorator{0}", pNdx), SqlDbType.NVarChar, 250).Value = ancestorCtx[2];
                        pNdx++;
                    }

                    List<List<object>> combinedContextTypes = new List<List<object>>();
                    // With no combinations there is nothing to search, and running an empty
                    // command would throw.
                    if(queryBuilder.Length != 0)
                    {
                        cmd.CommandText = queryBuilder.ToString();
                        cmd.Connection.Open();
                        reader = cmd.ExecuteReader();
                        while(reader.Read())
                        {
                            int fk_entity_id = (int)reader["fk_entity_id"];
                            // The record itself and its own member entities are left out, so only
                            // links passed on to other entities count.
                            if(fk_entity_id != ancestorInfo.ID && !unrelatableIds.Contains(fk_entity_id))
                            {
                                combinedContextTypes.Add(new List<object>() { fk_entity_id, reader["fk_ancestor_id"], reader["ancestor_modelid"], reader["contexttype"], reader["decorator"] });
                            }
                        }
                        reader.Close();
                        cmd.Connection.Close();
                    }
                    #endregion
                    #region Destroy Identified Indirect Contexts
                    // We found some indirect relatives so those relationship types should be destroyed
                    if (combinedContextTypes.Count != 0)
                    {
                        CMSLogger.Logger.Debug(string.Format("Found {0} Indirect Contexts Types", combinedContextTypes.Count));
                        cmd.Parameters.Clear();
                        // The parameters are made once and only their values change each time
                        // round. Clear runs first because the union step left its own @…0
                        // parameters.
                        cmd.Parameters.Add("@ancestor_modelid", SqlDbType.NVarChar, 250).Value = string.Empty;
                        cmd.Parameters.Add("@contexttype", SqlDbType.NVarChar, 250).Value = string.Empty;
                        cmd.Parameters.Add("@decorator", SqlDbType.NVarChar, 250).Value = string.Empty;
                        
                        int delCount = 0;
                        foreach (List<object> combinedContext in combinedContextTypes)
                        {
                            CMSLogger.Logger.Debug(string.Format("    Removing Indirect Contexts Type:{0}:{1}:{2}:{3}:{4}", combinedContext[0], combinedContext[1], combinedContext[2], combinedContext[3], combinedContext[4]));
                            // Deletes the found entity's matching link for each ancestor
                            // found, using the entity id in column 0.
                            cmd.CommandText = string.Format("DELETE FROM [EntityContext] WHERE [fk_entity_id]={0} AND [fk_ancestor_id]={1} AND [ancestor_modelid]=@ancestor_modelid AND [contextType]=@contexttype AND [decorator]=@decorator", combinedContext[0], combinedContext[1]);
                            cmd.Parameters["@ancestor_modelid"].Value = combinedContext[2];
                            cmd.Parameters["@contexttype"].Value = combinedContext[3];
                            cmd.Parameters["@decorator"].Value = combinedContext[4];
                            cmd.Connection.Open();
                            delCount += cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                        CMSLogger.Logger.Debug(string.Format("{0} Associated Contexts Deleted for {1}:{2}", delCount, ancestorInfo.ID, ancestorInfo.ModelId));
                    }
                    #endregion
                    #endregion

                    #region Delete EntityContext records in terms of a contextualized entity
                    // The parameters from the previous stage are still on the command. SQL Server
                    // accepts unused parameters, and these names do not clash.
                    cmd.CommandText = "DELETE FROM [EntityContext] WHERE [fk_ancestor_id]=@fkancestorid AND [ancestor_modelid]=@ancestormodelid";
                    cmd.Parameters.Add("@fkancestorid", SqlDbType.Int).Value = ancestorInfo.ID;
                    // Uses Model.ID here, while the debug lines use ModelId. The delete matches on
                    // ancestor id together with the model id stored when the link was saved.
                    cmd.Parameters.Add("@ancestormodelid", SqlDbType.NVarChar, 250).Value = ancestorInfo.Model.ID;
                    cmd.Connection.Open();
                    int delCnt = cmd.ExecuteNonQuery();
                    CMSLogger.Logger.Debug(string.Format("{0} Direct Contexts Deleted for {1}:{2}", delCnt, ancestorInfo.ID, ancestorInfo.ModelId));
                    cmd.Connection.Close();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
