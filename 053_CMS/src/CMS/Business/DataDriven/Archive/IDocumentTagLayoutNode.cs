using CMS.Business.Tag.Language;

namespace CMS.Business.DataDriven.Archive
{
   /// <summary>
   /// A document tag layout node
   /// </summary>
   public interface IDocumentTagLayoutNode
   {
      /// <summary>
      /// Gets or sets the tag
      /// </summary>
      /// <value>
      /// The tag
      /// </value>
      ITag Tag { get; set; }

      /// <summary>
      /// Gets or sets the label
      /// </summary>
      /// <value>
      /// The label
      /// </value>
      string Label { get; set; }

      /// <summary>
      /// Gets or sets the order
      /// </summary>
      /// <value>
      /// The order
      /// </value>
      int Order { get; set; }

      /// <summary>
      /// Gets or sets the type
      /// </summary>
      /// <value>
      /// The type
      /// </value>
      DocumentTagLayoutNodeType Type { get; set; }

      /// <summary>
      /// Gets or sets the parent node
      /// </summary>
      /// <value>
      /// The parent node
      /// </value>
      IDocumentTagLayoutNode ParentNode { get; set; }

      /// <summary>
      /// Clones the layout node
      /// </summary>
      /// <returns></returns>
      IDocumentTagLayoutNode Clone();
   }
}
