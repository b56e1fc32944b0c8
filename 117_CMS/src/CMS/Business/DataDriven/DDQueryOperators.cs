using System;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Constants for Data-Driven Queries - Querying, in the DD architecture, requires knowledge of the enabling classes - this class provides a useful way of accessing those constants
  /// </summary>
  public static class DDQueryOperators
  {
    /// <summary>
    /// None - required for the first attribute parameters as it effectively sets nothing - It doesn't compare or logically operate, but just describes an attribute for what it should do with the next parameter
    /// </summary>
    public const string NONE = "";

    /// <summary>
    /// Equals
    /// </summary>
    public const string EQUALS = " = ";

    /// <summary>
    /// Less than or Equal
    /// </summary>
    public const string LESS_THAN_EQUAL = " <= ";

    /// <summary>
    /// Less Than
    /// </summary>
    public const string LESS_THAN = " < ";

    /// <summary>
    /// Not equals
    /// </summary>
    public const string NOT_EQUALS = " != ";

    /// <summary>
    /// Greater than or equal
    /// </summary>
    public const string GREATER_THAN_EQUAL = " >= ";

    /// <summary>
    /// Greater thean
    /// </summary>
    public const string GREATER_THAN = " > ";

    /// <summary>
    /// Like
    /// </summary>
    public const string LIKE = " like ";

    /// <summary>
    /// Not Like
    /// </summary>
    public const string NOT_LIKE = " not like ";

    /// <summary>
    /// In
    /// </summary>
    public const string IN = " in ";

    /// <summary>
    /// And - A logical operation only
    /// </summary>
    public const string AND = " AND ";

    /// <summary>
    /// OR - A logical operation only
    /// </summary>
    public const string OR = " OR ";

    /// <summary>
    /// Not - a logical operation only
    /// </summary>
    public const string NOT = " NOT ";

    /// <summary>
    /// To - a logical operation only
    /// </summary>
    public const string TO = " TO ";

    /// <summary>
    /// Single wildcard
    /// </summary>
    public const string SINGLEWILDCARD = " ? ";

    /// <summary>
    /// Wildcard
    /// </summary>
    public const string WILDCARD = " * ";

    /// <summary>
    /// A Prohibition
    /// </summary>
    public const string PROHIBIT = " -";

    /// <summary>
    /// A Requirement
    /// </summary>
    public const string REQUIRED = " +";

    /// <summary>
    /// Open range bound
    /// </summary>
    public const string OPENRANGE = "[";

    /// <summary>
    /// Close range bound
    /// </summary>
    public const string CLOSERANGE = "]";

    /// <summary>
    /// Colon
    /// </summary>
    public const string COLON = ":";

    /// <summary>
    /// Double quote
    /// </summary>
    public const string DOUBLEQUOTE = "\"";

    /// <summary>
    /// Space
    /// </summary>
    public const string SPACE = " ";

    private static readonly string[] SqlOperators = { NONE, EQUALS, NOT_EQUALS, LESS_THAN, LESS_THAN_EQUAL, GREATER_THAN, GREATER_THAN_EQUAL, LIKE, NOT_LIKE, IN, AND, OR };

    /// <summary>
    /// The comparison or logical operator a query puts between its columns and values; any other text is refused.
    /// </summary>
    public static string SqlOperator(string op)
    {
      if (Array.FindIndex(SqlOperators, known => string.Equals(known.Trim(), (op ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase)) < 0)
      {
        throw new ArgumentException(string.Format("'{0}' is not a query operator", op));
      }

      return op;
    }

    /// <summary>
    /// A column that names no attribute, each dot-separated part bracketed, e.g. [EntityContext].[decorator].
    /// </summary>
    public static string SqlColumn(string column)
    {
      return string.Join(".", Array.ConvertAll((column ?? string.Empty).Split('.'), part => "[" + part.Trim().TrimStart('[').TrimEnd(']').Replace("]", "]]") + "]"));
    }
  }

    /// <summary>
    /// Sort direction for queries.
    /// </summary>
    public enum DDQueryOrderDirection
    {
        /// <summary>
        /// Ascennding
        /// </summary>
        Asc,

        /// <summary>
        /// Descending
        /// </summary>
        Desc
    }

  /// <summary>
  /// The Description attribute holds the SQL operator text, so changing it changes the generated
  /// comparison. The numeric values are explicit, so reordering members does not change them.
  /// </summary>
  public enum DataDrivenQueryOperator
  {
    /// <summary>
    /// Equal To - =
    /// </summary>
    [System.ComponentModel.Description("=")]
    EqualTo = 0,

    /// <summary>
    /// NOT EQUAL To - &lt;&gt;
    /// </summary>
    [System.ComponentModel.Description("<>")]
    NotEqualTo = 1,

    /// <summary>
    /// Greater Than - &gt;
    /// </summary>
    [System.ComponentModel.Description(">")]
    GreaterThan = 2,

    /// <summary>
    /// Less Than - &lt;
    /// </summary>
    [System.ComponentModel.Description("<")]
    LessThan = 3,

    /// <summary>
    /// Greater Than or Equal - &gt;=
    /// </summary>
    [System.ComponentModel.Description(">=")]
    GreaterThanOrEqual = 4,

    /// <summary>
    /// Less Than or Equal - &lt;=
    /// </summary>
    [System.ComponentModel.Description("<=")]
    LessThanOrEqual = 5,

    /// <summary>
    /// LIKE (%)
    /// </summary>
    [System.ComponentModel.Description("LIKE")]
    Like = 6,

    /// <summary>
    /// BETWEEN
    /// </summary>
    [System.ComponentModel.Description("BETWEEN")]
    Between = 7,

    /// <summary>
    /// In
    /// </summary>
    [System.ComponentModel.Description("IN")]
    In = 8
  }

  /// <summary>
  /// An accessor for the SortOrder in the Sort Class, need this since we can't define ASC and DESC as enum values
  /// </summary>
  public enum DataDrivenQuerySortOrder
  {
    /// <summary>
    /// ASCENDING
    /// </summary>
    ASCENDING = 0,

    /// <summary>
    /// DESCENDING
    /// </summary>
    DESCENDING = 1
  }

  /// <summary>
  /// An enumerator for the type of thhe paraemter value
  /// </summary>
  public enum DataDrivenQueryValueType
  {
    /// <summary>
    /// Text value
    /// </summary>
    TEXT = 0,

    /// <summary>
    /// Numeric value
    /// </summary>
    NUMERIC = 1,

    /// <summary>
    /// Boolean value
    /// </summary>
    BOOLEAN = 2
  }

  /// <summary>
  /// The source used when collecting decorators
  /// </summary>
  public enum DecoratorSource
  {
    /// <summary>
    /// Contacts only
    /// </summary>
    Contact = 0,

    /// <summary>
    /// Contacts and parties
    /// </summary>
    ContactAndParty = 1
  }
}
