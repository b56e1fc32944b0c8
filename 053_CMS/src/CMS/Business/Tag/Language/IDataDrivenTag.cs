using CMS.Business.DataDriven;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A data-driven tag
   /// </summary>
   public interface IDataDrivenTag : ITag
   {
      #region Properties
      /// <summary>
      /// Gets or sets the aggregate.
      /// </summary>
      /// <value>
      /// The aggregate.
      /// </value>
      ITag Aggregate { get; set; }

      /// <summary>
      /// Gets or sets the information.
      /// </summary>
      /// <value>
      /// The information.
      /// </value>
      InfoLite Info { get; set; }

      /// <summary>
      /// Gets or sets the attribute.
      /// </summary>
      /// <value>
      /// The attribute.
      /// </value>
      IDataDrivenAttributeModel Attribute { get; set; }
      #endregion
   }
}
