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
}
