using System;
using CMS.Business.Tag;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// A concrete implementation of a specified data driven model
    /// </summary>
    [Serializable]
    public class DataDrivenGenericOneToManyModel : DataDrivenModel, IDataDrivenGenericOneToManyModel
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Id</param>
        public DataDrivenGenericOneToManyModel(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Factory method to make a concrete instance of this model
        /// </summary>
        /// <param name="setDefaults">True to set the defaults for the instance</param>
        /// <returns>The new instance</returns>
        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            // Normal instances are never previews; only MakePreviewInstance sets that flag.
            return new GenericOneToManyInfo(this, setDefaults);
        }
        /// <summary>
        /// Factory method to make a concrete instance of this model with isPreview to true
        /// </summary>
        /// <returns>The new instance</returns>
        public override IDataDrivenInfo MakePreviewInstance()
        {
            // Preview instances skip defaults and are flagged as previews.
            return new GenericOneToManyInfo(this, false, true);
        }
        /// <summary>
        /// Return a string using the id
        /// </summary>
        /// <returns>The id property</returns>
        public override string ToString()
        {
            // ToString returns the model id, so it matches the id used for hashing.
            return ID;
        }

        /// <summary>
        /// Return the hashcode using the id
        /// </summary>
        /// <returns>The hashcode of this object</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
