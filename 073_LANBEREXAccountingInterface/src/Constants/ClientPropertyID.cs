/*
 * Extends the core client property IDs with ClientLastSentStatement, numbered 21.
 */
namespace LANBEREX.Accounting.Interface.Constants {
    public class ClientPropertyID : BusinessCore.Interface.Constants.ClientPropertyID {
        public const long ClientLastSentStatement = 21;
    }
}
