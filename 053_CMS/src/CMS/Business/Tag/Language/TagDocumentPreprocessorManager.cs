using CMS.Config;
using CMS.Data;
using CMS.Business.Word;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Security;
using CMS.Business.Tag.Language.Standard;

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Wraps the standard preprocessor; this is the only preprocessor it ever uses.
    /// </summary>
    public class TagDocumentPreprocessorManager
    {
        private ITagPreprocessor preprocessor = null;
        
        public TagDocumentPreprocessorManager()
        {
            this.preprocessor = new StandardTagDocumentPreprocessor();
        }

        /// <summary>
        /// Determines the type of tags being used in the document and uses appropriate mechanisms to translate them into a consistent internal format.
        /// </summary>
        public bool Preprocess(IDocumentInfo documentInfo, ref string location, out string errorMsg)
        {
            return preprocessor.Preprocess(documentInfo, ref location, out errorMsg);
        }
    }
}
