namespace CMS.Business.DataDriven
{
  /// <summary> IDataDrivenQueryElement is a single parameter of a query, a single element in an array of attributes for a query.          
  ///</summary>
  public interface IDataDrivenQueryElement
  {
    /// <summary>
    /// Read only access to the attribute name
    /// </summary>
    string AttributeName { get; }

    /// <summary>
    /// Read only access to the comparision operator
    /// </summary>
    DataDrivenQueryOperator Comparison { get; }

    /// <summary>
    /// Provide the type of the value this represents (i.e. Text or Number)
    /// </summary>
    DataDrivenQueryValueType ValueType { get; }

    /// <summary>
    /// Read only access to the comparison value, i.e. the thing to compare it to!
    /// </summary>
    object Value { get; }
  }
}
