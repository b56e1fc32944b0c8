#region Using Directives

using System;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// This class consists of methods for performing operations on when tags
    /// </summary>
    public class WhenTagHelper
    {
        private static string VariableOtherwise = "otherwise";
        private static string VariableOtherwiseShorthand = "o";

        /// <summary>
        /// Determines if it's an otherwise tag
        /// </summary>
        /// <param name="tag">tag to be checked</param>
        public static bool IsOtherwise(WhenTag tag)
        {
            // Any name containing "otherwise" in any case matches, as does a name that is exactly
            // "o".
            return tag.Name.ToLower().IndexOf(VariableOtherwise) != -1 || tag.Name.ToLower().Equals(VariableOtherwiseShorthand);
        }

        /// <summary>
        /// This method retrieves the variable name from the tag
        /// </summary>
        /// <param name="tag">
        /// The WhenTag to extract the variable from
        /// </param>
        /// <returns>
        /// The variable name
        /// </returns>
        public static string GetVariable(WhenTag tag)
        {
            return TagHelper.GetVariable(tag.Name);
        }

        /// <summary>
        /// This method retrieves the operator from the tag
        /// </summary>
        /// <param name="tag">
        /// The WhenTag to extract the operator from
        /// </param>
        /// <returns>
        /// The operator as a string
        /// </returns>
        public static string GetOperator(WhenTag tag)
        {
            return TagHelper.GetOperator(tag.Name);
        }

    }
}
