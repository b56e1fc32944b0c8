namespace CMS.Ui.Archive.Forms 
{
   /// <summary>
   /// The interface for the document tag layout view.
   /// </summary>
   public interface IDocumentTagLayoutView 
   {
      /// <summary>
      /// Reloads the tag layout from server.
      /// </summary>
      void Refresh();
   }
}
