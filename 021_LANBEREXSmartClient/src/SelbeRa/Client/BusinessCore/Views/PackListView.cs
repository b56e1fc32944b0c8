using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.Utils;

namespace SelbeRa.Client.BusinessCore.Views {
	/// <summary>
	/// List from which user can select a packet to search for.
	/// </summary>
	[SmartPart]
	public partial class PackListView : ItemListView {
		/// <summary>
		/// Builds the grid columns; only client, matter, number, name and location are visible.
		/// </summary>
		public PackListView() {
			InitializeComponent();
		}
		#region Controller

		/// <summary>
		/// Gets the underlying grid view of the selector view
		/// </summary>
		/// <value>The selector grid view.</value>
		protected internal GridView SelectorGridView {
			// Exposes the designer's grid view so the selector can host it in its lookup popup.
			get {
				return packetGridView;
			}
		}

		#endregion
	}
}
