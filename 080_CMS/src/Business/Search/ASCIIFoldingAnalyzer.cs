using Lucene.Net.Analysis;
using System.IO;

namespace CMS.Business.Search
{
    /// <summary>
    /// Wraps another analyzer and folds accented characters in its tokens to ASCII, so that "café"
    /// and "cafe" produce the same term.
    /// </summary>
    public class ASCIIFoldingAnalyzer : Analyzer
    {
        private readonly Analyzer subAnalyzer;

        public ASCIIFoldingAnalyzer(Analyzer subAnalyzer)
        {
            this.subAnalyzer = subAnalyzer;
        }

        public override TokenStream TokenStream(
            string fieldName,
            TextReader reader)
        {
            TokenStream stream = subAnalyzer.TokenStream(fieldName, reader);
            stream = new ASCIIFoldingFilter(stream);
            return stream;
        }
    }
}
