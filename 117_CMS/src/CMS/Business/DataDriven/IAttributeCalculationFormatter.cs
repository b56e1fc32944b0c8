using System;
namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Adds formula checking to the text formatter. The tuple pairs a validity flag with a message.
  /// </summary>
  public interface IAttributeCalculationFormatter: IAttributeTextFormatter , IAttributeFormatter, IClassInitialiser
	{
    /// <summary>
    /// The key defaults to an empty string when no key is given.
    /// </summary>
    Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, System.Collections.Generic.List<string> formulaAttributes, string key = "");

    /// <summary>
    /// Indicates whether or not this formatter uses editable content
    /// </summary>
    bool EditableInFormsDesigner { get; }

    /// <summary>
    /// The name it is displayed as on the forms designer
    /// </summary>
    string DisplayName { get; }
  }
}
