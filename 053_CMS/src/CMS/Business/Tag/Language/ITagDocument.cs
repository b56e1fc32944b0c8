using System.Collections.Generic;
using Aspose.Words;
using Node = Aspose.Words.Node;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag document
   /// </summary>
   public interface ITagDocument
   {
      /// <summary>
      /// Gets or sets the document.
      /// </summary>
      /// <value>
      /// The document.
      /// </value>
      Document Document { get; set; }

      /// <summary>
      /// Gets or sets the nodes.
      /// </summary>
      /// <value>
      /// The nodes.
      /// </value>
      List<IDocumentNode> Nodes { get; set; }
      
      /// <summary>
      /// Gets the specified key.
      /// </summary>
      /// <param name="key">The key.</param>
      /// <returns></returns>
      IDocumentNode Get(int key);

      /// <summary>
      /// Gets the specified node.
      /// </summary>
      /// <param name="node">The node.</param>
      /// <returns></returns>
      IDocumentNode Get(Node node);
      
      /// <summary>
      /// Clones the tag document.
      /// </summary>
      /// <returns></returns>
      ITagDocument Clone();
      
      /// <summary>
      /// Refreshes this instance.
      /// </summary>
      void Refresh();
   }
}
