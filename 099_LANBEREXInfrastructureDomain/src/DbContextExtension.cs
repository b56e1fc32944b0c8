using System.Collections.Generic;
using System.Data.Entity;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Extensions for the Entity Framework DbContext class.
    /// </summary>
    public static class DbContextExtension
    {
        /// <summary>
        /// Marks a single item as modified in the DbContext.
        /// </summary>
        /// <typeparam name="T">The type of the object being marked.</typeparam>
        /// <param name="db">The context tracking the item.</param>
        /// <param name="item">The item to mark as modified.</param>
        public static void MarkAsModified<T>(this DbContext db, T item) where T : class
        {
            // Setting Modified attaches a detached item and marks every scalar property as
            // modified, so the save writes all columns. ValidateEntity then stamps LastUpdatedBy
            // and LastUpdatedOn.
            db.Entry(item).State = EntityState.Modified;
        }

        /// <summary>
        /// Marks all of the items in a collection as modified in the DbContext.
        /// </summary>
        /// <typeparam name="T">The type of the objects being marked.</typeparam>
        /// <param name="db">The context tracking the items.</param>
        /// <param name="items">The items to mark as modified.</param>
        public static void MarkAsModified<T>(this DbContext db, IEnumerable<T> items) where T : class
        {
            // The sequence is enumerated once, and each item is treated the same as in the
            // single-item overload.
            foreach (var item in items)
            {
                db.Entry(item).State = EntityState.Modified;
            }
        }
    }
}
