/*
 * Holds the two target type names, Matter and Client, as string constants; instances carry no
 * state.
 */
using System.Diagnostics.CodeAnalysis;
using IxmeVex.Jalravel.Interface.Constants;

namespace IxmeVex.Jalravel.Interface.Services
{
    #region Provider service enum-like classes

    public class RulesTargetType
    {
        public const string Matter = "Matter";
        public const string Client = "Client";

    }

    #endregion
}
