/*
 * Tags a single property or field with a DateTimeKind that callers read back through Kind; derived
 * members do not inherit the tag.
 */
namespace LANBEREX.Infrastructure.Domain.Extensions
{
    using System;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class MaterializeAsTimeZoneAttribute : Attribute
    {
        private DateTimeKind _kind;

        /// <summary>
        /// With no argument, the kind defaults to Local.
        /// </summary>
        public MaterializeAsTimeZoneAttribute() : this(DateTimeKind.Local) { }

        public MaterializeAsTimeZoneAttribute(DateTimeKind kind)
        {
            this._kind = kind;
        }

        public DateTimeKind Kind { get { return this._kind; } }
    }
}
