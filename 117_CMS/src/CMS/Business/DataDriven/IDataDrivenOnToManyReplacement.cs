/*
 * Pairs a data-driven attribute with a string value, both settable.
 */
namespace CMS.Business.DataDriven
{
  public interface IDataDrivenOnToManyReplacement
  {
    IDataDrivenAttribute Attribute { get; set; }

    string Value { get; set; }
  }
}
