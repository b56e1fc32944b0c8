using CMS.Ui.DataDriven.Forms;
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.MenuCommands
{
    /// <summary>
    /// Adds the ability to edit the
    /// attributes of a set of Conveyances at
    /// once.
    /// </summary>
	public class PropertiesMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        /// <summary>
        /// Initializes a new instance of the PropertiesMenuCommand class.
        /// </summary>
        /// <param name="gridView">the gridView that should be affected by the operation.</param>
        public PropertiesMenuCommand(DataDrivenGridView gridView)
            : this(gridView, null)
        { }

        /// <summary>
        /// The gridView that should be affected by the operation.
        /// </summary>
        private DataDrivenGridView gridView = null;

        /// <summary>
        /// Passed as is to EditSelectedDataDrivenInfos; the one-argument constructor leaves it
        /// null.
        /// </summary>
        private List<string> attributeSubset = null;

        /// <summary>
        /// Initializes a new instance of the PropertiesMenuCommand class.
        /// </summary>
        /// <param name="gridView">the gridView that should be affected by the operation.</param>
        public PropertiesMenuCommand(DataDrivenGridView gridView, List<string> attributeSubset)
        {
            this.Text = "Set Details";
            this.attributeSubset = attributeSubset;
            this.gridView = gridView;
        }

        /// <summary>
        /// What to do when the command is clicked.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            // The selection is read at click time, so the edit covers whatever is selected when
            // the command is clicked.
            this.gridView.EditSelectedDataDrivenInfos(this.attributeSubset);
        }
    }
}
