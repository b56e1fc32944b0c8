namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A collection tag
   /// </summary>
   public interface ICollectionTag
   {
      #region Properties
      /// <summary>
      /// Gets or sets the range
      /// </summary>
      /// <value>
      /// The range
      /// </value>
      string Range { get; set; }

      /// <summary>
      /// Gets or sets the sort by
      /// </summary>
      /// <value>
      /// The sort by
      /// </value>
      string SortBy { get; set; }
      #endregion
      #region Overloaded Properties
      /// <summary>
      /// Gets or sets a value indicating whether [retain parent formatting].
      /// </summary>
      /// <value>
      /// <c>true</c> if [retain parent formatting]; otherwise, <c>false</c>.
      /// </value>
      bool RetainParentFormatting { get; set; }
      #endregion
      #region Overloaded Properties
      /// <summary>
      /// Gets or sets a value indicating whether [unticked].
      /// </summary>
      /// <value>
      /// <c>true</c> if [unticked]; otherwise, <c>false</c>.
      /// </value>
      bool Unticked { get; set; }
      #endregion
   }
}
