using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
    /// <summary>
    /// Defines a permission type
    /// </summary>
    public class PermissionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionInfo" /> class.
        /// </summary>
        /// <param name="permissionName">Name of the permission.</param>
        /// <param name="permissionType">Type of the permission.</param>
        public PermissionInfo(string permissionName, Type permissionType)
            : this(permissionName, permissionType, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionInfo" /> class.
        /// </summary>
        /// <param name="permissionName">Name of the permission.</param>
        /// <param name="permissionType">Type of the permission.</param>
        /// <param name="definitionOnly">if set to <c>true</c> [definition only].</param>
        public PermissionInfo(string permissionName, Type permissionType, bool definitionOnly)
        {
            PermissionName = permissionName;
            PermissionType = permissionType;
            DefinitionOnly = definitionOnly;
        }

        /// <summary>
        /// Gets the name of the permission.
        /// </summary>
        /// <value>The name of the permission.</value>
        public string PermissionName { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [definition only].
        /// </summary>
        /// <value><c>true</c> if [definition only]; otherwise, <c>false</c>.</value>
        public bool DefinitionOnly { get; set; }

        /// <summary>
        /// Gets the type of the permission.
        /// </summary>
        /// <value>The type of the permission.</value>
        public Type PermissionType { get; private set; }        
    }
}
