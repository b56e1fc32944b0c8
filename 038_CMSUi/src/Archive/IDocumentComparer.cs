/*
 * Contract for comparing two named files into a string result.
 */
namespace CMS.Ui.Archive
{
    public interface IDocumentComparer
    {
        string Compare(string filenameA, string filenameB);

        bool IsComparable(string filename);

        bool Enabled { get; }
    }
}
