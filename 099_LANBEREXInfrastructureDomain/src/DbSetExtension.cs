using System.Collections.Generic;
using System.Data.Entity;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Extensions for the Entity Framework DbSet class.
    /// </summary>
    public static class DbSetExtension
    {
        /// <summary>
        /// Attaches all of the items in a collection to the DbContext.
        /// </summary>
        /// <typeparam name="T">The type of the objects being attached.</typeparam>
        /// <param name="dbset">The setset on which to perform the attachment.</param>
        /// <param name="items">A collection</param>
        /// <returns>A list of attached items.</returns>
        public static IEnumerable<T> AttachAll<T>(this DbSet<T> dbset, IEnumerable<T> items) where T : class
        {
            // Items are enumerated once, and each is attached in the Unchanged state. The list
            // keeps the input order, and a null item makes Attach throw.
            List<T> result = new List<T>();
            foreach (var item in items)
            {
                result.Add(dbset.Attach(item));
            }
            return result;
        }
    }
}
