/*
 * Wraps another Lucene analyzer and takes over its reuse strategy, so that accented characters in
 * its tokens are folded to ASCII and accented and plain spellings index and match alike.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using System.IO;

namespace CMS.Business.Search
{
    public class ASCIIFoldingAnalyzer : AnalyzerWrapper
    {
        private readonly Analyzer subAnalyzer;

        public ASCIIFoldingAnalyzer(Analyzer subAnalyzer)
            : base(subAnalyzer.Strategy)
        {
            this.subAnalyzer = subAnalyzer;
        }

        protected override Analyzer GetWrappedAnalyzer(string fieldName)
        {
            return subAnalyzer;
        }

        protected override TokenStreamComponents WrapComponents(
            string fieldName,
            TokenStreamComponents components)
        {
            TokenStream stream = components.TokenStream;
            // Folding runs after all of the wrapped analyzer's own filters, on their output.
            stream = new ASCIIFoldingFilter(stream);
            return new TokenStreamComponents(components.Tokenizer, stream);
        }
    }
}
