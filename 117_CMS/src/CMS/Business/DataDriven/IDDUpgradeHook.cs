namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Hook called before and after an upgrade
  /// </summary>
  public interface IDDUpgradeHook
  {
    /// <summary>
    /// Called before an upgrade; the bool reports success.
    /// </summary>
    bool PreUpgrade();
    bool PostUpgrade();
  }
}
