using System;

namespace LANBEREX.Infrastructure.Interface.Attributes
{
    /// <summary>
    /// Marks a text property of search criteria with how the server compares it: whether the
    /// comparison ignores case.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CaseInsensitiveComparisonAttribute : Attribute
    {
        public CaseInsensitiveComparisonAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
