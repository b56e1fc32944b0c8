using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Replacing;
using Node = Aspose.Words.Node;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag directive compiler
   /// </summary>
   public interface ITagDirectiveCompiler
   {
      /// <summary>
      /// Gets the profile.
      /// </summary>
      /// <value>
      /// The profile.
      /// </value>
      TagProfile Profile { get; }

      /// <summary>
      /// Gets the directive.
      /// </summary>
      /// <value>
      /// The directive.
      /// </value>
      string Directive { get; }
      
      /// <summary>
      /// Compiles the tag in the specified replacing arguments.
      /// </summary>
      /// <param name="compiler">The compiler.</param>
      /// <param name="e">The <see cref="ReplacingArgs" /> instance containing the event data.</param>
      /// <param name="action">The action.</param>
      /// <param name="deletenodes">The deletenodes.</param>
      bool Compile(ITagProfileCompiler compiler, ReplacingArgs e, ref ReplaceAction action, ref List<Node> deletenodes);
   }
}
