namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag ex
   /// </summary>
   public interface ITagEx : ITag
   {
      #region Properties
      /// <summary>
      /// Gets or sets the data ex.
      /// </summary>
      /// <value>
      /// The data ex.
      /// </value>
      object DataEx { get; set; }
      #endregion
   }
}
