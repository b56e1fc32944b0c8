namespace WordPerfect
{
    /// <summary>
    /// WordPerfect's PerfectScript automation type, which the WordPerfect wrappers use over the embedded
    /// IWPPerfectScript declaration (WordPerfect.cs) but the first commit does not hold. WordPerfect is
    /// a host that is not here: this is a plain declaration, not bound to its type library.
    /// </summary>
    public interface PerfectScript : IWPPerfectScript
    {
    }
}
