namespace CMS.Business.DataDriven
{
  /// <summary> The control that shows an attribute, with its initialiser attributes (label.title ...)
  ///</summary>
  public interface IUIControl : IClassInitialiser, System.ICloneable
  {
  }
}
