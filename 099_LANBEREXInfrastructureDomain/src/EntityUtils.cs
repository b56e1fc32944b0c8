using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Copying and comparing entities. Clone and CopyTo copy an entity's own values (its
    /// [DataMember] properties, not its related entities); DeepClone copies a whole data-contract
    /// graph through serialization.
    /// </summary>
    public static class EntityUtils
    {
        /// <summary>
        /// A new entity of the same type (the entity type itself, not a loading proxy) with the
        /// same values.
        /// </summary>
        public static T Clone<T>(this T source) where T : class
        {
            if (source == null)
            {
                return null;
            }

            var clone = (T)Activator.CreateInstance(ObjectContext.GetObjectType(source.GetType()));
            CopyTo(source, clone);
            return clone;
        }

        /// <summary>
        /// Copies the source's values onto the target, for each value property both types have.
        /// </summary>
        public static void CopyTo(object source, object target)
        {
            foreach (var property in ValueProperties(ObjectContext.GetObjectType(source.GetType())))
            {
                var targetProperty = target.GetType().GetProperty(property.Name, property.PropertyType);
                if (targetProperty != null && targetProperty.CanWrite)
                {
                    targetProperty.SetValue(target, property.GetValue(source, null), null);
                }
            }
        }

        /// <summary>
        /// The source's values copied onto the target (as CopyTo does), the target handed back.
        /// </summary>
        public static T CopyTo<T>(this object source, T target)
        {
            CopyTo(source, (object)target);
            return target;
        }

        public static T DeepClone<T>(this T source)
        {
            if (source == null)
            {
                return source;
            }

            var serializer = new DataContractSerializer(source.GetType(), null, int.MaxValue, false, true, null);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Writes the object's values to the stream, to be put back with CopyFromStream.
        /// </summary>
        public static void CopyToStream<T>(T source, Stream stream)
        {
            var values = ValueProperties(source.GetType()).ToDictionary(p => p.Name, p => p.GetValue(source, null));
            new NetDataContractSerializer().WriteObject(stream, values);
        }

        /// <summary>
        /// Puts back onto the target the values that CopyToStream wrote.
        /// </summary>
        public static void CopyFromStream<T>(Stream stream, T target)
        {
            var values = (Dictionary<string, object>)new NetDataContractSerializer().ReadObject(stream);
            foreach (var property in ValueProperties(target.GetType()).Where(p => values.ContainsKey(p.Name)))
            {
                property.SetValue(target, values[property.Name], null);
            }
        }

        /// <summary>
        /// Row versions are equal when both are missing or both hold the same bytes.
        /// </summary>
        public static bool TimestampEquals(this byte[] first, byte[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }

            return first.SequenceEqual(second);
        }

        /// <summary>
        /// Stamps the entity as newly created now by the user (CreatedBy/On, LastUpdatedBy/On).
        /// </summary>
        public static void TimestampAsNew(this object entity, string userName)
        {
            var now = DateTime.Now;
            SetIfPresent(entity, "CreatedBy", userName);
            SetIfPresent(entity, "LastUpdatedBy", userName);
            SetIfPresent(entity, "CreatedOn", now);
            SetIfPresent(entity, "LastUpdatedOn", now);
        }

        /// <summary>
        /// Stamps the entity as last changed now by the user (LastUpdatedBy/On).
        /// </summary>
        public static void TimestampAsUpdated(this EntityBase entity, string userName)
        {
            SetIfPresent(entity, "LastUpdatedBy", userName);
            SetIfPresent(entity, "LastUpdatedOn", DateTime.Now);
        }

        public static T GetProperty<T>(object entity, string propertyName)
        {
            return (T)entity.GetType().GetProperty(propertyName).GetValue(entity, null);
        }

        private static void SetIfPresent(object entity, string propertyName, object value)
        {
            var property = entity.GetType().GetProperty(propertyName);
            if (property != null && property.CanWrite && property.PropertyType.IsAssignableFrom(value.GetType()))
            {
                property.SetValue(entity, value, null);
            }
        }

        /// <summary>
        /// The readable and writable [DataMember] properties that hold values, not collections of
        /// related entities.
        /// </summary>
        private static IEnumerable<PropertyInfo> ValueProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(DataMemberAttribute), true))
                .Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(byte[]) || !typeof(IEnumerable).IsAssignableFrom(p.PropertyType));
        }
    }
}
