// Stand-in for Enterprise Library's Security block (Microsoft.Practices.EnterpriseLibrary.Security):
// the token contract that the program's security tokens implement.
namespace Microsoft.Practices.EnterpriseLibrary.Security
{
    public interface IToken
    {
        string Value { get; }
    }
}
