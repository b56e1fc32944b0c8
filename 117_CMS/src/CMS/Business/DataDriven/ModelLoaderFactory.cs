using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This is the provider of the implementation of the retrieval algorithm
    /// to access the datadriven model
    /// </summary>
	public class ModelLoaderFactory
	{
        /// <summary>
        /// Singleton accessor
        /// </summary>
		public static ModelLoaderFactory Instance
		{
			get
			{
				lock (_locker)
				{
					if (instance == null)
					{
						instance = new ModelLoaderFactory();
					}
					return instance;
				}
			}
		}

        /// <summary>
        /// Getter and setter for the actual implementation. If it's never set,
        /// it is null
        /// </summary>
		public IModelLoader Loader
		{
			get { return loader; }
			set { loader = value; }
		}

		private IModelLoader loader = null;
		private static object _locker = new object();
		private static ModelLoaderFactory instance = null;

		private ModelLoaderFactory()
		{
		}
	}
}
