using System;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Rule engine for rule validation logic
    /// </summary>
    [Serializable]
    public class TrueForOneSiblingRuleEngine : IRuleEngine
    {
        /// <summary>
        /// <see cref="IRuleEngine.Initialise"/>
        /// </summary>
        public bool Initialise(Hashtable attributes)
        {
            //NOT NEEDED
            return true;
        }

        /// <summary>
        /// <see cref="IRuleEngine.Run"/>
        /// </summary>
        public bool Run(IDataDrivenInfo ddInfo, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
        {
            // Always passes and adds no errors, so attaching this rule never blocks a save.
            return true;
        }
    }
}
