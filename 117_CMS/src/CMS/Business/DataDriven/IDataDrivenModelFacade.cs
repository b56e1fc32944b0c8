namespace CMS.Business.DataDriven
{
  /// <summary> Provides an extension point to IDataDrivenModel objects so that additional fucntionality can be added or modified.           
  ///</summary>
  public interface IDataDrivenModelFacade
  {
    /// <summary>
    /// Make instance (this is the base model in th efacade
    /// </summary>
    /// <param name="id">non unique string identifier</param>
    /// <returns>instance of not unique IDataDrivenModel</returns>
    IDataDrivenModel MakeModel(string id);
                
    /// <summary>
    /// Validate the model
    /// </summary>
    /// <param name="ddModel">A model to work on</param>
    /// <returns>success</returns>
    bool ValidateModel(IDataDrivenModel ddModel);

    /// <summary>
    /// Upgrade to our terminology
    /// </summary>
    /// <param name="ddModel">A model to work on</param>
    /// <returns>success</returns>
    bool PostLoadHook(IDataDrivenModel ddModel);
  }
}
