using System.Collections.Generic;
using Aspose.Words;
using CMS.Business.Archive;
using Node = Aspose.Words.Node;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag interpreter
   /// </summary>
   public interface ITagInterpreter
   {
      /// <summary>
      /// Gets the tags.
      /// </summary>
      /// <value>
      /// The tags.
      /// </value>
      List<ITag> Tags { get; }

      /// <summary>
      /// Gets the compiler output.
      /// </summary>
      /// <value>
      /// The compiler output.
      /// </value>
      List<ICompilerOutput> CompilerOutput { get; }

      /// <summary>
      /// Tokenises the specified coded text.
      /// </summary>
      /// <param name="codedText">The coded text.</param>
      /// <param name="data"></param>
      /// <param name="document"></param>
      /// <param name="tags"></param>
      /// <returns></returns>
      InterpretState Interpret(string codedText, List<IDocumentNode> data, ITagDocument document, ref List<ITag> tags);

      #region Properties

      /// <summary>
      /// Gets the current tag identifier.
      /// </summary>
      /// <value>
      /// The TAG identifier.
      /// </value>
      TagId CurrentTagId { get; }
      #endregion
   }
}
