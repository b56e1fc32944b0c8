/*
 * A "Merge" menu item for the decorator search control. It needs at least two selected decorator
 * names and opens a dialog seeded with the first name so the user can choose the merged name. It
 * then asks the session to merge all the selected names into that one. On success the control's
 * decorator list is cleared and the merged name becomes the only selection; otherwise a message is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Entity
{
    public class MergeDecoratorsMenuCommand : MenuItem
    {
        EntitySearchDecoratorControl control = null;

        #region Constructors

        public MergeDecoratorsMenuCommand(EntitySearchDecoratorControl control)
        {
            this.Text = "Merge";
            this.control = control;
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnClick(EventArgs e)
        {
            List<string> decorators = control.SelectedDecorators;
            // With fewer than two selected decorators, the click does nothing.
            if (decorators.Count < 2)
                return;

            EntityDecoratorForm form = new EntityDecoratorForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Decorator = decorators[0];

            if (form.ShowDialog() == DialogResult.Cancel)
                return;

            if (EntityUtil.Instance.Session.MergeDecorators(form.Decorator, decorators))
            {
                control.Decorators = null;
                control.SelectedDecorators = new List<string>() { form.Decorator };
            }
            else
            {
                MessageBox.Show("Failed to Merge the filters", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
        }

        #endregion

        #endregion
    }
}
