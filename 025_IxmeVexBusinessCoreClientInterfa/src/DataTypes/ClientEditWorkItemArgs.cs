/*
 * Plain data holder for a client ID and a selected tab name, both settable after the parameterless
 * constructor.
 */
using CMS.Business.DataDriven;

namespace IxmeVex.BusinessCore.Client.Interface.DataTypes
{
	public class ClientEditWorkItemArgs
	{
		public ClientEditWorkItemArgs () { }

		public long C1ClientID { get; set; }

		public string SelectedTab { get; set; }
	}
}
