/*
 * A context-menu item that, when clicked, empties the results of the EntityContextControl it was
 * built with, blanks its search text and marks the search as inactive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Entity
{
    public class ClearMenuCommand : MenuItem
    {
        EntityContextControl control = null;

        #region Constructors

        public ClearMenuCommand(EntityContextControl control)
        {
            this.Text = "Clear Results";
            this.control = control;
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnClick(EventArgs e)
        {
            // The results become a fresh empty list rather than null, so the control still has a
            // data source with no rows.
            control.DataSource = new List<IEntityGridRow>();
            control.SearchControl.SearchParameterControl.SearchText = string.Empty;
            control.SearchActive = false;
        }

        #endregion

        #endregion
    }
}
