/*
 * Abstract Entity Framework context that adds validation, auditing and change notification to the
 * per-entity validation run by SaveChanges. ValidateEntity first runs the entity's own
 * EntityBase.Validate. Then, depending on the entity state, it assigns a new UniqueID to added
 * entities, raises an entity-validated event through the IEventBroker resolved from Container,
 * runs Entity Framework's own validation, and stamps the audit user and time properties. Compiled
 * delegates for reading and writing UniqueID are cached per entity type in static dictionaries
 * shared by every context instance. Dispose ignores repeat calls and raises Disposed once, after
 * the underlying context is released.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using Unity;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Collections.Generic;
using System.Data.Common;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Base functionality for Entity Framework dbcontext for interacting with the OpenCAS Core services database.
    /// Performs OpenCAS event handling and property initialisation.
    /// </summary>
    public abstract class BaseDbContext : DbContext, IDisposeObservable
    {
        /// <summary>
        /// Constructs a new instance of the BaseDbContext in a read/write manner using the specified connection string name.
        /// </summary>
        /// <param name="nameOrConnectionString">
        /// Either the database name or a connection string.
        /// </param>
        protected BaseDbContext(string nameOrConnectionString) : base(nameOrConnectionString)
        {
        }

        /// <summary>
        /// Constructs a new instance of the BaseDbContext in a read/write manner using the provided pre-existing database connection.
        /// </summary>
        /// <param name="existingConnection">An existing database connection</param>
        /// <param name="contextOwnsConnection">
        /// If set to <c>true</c> the connection is disposed when the context is disposed, otherwise the caller must dispose the connection.
        /// </param>
        protected BaseDbContext(DbConnection existingConnection, bool contextOwnsConnection) : base(existingConnection, contextOwnsConnection)
        {
        }

        /// <summary>
        /// Returns early with the entity's own errors, or with a single error carrying an
        /// exception's message, so nothing below runs for an invalid EntityBase. For Added,
        /// Modified and Deleted entries the entity must expose LastUpdatedBy and LastUpdatedOn,
        /// plus CreatedBy and CreatedOn when added, because Property throws for a name the entity
        /// lacks. Unchanged or detached entries get only the base validation.
        /// </summary>
        protected override DbEntityValidationResult ValidateEntity(DbEntityEntry entityEntry, IDictionary<object, object> items)
        {
            // Firstly validate the entity itself
            object entry = entityEntry.Entity;
            // GetObjectType maps a lazy-loading proxy type back to the entity type. This means the
            // caches, the event name and the generic event args all use the real entity class.
            Type entityType = ObjectContext.GetObjectType(entry.GetType());
            DbEntityValidationResult result;

            if (entry is EntityBase baseEntry)
            {
                try
                {
                    result = baseEntry.Validate(entityEntry);

                    // we don't want the auditing code below to run if there are validation errors,
                    // because even though we don't save the values are being updated in memory.
                    if (!result.IsValid)
                    {
                        return result;
                    }
                }
                catch (Exception e)
                {
                    // No property name is attached; the exception's message is the only detail
                    // kept.
                    return new DbEntityValidationResult(entityEntry, new[] { new DbValidationError(null, e.Message) });
                }
            }

            // Stays null when there is no current principal, and that null is then written to the
            // audit user columns.
            string username = null;
            if (Thread.CurrentPrincipal != null && Thread.CurrentPrincipal.Identity != null)
            {
                username = Thread.CurrentPrincipal.Identity.Name;
            }

            if (entityEntry.State == EntityState.Added)
            {
                // Automatically generate a GUID for new entities that support one
                if (HasUniqueColumn(entityType) && (bool)GetIsEmptyExpression(entityType).DynamicInvoke(entityEntry.Entity))
                {
                    GetSetAction(entityType).DynamicInvoke(entityEntry.Entity, Guid.NewGuid());
                }

                if (entityEntry.Entity is IFiresValidationEvent e)
                {
                    ConstructorInfo constructor = GetChangedEventArgsCtor(entityType);
                    bool currentValue = Configuration.AutoDetectChangesEnabled;
                    // The previous setting is captured so the finally block can restore it even
                    // when a handler throws.
                    try
                    {
                        // Turn off AutoDetectChanges to avoid potential infinite looping - see http://msdn.microsoft.com/en-us/data/jj556205.aspx
                        Configuration.AutoDetectChangesEnabled = false;
                        // The event name ends in the entity's class name, e.g.
                        // .../OnEntityValidated/AccountingMatter, and the args are a
                        // ChangedEventArgs<T> built by reflection from Added and the entity.
                        // Container must be set before such an entity is saved, since EventBroker
                        // resolves from it on every access.
                        EventBroker.Fire(this, $"event://LANBEREX.Infrastructure/OnEntityValidated/{entityType.Name}", (System.EventArgs)constructor.Invoke(new object[] { ChangedEventType.Added, e }));
                    }
                    finally
                    {
                        Configuration.AutoDetectChangesEnabled = currentValue;
                    }
                }

                // Base validation runs before the audit values are assigned, so it checks the
                // values as the caller left them.
                result = base.ValidateEntity(entityEntry, items);

                entityEntry.Property("CreatedBy").CurrentValue = username;
                entityEntry.Property("LastUpdatedBy").CurrentValue = username;

                DbPropertyEntry createdUTCValue = entityEntry.Property("CreatedOn");
                // CreatedOn may be a DateTime or a DateTimeOffset depending on the entity. A
                // DateTime value gets local DateTime.Now, and anything else gets
                // DateTimeOffset.Now.
                if (createdUTCValue.CurrentValue is DateTime)
                {
                    createdUTCValue.CurrentValue = DateTime.Now;
                }
                else
                {
                    createdUTCValue.CurrentValue = DateTimeOffset.Now;
                }

                DbPropertyEntry lastUpdatedUTCValue = entityEntry.Property("LastUpdatedOn");
                if (lastUpdatedUTCValue.CurrentValue is DateTime)
                {
                    lastUpdatedUTCValue.CurrentValue = DateTime.Now;
                }
                else
                {
                    lastUpdatedUTCValue.CurrentValue = DateTimeOffset.Now;
                }
            }
            else if (entityEntry.State == EntityState.Modified)
            {
                if (entityEntry.Entity is IFiresValidationEvent e)
                {
                    ConstructorInfo constructor = GetChangedEventArgsCtor(entityType);
                    bool currentValue = Configuration.AutoDetectChangesEnabled;
                    try
                    {
                        // Turn off AutoDetectChanges to avoid potential infinite looping - see http://msdn.microsoft.com/en-us/data/jj556205.aspx
                        Configuration.AutoDetectChangesEnabled = false;
                        EventBroker.Fire(this, $"event://LANBEREX.Infrastructure/OnEntityValidated/{entityType.Name}", (System.EventArgs)constructor.Invoke(new object[] { ChangedEventType.Modified, e }));
                    }
                    finally
                    {
                        Configuration.AutoDetectChangesEnabled = currentValue;
                    }
                }

                result = base.ValidateEntity(entityEntry, items);

                // Modified entries keep their original CreatedBy and CreatedOn; only the
                // last-updated pair is stamped.
                entityEntry.Property("LastUpdatedBy").CurrentValue = username;
                DbPropertyEntry lastUpdatedUTCValue = entityEntry.Property("LastUpdatedOn");
                if (lastUpdatedUTCValue.CurrentValue is DateTime)
                {
                    lastUpdatedUTCValue.CurrentValue = DateTime.Now;
                }
                else
                {
                    lastUpdatedUTCValue.CurrentValue = DateTimeOffset.Now;
                }
            }
            else if (entityEntry.State == EntityState.Deleted)
            {
                if (entityEntry.Entity is IFiresValidationEvent e)
                {
                    ConstructorInfo constructor = GetChangedEventArgsCtor(entityType);
                    bool currentValue = Configuration.AutoDetectChangesEnabled;
                    try
                    {
                        // Turn off AutoDetectChanges to avoid potential infinite looping - see http://msdn.microsoft.com/en-us/data/jj556205.aspx
                        Configuration.AutoDetectChangesEnabled = false;
                        EventBroker.Fire(this, $"event://LANBEREX.Infrastructure/OnEntityValidated/{entityType.Name}", (System.EventArgs)constructor.Invoke(new object[] { ChangedEventType.Deleted, e }));
                    }
                    finally
                    {
                        Configuration.AutoDetectChangesEnabled = currentValue;
                    }
                }

                result = base.ValidateEntity(entityEntry, items);

                // Deleted entries are stamped too, so the in-memory values reflect the deleting
                // user and time.
                entityEntry.Property("LastUpdatedBy").CurrentValue = username;
                DbPropertyEntry lastUpdatedUTCValue = entityEntry.Property("LastUpdatedOn");
                if (lastUpdatedUTCValue.CurrentValue is DateTime)
                {
                    lastUpdatedUTCValue.CurrentValue = DateTime.Now;
                }
                else
                {
                    lastUpdatedUTCValue.CurrentValue = DateTimeOffset.Now;
                }
            }
            else
            {
                result = base.ValidateEntity(entityEntry, items);
            }
            return result;
        }

        /// <summary>
        /// Resolved from Container on each access rather than stored.
        /// </summary>
        private IEventBroker EventBroker => Container.Resolve<IEventBroker>();
        /// <summary>
        /// Static caches keyed by entity type. Compiled delegates are built once per type and
        /// shared by every context on every thread, which ConcurrentDictionary.GetOrAdd allows
        /// without locking.
        /// </summary>
        static ConcurrentDictionary<Type, Delegate> _isEmptyFunctions = new ConcurrentDictionary<Type, Delegate>();

        static ConcurrentDictionary<Type, Delegate> _setNewIdActions = new ConcurrentDictionary<Type, Delegate>();

        static ConcurrentDictionary<Type, bool> _supportsUniqueIdTypes = new ConcurrentDictionary<Type, bool>();

        /// <summary>
        /// The Unity dependency injection container used to provide loosely-coupled access to services.
        /// </summary>
        public IUnityContainer Container { get; set; }

        private static bool HasUniqueColumn(Type type)
        {
            // Caches false as well as true, so a type without a UniqueID property is reflected
            // over only once.
            return _supportsUniqueIdTypes.GetOrAdd(type, _ => type.GetProperty("UniqueID") != null);
        }

        private static Delegate GetIsEmptyExpression(Type t)
        {
            // Compiles x => x.UniqueID == Guid.Empty for the concrete type. DynamicInvoke returns
            // the result boxed, hence the bool cast in ValidateEntity.
            return _isEmptyFunctions.GetOrAdd(t, _ =>
            {
                var param = Expression.Parameter(t, "x");

                var condition = Expression.Equal
                (
                    Expression.PropertyOrField(param, "UniqueID"),
                    Expression.Constant(Guid.Empty)
                );

                return Expression.Lambda(condition, param).Compile();
            });
        }

        private static Delegate GetSetAction(Type t)
        {
            // Compiles (x, g) => x.UniqueID = g, which ValidateEntity calls with the entity and a
            // new GUID.
            return _setNewIdActions.GetOrAdd(t, _ =>
            {
                var p = Expression.Parameter(t, "x");
                var g = Expression.Parameter(typeof(Guid), "g");
                var assign = Expression.Assign(Expression.PropertyOrField(p, "UniqueID"), g);
                return Expression.Lambda(assign, p, g).Compile();
            });
        }

        /// <summary>
        /// Finds the constructor of ChangedEventArgs&lt;T&gt; that takes (ChangedEventType, T) for
        /// the entity type. It is looked up by reflection on each call rather than cached.
        /// </summary>
        private static ConstructorInfo GetChangedEventArgsCtor(Type entryType)
        {
            Type genericArgs = typeof(ChangedEventArgs<>).MakeGenericType(new[] { entryType });
            return genericArgs.GetConstructor(new[] { typeof(ChangedEventType), entryType });
        }

        bool disposed = false;

        /// <summary>
        /// Expose the dispose event so users can dispose unmanaged resources in a standardised generic way (i.e. when using IUnityContainer).
        /// </summary>
        public event EventHandler Disposed;

        /// <summary>
        /// The disposed flag makes repeat calls no-ops, so Disposed is raised at most once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;

            // Disabling lazy loading first means proxies touched after disposal return what they
            // already hold, instead of trying to load through the disposed context.
            Configuration.LazyLoadingEnabled = false;
            base.Dispose(disposing);

            // Raised after the base context is disposed. Any exception thrown by a handler is
            // swallowed, so disposal always completes.
            if (Disposed != null)
            {
                try
                {
                    Disposed(this, System.EventArgs.Empty);
                }
                catch
                {
                }
            }
        }
    }
}
