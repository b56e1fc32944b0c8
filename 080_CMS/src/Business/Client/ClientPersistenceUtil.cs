/*
 * Builds and caches the SQL SELECT clause for client summaries. Column names come from the cached
 * client model's attribute roles, with fixed defaults when a role has no column. A join to the
 * entity table through dd_manytomany is added when the client model has an aggregated entity
 * attribute. It also holds a static AggregateEntity switch.
 */
using System;
using CMS.Business.DataDriven;
using System.Text;

namespace CMS.Business.Client
{
    public class ClientPersistenceUtil
    {
        /// <summary>
        /// Holds the built query. An empty value means it has not yet been built.
        /// </summary>
        static string ClientDescSelect = String.Empty;

        public static bool AggregateEntity
        {
            get
            {
                return aggregateEntity;
            }
            set
            {
                aggregateEntity = value;
            }
        }

        /// <summary>
        /// Builds the query on first successful call and returns the cached text afterwards. Model
        /// changes made later are not picked up. If the client model is not in DDMdlCache, the
        /// result is null and nothing is cached, so a later call tries again.
        /// </summary>
        public static string ClientSelect
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ClientDescSelect))
                {
                    var model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                    if (model == null)
                        return null;

                    var idColumn = "id";
                    SetColumnForDDAttribute(model, "ID", ref idColumn);
                    var referenceColumn = "reference";
                    SetColumnForDDAttribute(model, ClientAttributeRoles.REFERENCE, ref referenceColumn);
                    string displayNameColumn = null;
                    // The display-name column has no default, so a null result here means no such
                    // role column exists. In that case the "name" role, or the column literally
                    // called "name", is used instead.
                    SetColumnForDDAttribute(model, "displayname", ref displayNameColumn);
                    if (displayNameColumn == null)
                    {
                        displayNameColumn = "name";
                        SetColumnForDDAttribute(model, "name", ref displayNameColumn);
                    }
                    var closedColumn = "closed";
                    SetColumnForDDAttribute(model, "closed", ref closedColumn);
                    var uniqueIdColumn = "uniqueid";
                    SetColumnForDDAttribute(model, "uniqueid", ref uniqueIdColumn);

                    // Every column is aliased to a fixed name: id, reference, name, closed and
                    // uniqueid. Readers can therefore rely on these names whatever the real column
                    // names are.
                    StringBuilder query =
                        new StringBuilder(String.Format("SELECT [{0}].[{1}] as 'id', [{0}].[{2}] as 'reference', [{0}].[{3}] as 'name', [{0}].[{4}] as 'closed', [{0}].[{5}] as 'uniqueid'",
                                                        model.SqlName, idColumn, referenceColumn, displayNameColumn, closedColumn, uniqueIdColumn));

                    var aggregatedEntityAttr = EntityUtil.GetAggregatedEntityAttribute(model);
                    var entityModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
                    if (aggregatedEntityAttr != null)
                    {
                        query.AppendFormat(", [{0}].[id] as 'entityid'", entityModel.SqlName);
                    }

                    query.AppendFormat(" FROM [{0}]", model.SqlName);
                    if (aggregatedEntityAttr != null)
                    {
                        // Links the client's aggregated entity column to fkid in dd_manytomany and
                        // the entity's id to pkid. Because the joins are inner, clients without a
                        // linked entity are left out.
                        query.Append(String.Format(" INNER JOIN [{0}] on [{1}].[{2}]=[{0}].[fkid] INNER JOIN [{3}] ON [{3}].[id]=[{0}].[pkid] ",
                                                   "dd_manytomany", model.SqlName, aggregatedEntityAttr.SqlName, entityModel.SqlName));
                    }

                    ClientDescSelect = query.ToString();
                }

                return ClientDescSelect;
            }
        }

        /// <summary>
        /// Replaces the default column only when the role maps to an attribute with a non-blank
        /// SqlName; otherwise the passed value is left unchanged.
        /// </summary>
        private static void SetColumnForDDAttribute(IDataDrivenModel ddModel, String role, ref string idColumn)
        {
            var ddAttributeModel = EntityUtil.GetAttribute(role, ddModel, false);
            if (ddAttributeModel != null && !String.IsNullOrWhiteSpace(ddAttributeModel.SqlName))
                idColumn = ddAttributeModel.SqlName;
        }

        #region Fields
        private static bool aggregateEntity = false;
        #endregion Fields
    }
}
