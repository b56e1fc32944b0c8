using CMS.Business.DataDriven;

namespace CMS.Business.Client
{
    /// <summary>
    /// Empty data driven info class with default DDModel, simplifies creation. 
    /// </summary>
    [System.Serializable]
    public class EmptyDataDrivenInfo : ADataDrivenInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EmptyDataDrivenInfo(IDataDrivenModel model) : base(model, true, false)
        {
        }

        /// <summary>
        /// Get the ModelId stored for this Info object.
        /// </summary>
        public override string ModelId
        {
            // Fixed for every instance, whatever model was passed to the constructor.
            get { return "empty.model"; }
        }
    }

    /// <summary>
    /// EmptyOneToManyInfo data driven info class with default DDModel, simplifies creation. 
    /// </summary>
    [System.Serializable]
    public class EmptyOneToManyInfo : ADataDrivenInfo, IDataDrivenOneToManyInfo
    {
        int fkId = -1;
        string model = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EmptyOneToManyInfo(int id, string model, int fkId) : base(null, true, false)
        {
            // id is inherited from the base class. No model object is given to the base, so the
            // model is kept only as its id string.
            this.id = id;
            this.fkId = fkId;
            this.model = model;
        }

        public override int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Get/Set the FKId.
        /// </summary>
        public int FKID
        {
            get { return fkId; }
            set { fkId = value; }
        }

        /// <summary>
        /// Get the ModelId stored for this Info object.
        /// </summary>
        public override string ModelId
        {
            // Returns the string given to the constructor, which may be empty. Being a field of a
            // Serializable class, it travels with the object.
            get { return model; }
        }
    }
}
