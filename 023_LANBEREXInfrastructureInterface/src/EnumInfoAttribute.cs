using System;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Description for an Enum
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class EnumInfoAttribute : Attribute
    {
        #region Constructors

        /// <summary>
        /// Create a description with the given value
        /// </summary>
        /// <param name="displayName">The display name of the enum value</param>
        public EnumInfoAttribute(string displayName)
        {
            // The display name is fixed at construction; only the resource keys can be set
            // afterwards, as named attribute arguments.
            this.displayName = displayName;
        }

        /// <summary>
        /// Create a description with the given value
        /// </summary>
        /// <param name="description">The description of the enum value</param>
        /// <param name="displayName">The display name of the enum value</param>
        public EnumInfoAttribute(string displayName, string description)
            : this(displayName)
        {
            this.description = description;
        }

        /// <summary>
        /// Create a description with the given value, naming the EnumInfo type that describes the
        /// enum's values
        /// </summary>
        /// <param name="infoType">The EnumInfo type of the enum</param>
        /// <param name="displayName">The display name of the enum value</param>
        public EnumInfoAttribute(Type infoType, string displayName)
            : this(displayName)
        {
            this.infoType = infoType;
        }

        #endregion

        #region Members

        private Type infoType;

        public Type InfoType
        {
            get { return infoType; }
        }

        private string displayName;

        public string DisplayName
        {
            get { return displayName; }
        }

        /// <summary>
        /// Expected form "Assembly::Namespace.Type.Property"; the part before "::" is used both as
        /// the namespace prefix and as the assembly name when the type is resolved.
        /// </summary>
        private string displayNameKey;

        public string DisplayNameKey
        {
            get { return displayNameKey; }
            set { displayNameKey = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
        }

        private string descriptionKey;

        public string DescriptionKey
        {
            get { return descriptionKey; }
            set { descriptionKey = value; }
        }

        #endregion
    }
}
