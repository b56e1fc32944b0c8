using System.Collections.Generic;
using Aspose.Words;
using CMS.Business.Doc;
using Node = Aspose.Words.Node;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag profile compiler
   /// </summary>
   public interface ITagProfileCompiler
   {
      /// <summary>
      /// The document being compiled, together with its tags, the current tag and the shared header
      /// and footer state.
      /// </summary>
      IDocumentInfo Document { get; }

      /// <summary>
      /// Gets the tags.
      /// </summary>
      /// <value>
      /// The tags.
      /// </value>
      List<ITag> Tags { get; }

      /// <summary>
      /// Gets the tag.
      /// </summary>
      /// <value>
      /// The tag.
      /// </value>
      ITag Tag { get; }

      ICompilerState State { get; }

      /// <summary>
      /// Runs the compiler over the given Aspose range and returns an integer count.
      /// </summary>
      int Run(Range range);
   }
}
