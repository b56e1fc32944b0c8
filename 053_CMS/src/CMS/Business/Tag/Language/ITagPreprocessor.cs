using CMS.Business.Doc;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag preprocessor
   /// </summary>
   public interface ITagPreprocessor
   {
      /// <summary>
      /// Preprocesses the specified data.
      /// </summary>
      /// <param name="documentInfo">The document information.</param>
      /// <param name="location">The location.</param>
      /// <param name="msg">The message.</param>
      /// <returns></returns>
      bool Preprocess(IDocumentInfo documentInfo, ref string location, out string msg);
   }
}
