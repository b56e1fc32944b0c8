/*
 * Tracks recently used entities. Entities are recorded, found and removed per type, optionally
 * under an explicit class name, and with a selector for a long key.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface ISmartClientService
    {
        void RecordRecentlyUsed<TEntity>(TEntity entity) where TEntity : class;
        /// <summary>
        /// keySelector is an expression tree rather than a delegate, so an implementation can
        /// inspect it as well as compile it.
        /// </summary>
        void RecordRecentlyUsed<TEntity>(TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class;
        void RecordRecentlyUsed<TEntity>(string entityClassName, TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class;

        IList<TEntity> FindRecentlyUsed<TEntity>() where TEntity : class;
        IList<TEntity> FindRecentlyUsed<TEntity>(string entityClassName) where TEntity : class;

        void RemoveRecentlyUsed<TEntity>(TEntity entity) where TEntity : class;
        void RemoveRecentlyUsed<TEntity>(TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class;
        void RemoveRecentlyUsed<TEntity>(string entityClassName, TEntity entity, Expression<Func<TEntity, long>> keySelector) where TEntity : class;
    }
}
