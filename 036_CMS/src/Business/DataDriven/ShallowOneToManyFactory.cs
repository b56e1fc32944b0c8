/*
 * Loads one-to-many collections of entity-like rows in a light form, building each row from
 * dd_entitydescriptorattribute records instead of loading the full info. IsSupported decides which
 * models qualify and builds and caches the list of entity aggregate models on its first call.
 * FromSqlObject reads the linked IDs through dd_manytomany and turns descriptor records into
 * DataDrivenEntityInfoDescriptor objects. For rows standing in for another entity it merges in
 * that entity's descriptors, and it uses the full factory only for IDs without descriptors, saving
 * their descriptors for later loads. Results are LiteDataDrivenInfo rows in link order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace CMS.Business.DataDriven
{
    using Case;
    using Util;

    public class ShallowOneToManyFactory : IShallowOneToManySqlFactory
    {
        /// <summary>
        /// The light load applies only when the attribute is not flagged as a mandatory-deeps
        /// attribute and the given model is in the aggregate list.
        /// </summary>
        public bool IsSupported(IDataDrivenModel model, IDataDrivenAttributeModel attributeModel)
        {
            // The aggregate list is computed once per factory instance from the model cache and
            // never refreshed, so models that reach the cache later are not considered.
            if(entityAggregates == null)
            {
                //find all primary Models which describe Entity data
                entityAggregates = new List<IDataDrivenModel>();
                foreach(IDataDrivenModel ddm in DDMdlCache.Instance.GetModels(false).Values)
                {
                    // Case models are never aggregates, and the model whose ID is ENTITY, compared
                    // case-insensitively, always is.
                    if(ddm is IDataDrivenCaseModel || entityAggregates.Contains(ddm)) continue;                    
                    if (String.Compare(ddm.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        entityAggregates.Add(ddm);
                        continue;
                    }
                    //see if is aggregate by looking at each attribute's control and mandatory deeps and entity descriptor role
                    foreach (IDataDrivenAttributeModel attrm in ddm.AttributeModels)
                    {
                        // Any other model qualifies when at least one attribute's UI control names
                        // ENTITY, case-insensitively, in its "model" setting; the first such
                        // attribute is enough.
                        if (attrm == null || attrm.UiControl == null || !attrm.UiControl.Attributes.ContainsKey("model") ||
                            String.Compare(attrm.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) != 0) continue;
                        entityAggregates.Add(ddm);
                        break;
                    }
                }
            }
            return !EntityUtil.IsAttribute(EntityUtil.MANDATORY_DEEPS, attributeModel, false) && entityAggregates.Contains(model);
        }

        public OneToManyCollection FromSqlObject(IDataDrivenAttributeModel attributeModel, int fkId,
            IOneToManySqlTypeFactory factory, ConcurrentDictionary<int,IInfo> existing)
        {

            // The collection carries fkId even when empty; -1 means there is no owner and returns
            // at once without a query.
            OneToManyCollection result = new OneToManyCollection(fkId);
            if (fkId == -1) return result;

            //gets through a special light doman model
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(attributeModel.SqlClass.Attributes["model"] as string);
            // The row model is named by the attribute's SQL class "model" setting. infos maps each
            // row ID to its descriptor, and manyToManyIds keeps the IDs in the order the link
            // query returned them.
            Dictionary<int, IDataDrivenEntityInfoDescriptor> infos = new Dictionary<int, IDataDrivenEntityInfoDescriptor>();
            List<int> manyToManyIds = new List<int>();

            using (SqlConnection connFirst = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmdFirst = new SqlCommand(string.Empty, connFirst))
                {
                    //find all info ids deriving from parameter attribute model
                    IDataDrivenAttributeModel attrm = EntityUtil.GetAttribute("deleted", model, false);
                    StringBuilder sb1 = new StringBuilder();
                    sb1.Append(string.Format("select id from [{0}] inner join [dd_manytomany] on [dd_manytomany].[pkid]=[{0}].[id] WHERE [dd_manytomany].[fkid]={1}", model.SqlName, fkId));
                    if (attrm != null && !string.IsNullOrWhiteSpace(attrm.SqlName))
                    {
                        sb1.Append(string.Format(" and [{0}].[{1}]=0", model.SqlName, attrm.SqlName));
                    }

                    cmdFirst.CommandText = sb1.ToString();
                    cmdFirst.Connection.Open();
                    SqlDataReader fsdr = cmdFirst.ExecuteReader();
                    while (fsdr.Read())
                    {
                        manyToManyIds.Add((int)fsdr["id"]);
                    }
                    fsdr.Close();

                    // With no linked rows the connection is closed and the empty collection
                    // returned before any descriptor query.
                    if (manyToManyIds.Count == 0)
                    {
                        cmdFirst.Connection.Close();
                        return result;
                    }

                    //simulate a sufficient for building name instance for each info
                    sb1 = new StringBuilder();
                    // For the ENTITY model, descriptors are selected by the linked IDs directly,
                    // for example "id in (5,7,9)". Other models join their own table to
                    // dd_manytomany on the same fkId and take descriptors whose id is the link's
                    // pkid.
                    if (String.Compare(model.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        //will be a primary entity data model
                        StringBuilder sb2 = new StringBuilder();
                        foreach (int id in manyToManyIds)
                        {
                            if (sb2.Length != 0) sb2.Append(",");
                            sb2.Append(id);
                        }
                        sb1.Append(string.Format("select distinct * from dd_entitydescriptorattribute where id in ({0})", sb2));
                    }
                    else
                    {
                        sb1.Append(string.Format("select distinct d.* from [{0}] inner join dd_manytomany on [{0}].fkid = dd_manytomany.fkid inner join dd_entitydescriptorattribute as d on d.id = dd_manytomany.pkid where dd_manytomany.fkid = {1}",
                            model.SqlName, fkId));
                        if (attrm != null && !string.IsNullOrWhiteSpace(attrm.SqlName))
                        {
                            sb1.Append(string.Format(" and [{0}].[{1}]=0", model.SqlName, attrm.SqlName));
                        }
                    }
                    cmdFirst.CommandText = sb1.ToString();
                    fsdr = cmdFirst.ExecuteReader();
                    Dictionary<int, int> foundEntities = new Dictionary<int, int>();
                    while (fsdr.Read())
                    {
                        int id = (int)fsdr["id"];
                        // The descriptor entry is created before the role check, so an ID whose
                        // records all have a null role still counts as found, with no attributes
                        // and an empty name.
                        if (!infos.ContainsKey(id)) infos.Add(id, new DataDrivenEntityInfoDescriptor(model.ID, id, string.Empty));

                        IDataDrivenEntityInfoDescriptor info = infos[id];

                        DataDrivenEntityDescriptorAttribute attr = new DataDrivenEntityDescriptorAttribute();
                        if (fsdr["role"] == DBNull.Value) continue;

                        attr.Name = (string)fsdr["name"];
                        attr.Role = (string)fsdr["role"];
                        attr.Value = (string)fsdr["value"];
                        attr.SummaryDisplay = (bool)fsdr["summarydisplay"];
                        // The record with role "name", compared case-insensitively, gives the
                        // descriptor its display name.
                        if (String.Compare(attr.Role, "name", true) == 0)
                        {
                            info.Name = attr.Value;
                        }

                        //in the case of an aggregate, we need to simulate loading from that model
                        if (String.Compare(attr.Role, "EntityID", StringComparison.CurrentCultureIgnoreCase) == 0
                            && !foundEntities.ContainsKey(id))
                        {
                            // An "EntityID" record whose value parses to a valid ID different from
                            // the row's own marks the row as standing for that other entity. Only
                            // the first such record per row is kept.
                            int realEntityId = InfoBase.INVALID_ID;
                            Int32.TryParse(attr.Value, out realEntityId);
                            if (realEntityId != InfoBase.INVALID_ID && realEntityId != id)
                            {
                                foundEntities[id] = realEntityId;
                            }
                        }

                        info.Attributes.Add(attr);
                    }

                    // For models that EntityUtil does not treat as aggregates, the real entities'
                    // descriptors are fetched in one call and merged. Same-named attributes
                    // (case-insensitive) take the real value, and the rest are appended. Example:
                    // a row with Name "X" and a real entity with Name "Y" and Phone "1" ends with
                    // Name "Y" plus Phone "1".
                    if (foundEntities.Count != 0 && !EntityUtil.IsAggregateModel(model.ID, true))
                    {
                        Dictionary<int, List<IDataDrivenEntityDescriptorAttribute>> realList =
                            DataDrivenEntityPersistence.Instance.FindDescriptorAttributes(
                            new List<int>(foundEntities.Values));
                        foreach (int aggregrateEntityId in foundEntities.Keys)
                        {
                            List<IDataDrivenEntityDescriptorAttribute> appends
                                = new List<IDataDrivenEntityDescriptorAttribute>();
                            //don't duplicate names or ID for safety - since we are faking an aggregate
                            foreach (IDataDrivenEntityDescriptorAttribute eda in realList[foundEntities[aggregrateEntityId]])
                            {
                                bool found = false;
                                foreach (IDataDrivenEntityDescriptorAttribute ada in infos[aggregrateEntityId].Attributes)
                                {
                                    if (String.Compare(eda.Name, ada.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                                    {
                                        //(and let primary key be ok)
                                        ada.Value = eda.Value;
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found) appends.Add(eda);
                            }
                            infos[aggregrateEntityId].Attributes.AddRange(appends);
                        }
                    }
                    fsdr.Close();
                }
                connFirst.Close();
            }

            //there is nothing in the many to many, or we cannot produce fake primary entities
            if (manyToManyIds.Count == 0) return result;

            //one-off produce records where descriptor is not found
            if (infos.Count < manyToManyIds.Count)
            {
                //if there is some which has not been correctly saved or used as descriptor, must load in full
                OneToManyCollection oldColl = factory.FromSqlObject(model.ID, existing, fkId);
                // Only when fewer descriptors than linked IDs were found is the full collection
                // loaded through the supplied factory. Each info without a descriptor gets one
                // built from it and saved, so the next load finds it in the descriptor table.
                // Example: links [5, 7, 9] with descriptors for 5 and 9 trigger one full load that
                // saves 7's.
                foreach (IDataDrivenInfo dInfo in oldColl)
                {
                    if (!infos.ContainsKey(dInfo.ID))
                    {
                        infos[dInfo.ID] = new DataDrivenEntityInfoDescriptor(dInfo);
                        DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(
                            dInfo, infos[dInfo.ID].Attributes);
                    }
                }
            }

            // Rows follow link order, and an ID that still has no descriptor is left out.
            foreach (int infoId in manyToManyIds)
            {
                if (!infos.ContainsKey(infoId))
                {
                    continue;
                }
                result.Add(new OneToManyCollection.LiteDataDrivenInfo(fkId, infos[infoId]));
            }

            return result;
        }

        /// <summary>
        /// Filled by IsSupported on its first call; null means not yet computed.
        /// </summary>
        private List<IDataDrivenModel> entityAggregates = null;
    }
}
