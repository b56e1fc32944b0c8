using System.ComponentModel;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Base class for all Open CAS Core Entity Framework POCO objects.
    /// Implements INotifyPropertyChanging and INotifyPropertyChanged to enable users to be notified when object state changes.
    /// </summary>
    [DataContract]
    public abstract class EntityBase : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Validates the object before it is persisted to the database
        /// </summary>
        /// <param name="entry">The context to which the object will be written if valid.</param>
        public virtual DbEntityValidationResult Validate(DbEntityEntry entry)
        {
            // The default reports no errors. Overrides add rules, and any error stops
            // BaseDbContext from assigning IDs, firing events or stamping audit fields.
            return new DbEntityValidationResult(entry, new DbValidationError[] { });
        }

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoke the PropertyChanging handlers with the specified property name, of the calling method if unspecified.
        /// </summary>
        /// <param name="propertyName">The name of the changing property.</param>
        protected void SendPropertyChanging([CallerMemberName]string propertyName = null)
        {
            // CallerMemberName supplies the property name when this is called from a setter.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Invoke the PropertyChanged handlers with the specified property name, of the calling method if unspecified.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected void SendPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
