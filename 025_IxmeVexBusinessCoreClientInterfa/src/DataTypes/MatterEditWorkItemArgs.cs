/*
 * Plain data holder pairing nullable client and matter IDs with descriptor objects and a tab name;
 * any ID left unset stays null rather than zero.
 */
using CMS.Business.DataDriven;

namespace IxmeVex.BusinessCore.Client.Interface.DataTypes
{
	public class MatterEditWorkItemArgs
	{
		public MatterEditWorkItemArgs () { }

		public long? C1ClientID { get; set; }

		public long? C1MatterID { get; set; }

		public int? OEClientID { get; set; }

		public int? OEMatterID { get; set; }
		public IClientInfoDescriptor OEClientInfoDesc { get; set; }

		public ICaseInfoDescriptor OEMatterInfoDesc { get; set; }

		/// <summary>
		/// Defaults to false when never set, unlike the nullable ID properties.
		/// </summary>
		public bool OEUndertakingHeld { get; set; }

		public string SelectedTab { get; set; }
	}
}
