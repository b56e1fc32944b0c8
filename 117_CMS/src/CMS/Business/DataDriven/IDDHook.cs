namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Marks a class as a data driven hook: the models name hook classes, and the hook helpers
  /// take from them the hook interfaces they run.
  /// </summary>
  public interface IDDHook
  {
  }

  /// <summary>
  /// Crud hook that runs on the server, around the sessions' record operations.
  /// </summary>
  public interface IDDServerCrudHook : IDDCrudHook, IDDHook
  {
  }

  /// <summary>
  /// Crud hook that runs in the client, around the screens' record operations.
  /// </summary>
  public interface IDDGuiCrudHook : IDDCrudHook, IDDHook
  {
  }
}
