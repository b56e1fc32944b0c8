using Aspose.Words;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag document interpreter
   /// </summary>
   public interface ITagDocumentInterpreter : ITagInterpreter
   {
      /// <summary>
      /// The name that identifies this document interpreter.
      /// </summary>
      string Name { get; }
   }
}
