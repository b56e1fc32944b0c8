using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag compiler
   /// </summary>
   public interface ITagCompiler
   {
      /// <summary>
      /// Compiles the specified tags into the specified filename.
      /// </summary>
      /// <param name="documentInfo">The document info.</param>
      /// <param name="tags">The tags.</param>
      /// <param name="filename">The filename.</param>
      /// <param name="compilerState">State of the compiler.</param>
      bool Compile(IDocumentInfo documentInfo, List<ITag> tags, string filename, ref ICompilerState compilerState);
   }
}
