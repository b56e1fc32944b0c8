using CMS.Business.Client;
using System;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class DataDrivenClientModel : DataDrivenModel, IDataDrivenClientModel
	{
		public DataDrivenClientModel(string id) : base(id) { }

		/// <summary>
		/// Full instances are never in preview mode; only MakePreviewInstance passes true for
		/// previewMode.
		/// </summary>
		public override IDataDrivenInfo MakeInstance(bool setDefaults)
		{
			return new ClientInfo(this, setDefaults, false);
		}

		public override IDataDrivenInfo MakePreviewInstance()
		{
			// Preview instances skip defaults and set previewMode.
			return new ClientInfo(this, false /* setDefaults */, true /* previewMode*/);
		}
	}

	/// <summary>
	/// The descriptor of the client model: its instances are ClientInfo.
	/// </summary>
	[Serializable]
	public class DataDrivenClientDescriptor : IDataDrivenModelFacade
	{
		public IDataDrivenModel MakeModel(string id)
		{
			IDataDrivenModel ddModel = new DataDrivenClientModel(id);
			ddModel.ModelFacade = this;
			return ddModel;
		}

		/// <summary>
		/// A client model needs an attribute in the ID role.
		/// </summary>
		public bool ValidateModel(IDataDrivenModel ddModel)
		{
			return EntityUtil.GetAttribute(DataDrivenModel.ID_ROLE, ddModel, false) != null;
		}

		public bool PostLoadHook(IDataDrivenModel ddModel)
		{
			return true;
		}
	}
}
