using System.Collections.Generic;
using Aspose.Words;
using Node = Aspose.Words.Node;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A document node
   /// </summary>
   public interface IDocumentNode
   {
      /// <summary>
      /// Gets or sets the key.
      /// </summary>
      /// <value>
      /// The key.
      /// </value>
      int Key { get; set; }

      /// <summary>
      /// Gets or sets the node.
      /// </summary>
      /// <value>
      /// The node.
      /// </value>
      Node Node { get; set; }

      /// <summary>
      /// Gets the inlines.
      /// </summary>
      /// <value>
      /// The inlines.
      /// </value>
      List<Inline> Inlines { get; }

      /// <summary>
      /// Gets the node fonts.
      /// </summary>
      /// <value>
      /// The node fonts.
      /// </value>
      List<IDocumentNodeFont> NodeFonts { get; }
   }
}
