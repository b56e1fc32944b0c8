/*
 * COM result codes and the name of the object picker selection list clipboard format, both used
 * for native interop.
 */
using System.Security.Principal;

namespace LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory
{
    #region class HRESULT
    internal class HRESULT
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        /// <summary>
        /// 0x80004001 is greater than int.MaxValue, so unchecked reinterprets its bits as a
        /// negative int instead of failing to compile.
        /// </summary>
        public const int E_NOTIMPL = unchecked((int)0x80004001);
    }
    #endregion class HRESULT

    #region class CLIPBOARD_FORMAT
    internal class CLIPBOARD_FORMAT
    {
        public const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";
    }//class CLIPBOARD_FORMAT
    #endregion class CLIPBOARD_FORMAT
}
