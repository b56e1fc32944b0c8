namespace CMS.Business.Tag
{
    /// <summary>
    /// A record's set of text replacements (implemented by TextReplacementObject).
    /// </summary>
    public interface ITextReplacementObject
    {
    }
}
