namespace CMS.Ui.Archive.Forms
{
   using CMS.Business.DataDriven.Archive;
   using CMS.Business.Tag.Language;

   using Collections = System.Collections.Generic;

   /// <summary>
   /// Controller's interface for document tag layout view.
   /// </summary>
   public interface IDocumentTagLayoutController
   {
      /// <summary>
      /// Gets the document tag layout.
      /// </summary>
      DocumentTagLayoutWrapper Layout { get; }

      /// <summary>
      /// Move the section under the movingTo node.
      /// </summary>
      void MoveSectionAndContents(IDocumentTagLayoutNode moving, IDocumentTagLayoutNode movingTo);

      /// <summary>
      /// Adds a list of tags in the specified section node.
      /// </summary>
      /// <param name="parentNode">The section node.</param>
      /// <param name="tags">The tags to add.</param>
      void AddTags(IDocumentTagLayoutNode parentNode, Collections.List<ITag> tags);

      /// <summary>
      /// Adds a section to the tag layout.
      /// </summary>
      void AddSection(IDocumentTagLayoutNode parentNode, string sectionName);

      /// <summary>
      /// Renames a node given a new name.
      /// This assumes the node is a tag section or a tag.
      /// </summary>
      void Rename(IDocumentTagLayoutNode node, string name);

      /// <summary>
      /// Renames all tags in all tag sections with the name of tag to label.
      /// </summary>
      void RenameAll(ITag tag, string label);

      /// <summary>
      /// Removes a list of nodes of varying types.
      /// </summary>
      void Remove(Collections.List<IDocumentTagLayoutNode> nodeList);

      /// <summary>
      /// Moves a node to a new parent. This assumes the node is not a root,
      /// and can be any node other than a tag.
      /// </summary>
      void MoveNode(IDocumentTagLayoutNode newParentNode, IDocumentTagLayoutNode node);

      /// <summary>
      /// Retrieves a value indicating whether we have modified this tag layout.
      /// </summary>
      bool Dirty { get; }

      /// <summary>
      /// Saves the document tag layout.
      /// </summary>
      /// <returns>FALSE if save has failed.</returns>
      bool Save();

      /// <summary>
      /// Raised when tag layout is modified.
      /// </summary>
      event System.EventHandler DirtyEvent;
   }
}
