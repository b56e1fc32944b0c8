using System;

namespace CMS.Ui.Search
{
    /// <summary>
    /// The editor of one search term's value, which turns it into query text for a field.
    /// </summary>
    public interface ISearchTermText
    {
        /// <summary>
        /// Raised when the value changes.
        /// </summary>
        event EventHandler SearchTextChanged;

        /// <summary>
        /// The kind of value the editor takes ("String", "DateTime").
        /// </summary>
        string SearchType { get; }

        bool IsEmpty { get; }

        /// <summary>
        /// Whether the editor uses how the words match (a SearchFieldsAppendType description).
        /// </summary>
        bool SupportsHow { get; }

        /// <summary>
        /// The value as the editor shows it.
        /// </summary>
        string SearchValue { get; set; }

        /// <summary>
        /// The query text for the value on the field, within records of the type when one is given.
        /// </summary>
        string SearchText(string type, string field, string how);
    }
}
