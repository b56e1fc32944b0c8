/*
 * Keeps, for each kind of entity, a list of the current user's recently used entities in a
 * user-scoped configuration setting named by ConfigNamePrefix plus the kind. Every operation loads
 * the list, edits it and saves it whole, then fires RecentlyUsedEntityUpdated with the entity that
 * was passed in. Two entities count as the same either by a long key the caller selects or,
 * without one, by equal packed forms. The kind defaults to the type's full name; recording and
 * finding must use the same name to see the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>
    /// The user's recently used entities, per kind (the type's name unless one is given): the latest first, at
    /// most MaxRecentlyUsed, kept in the user's configuration; each change is announced.
    /// </summary>
    public class SmartClientService : ISmartClientService
    {
        /// <summary>
        /// Record trims the list back to this many entries after each insert.
        /// </summary>
        public const int MaxRecentlyUsed = 10;
        /// <summary>
        /// The setting name is this prefix followed by the kind, for example a type's full name
        /// when no kind is given.
        /// </summary>
        private const string ConfigNamePrefix = "config://LANBEREX.SmartClient.Infrastructure/RecentlyUsed/";

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        public void RecordRecentlyUsed<TEntity>(TEntity entity) where TEntity : class
        {
            // Without a key, equality is by packed content, so two distinct objects holding the
            // same data replace each other.
            Record(typeof(TEntity).FullName, entity, SameData(entity));
        }

        public void RecordRecentlyUsed<TEntity>(TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class
        {
            RecordRecentlyUsed(typeof(TEntity).FullName, entity, keySelector);
        }

        public void RecordRecentlyUsed<TEntity>(string entityClassName, TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class
        {
            Record(entityClassName, entity, SameKey(entity, keySelector));
        }

        public IList<TEntity> FindRecentlyUsed<TEntity>() where TEntity : class
        {
            return FindRecentlyUsed<TEntity>(typeof(TEntity).FullName);
        }

        public IList<TEntity> FindRecentlyUsed<TEntity>(string entityClassName) where TEntity : class
        {
            return Load<TEntity>(entityClassName).Entities.ToList();
        }

        public void RemoveRecentlyUsed<TEntity>(TEntity entity) where TEntity : class
        {
            Remove(typeof(TEntity).FullName, entity, SameData(entity));
        }

        public void RemoveRecentlyUsed<TEntity>(TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class
        {
            RemoveRecentlyUsed(typeof(TEntity).FullName, entity, keySelector);
        }

        public void RemoveRecentlyUsed<TEntity>(string entityClassName, TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class
        {
            Remove(entityClassName, entity, SameKey(entity, keySelector));
        }

        private void Record<TEntity>(string entityClassName, TEntity entity, Func<TEntity, bool> isSame)
        {
            RecentlyUsedEntities<TEntity> recent = Load<TEntity>(entityClassName);
            // Matches are copied first because the list is edited while they are removed. Example:
            // with [A, B, C] and C recorded again, C is removed and reinserted, giving [C, A, B].
            foreach (TEntity same in recent.Entities.Where(isSame).ToArray())
            {
                recent.Entities.Remove(same);
            }
            recent.Entities.Insert(0, entity);
            // With ten entries and a new one inserted at the front, the eleventh, the oldest, is
            // dropped.
            while (recent.Entities.Count > MaxRecentlyUsed)
            {
                recent.Entities.RemoveAt(recent.Entities.Count - 1);
            }
            Save(entityClassName, recent, entity);
        }

        private void Remove<TEntity>(string entityClassName, TEntity entity, Func<TEntity, bool> isSame)
        {
            RecentlyUsedEntities<TEntity> recent = Load<TEntity>(entityClassName);
            foreach (TEntity same in recent.Entities.Where(isSame).ToArray())
            {
                recent.Entities.Remove(same);
            }
            // Saved and announced even when nothing matched.
            Save(entityClassName, recent, entity);
        }

        private RecentlyUsedEntities<TEntity> Load<TEntity>(string entityClassName)
        {
            // Read for the user BDIdentity.GetCurrent reports, under the "Global" key.
            ConfigurationSetting setting = ConfigurationService.GetConfig(ConfigScopeType.User, ConfigNamePrefix + entityClassName, "Global", BDIdentity.GetCurrent().UserID);
            // A missing or empty setting yields a new, empty list rather than null.
            RecentlyUsedEntities<TEntity> recent = setting == null || string.IsNullOrEmpty(setting.ConfigData)
                ? null
                : ConfigurationUtils.Unpack<RecentlyUsedEntities<TEntity>>(setting.ConfigData);
            return recent ?? new RecentlyUsedEntities<TEntity>();
        }

        private void Save<TEntity>(string entityClassName, RecentlyUsedEntities<TEntity> recent, TEntity changed)
        {
            // Packs the whole list; the event carries only the changed entity, typed as object so
            // one topic serves every kind.
            ConfigurationService.SaveConfig(ConfigScopeType.User, ConfigNamePrefix + entityClassName, "Global", ConfigurationUtils.Pack(recent), BDIdentity.GetCurrent().UserID);
            WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/RecentlyUsedEntityUpdated"].Fire(this,
                new ChangedEventArgs<object>(ChangedEventType.Updated, changed), null, PublicationScope.Global);
        }

        private static Func<TEntity, bool> SameKey<TEntity>(TEntity entity, Expression<Func<TEntity, long>> keySelector)
        {
            // Compiled once per call; each comparison then runs the compiled key on both entities.
            Func<TEntity, long> key = keySelector.Compile();
            long wanted = key(entity);
            return other => key(other) == wanted;
        }

        private static Func<TEntity, bool> SameData<TEntity>(TEntity entity)
        {
            // The given entity is packed once; each list entry is packed again on every
            // comparison.
            string wanted = ConfigurationUtils.Pack(entity);
            return other => ConfigurationUtils.Pack(other) == wanted;
        }
    }
}
