/*
 * Validates a one-to-many attribute: when mandatory, its value must be a non-empty
 * OneToManyCollection, and across every child row at most one attribute flagged as preferred
 * sibling may hold true. Each failed check appends a message to errorStrings and makes Run return
 * false.
 */
using System;
using System.Collections;
using CMS.Business.Util;
namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Rule engine for rule validation logic
    /// </summary>
    [Serializable]
    public class GenericOneToManyRuleEngine : IRuleEngine
    {
        /// <summary>
        /// <see cref="IRuleEngine.Initialise"/>
        /// </summary>
        public bool Initialise(Hashtable attributes)
        {
            // No settings are read; initialisation always succeeds.
            return true;
        }

        /// <summary>
        /// Basic String for the error messages. Wait until the exceprtional case to challenge this.
        /// </summary>
        private readonly string BASIC_ERROR_STRING = "There must be at least one {0} provided.";

        /// <summary>
        /// <see cref="IRuleEngine.Run"/>
        /// </summary>
        public bool Run(IDataDrivenInfo ddInfo, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings)
        {
            // Check the mandatory rule
            if (attribute == null)
                return false;

            bool result = true;

            OneToManyCollection col = attribute.Value as OneToManyCollection;

            if (mandatory)
            {
                // The attribute must be set
                if (attribute.Value == null)
                    result = false;

                // This assignment alone decides the mandatory outcome: a null value, a value that
                // is not a OneToManyCollection, or an empty collection all fail.
                result = (attribute.Value != null && (col != null) && (col.Count != 0));

                if (!result)
                    errorStrings.Add(string.Format(BASIC_ERROR_STRING, attribute.Model.Name));
            }
            if (col != null)
            {
                int preferredSiblingCount = 0;
                // Preferred flags are counted over all attributes of all children; only boolean
                // values count, so a missing or non-bool value is ignored.
                foreach (IDataDrivenOneToManyInfo ddInfoz in col)
                {
                    foreach (IDataDrivenAttribute ddAttribute in ddInfoz.Attributes)
                    {
                        if (ddAttribute.Model.Attributes.GetBoolean(OneToManyConstants.PREFERRED_SIBLING, false))
                        {
                            if (ddAttribute.Value is bool)
                            {
                                preferredSiblingCount += ((bool) ddAttribute.Value)?1:0;
                            }
                        }
                    }   
                }

                // For example, two children each with a preferred value of true give a count of 2
                // and fail, while zero or one passes.
                if (preferredSiblingCount > 1)
                {
                    result = false;
                    errorStrings.Add("There can only be one 'Preferred'");
                }
            }
            // Must be all ok
            return result;
        }
    }
}
