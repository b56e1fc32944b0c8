using CMS.Business.User;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Crud hook for matters, adding a hook after conversion
  /// </summary>
  public interface IDDMatterCrudHook : IDDServerCrudHook, IDDCrudHook, IDDHook
  {
    /// <summary>
    /// Runs after a matter has been converted and is handed its case descriptor.
    /// </summary>
    bool PostConvertHook(ICaseInfoDescriptor caseDes, IUserInfo userInfo);
  }
}
