/*
 * Marks a property or field with a display name and a description. It is not inherited and is
 * allowed once per member, and both values are fixed in the constructor and only exposed
 * read-only.
 */
using System;

namespace LANBEREX.Infrastructure.Domain.DataTypes
{
    [AttributeUsage(
        AttributeTargets.Property | AttributeTargets.Field,
        Inherited = false,

        // ReSharper disable once RedundantArgumentDefaultValue
        AllowMultiple = false)]

    public class ApprovalConditionAttribute : Attribute
    {
        string _displayName;
        string _description;

        // ReSharper disable once UnusedMember.Global
        public ApprovalConditionAttribute(string displayName, string description)
        {
            _displayName = displayName;
            _description = description;

        }
        public string DisplayName
        {
            get { return _displayName; }
        }
        // ReSharper disable once UnusedMember.Global
        public string Description
        {
            get { return _description; }
        }
    }
}
