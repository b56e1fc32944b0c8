using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.MenuCommands
{
	/// <summary>
	/// Will remove the selected items from the grid.
	/// </summary>
	public class RemoveMenuCommand: CMS.Ui.MenuCommands.CMSMenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the RemoveMenuCommand class.
		/// </summary>
		/// <param name="gridView">the gridView that should be affected by the operation.</param>
		public RemoveMenuCommand(DataDrivenGridView gridView)
			:this(gridView, "Remove")
		{}

		/// <summary>
		/// The gridView that should be affected by the operation.
		/// </summary>
		private DataDrivenGridView gridView = null;

		/// <summary>
		/// Initializes a new instance of the RemoveMenuCommand class.
		/// </summary>
		/// <param name="gridView">the gridView that should be affected by the operation.</param>
		/// <param name="caption">The text to display on the commands.</param>
		public RemoveMenuCommand(DataDrivenGridView gridView, string caption)
		{
			this.Text = caption;
			this.gridView = gridView;
		}

		/// <summary>
		/// What to do when the command is clicked.
		/// </summary>
		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick (e);
			// The selection is read at click time and handed straight to the grid. What happens
			// when nothing is selected is up to RemoveDataDrivenInfos.
			this.gridView.RemoveDataDrivenInfos(this.gridView.SelectedDataDrivenInfos);		
		}
	}
}
