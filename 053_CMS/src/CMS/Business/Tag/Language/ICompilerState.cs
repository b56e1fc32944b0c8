namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// The compiler's state
   /// </summary>
   public interface ICompilerState
   {
      /// <summary>
      /// Gets or sets the header.
      /// </summary>
      /// <value>
      /// The header.
      /// </value>
      string Header { get; set; }
      
      /// <summary>
      /// Gets or sets the footer.
      /// </summary>
      /// <value>
      /// The footer.
      /// </value>
      string Footer { get; set; }
      
      /// <summary>
      /// Gets or sets the first page header.
      /// </summary>
      /// <value>
      /// The first page header.
      /// </value>
      string FirstPageHeader { get; set; }
      
      /// <summary>
      /// Gets or sets the first page footer.
      /// </summary>
      /// <value>
      /// The first page footer.
      /// </value>
      string FirstPageFooter { get; set; }
      
      /// <summary>
      /// Gets or sets the follow-on header.
      /// </summary>
      /// <value>
      /// The follow page header.
      /// </value>
      string FollowOnHeader { get; set; }
      
      /// <summary>
      /// Gets or sets the follow-on footer.
      /// </summary>
      /// <value>
      /// The follow page footer.
      /// </value>
      string FollowOnFooter { get; set; }
      
      /// <summary>
      /// Gets or sets the odd page header.
      /// </summary>
      /// <value>
      /// The odd page header.
      /// </value>
      string OddPageHeader { get; set; }
      
      /// <summary>
      /// Gets or sets the odd page footer.
      /// </summary>
      /// <value>
      /// The odd page footer.
      /// </value>
      string OddPageFooter { get; set; }
      
      /// <summary>
      /// Gets or sets the even page header.
      /// </summary>
      /// <value>
      /// The even page header.
      /// </value>
      string EvenPageHeader { get; set; }
      
      /// <summary>
      /// Gets or sets the even page footer.
      /// </summary>
      /// <value>
      /// The even page footer.
      /// </value>
      string EvenPageFooter { get; set; }
      
      /// <summary>
      /// Gets a value indicating whether this instance has header or footer.
      /// </summary>
      /// <value>
      /// <c>true</c> if this instance has header or footer; otherwise, <c>false</c>.
      /// </value>
      bool HasHeaderOrFooter { get; }
   }
}
