using System.Collections;

namespace CMS.Business.DataDriven
{
  /// <summary> Provides a contract for the Rule Engine for an attribute          
  ///</summary>    
  public interface IRuleEngine
  {
    /// <summary>
    /// Initialise the rule engine with a Hastable of attributes
    /// </summary>
    /// <param name="attributes">a Hastable of attributes</param>
    /// <returns>success</returns>
    bool Initialise(Hashtable attributes);

    /// <summary>
    /// Run the rule engine on the attribute of the info
    /// </summary>
    /// <param name="info">the entity</param>
    /// <param name="attribute">the attribute</param>
    /// <param name="mandatory">the mandatory flag</param>
    /// <param name="errorStrings">output list of error strings</param>
    /// <returns>success of the evaluation</returns>
    bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings);
  }
}
