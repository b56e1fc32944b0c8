/*
 * Holds the integer account-type constant PSWT for the accounting interface.
 */
namespace IxmeVex.Accounting.Ireland.Interface.Constants
{
    public class AccountType
    {
        public const int PSWT = 10000;
    }
}
