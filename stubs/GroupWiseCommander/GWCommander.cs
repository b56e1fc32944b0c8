// Stand-in for GroupWiseCommander.GWCommander, the GroupWise client's token-command automation interface.
// GroupWise is a host that is not here: the callers create the object from its COM class id, which fails
// on a machine without GroupWise, so only the interface they call is declared.
namespace GroupWiseCommander
{
    public interface GWCommander
    {
        /// <summary>Runs one token command, such as NewMail(); result receives the command's answer.</summary>
        void Execute(string command, out string result);
    }
}
