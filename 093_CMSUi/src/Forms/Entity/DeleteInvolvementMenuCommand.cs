/*
 * A "Delete" menu item for one entity involvement. On click it scans the full involvement list it
 * was given for any other involvement with the same source context type. If one exists, it shows a
 * warning and stops. Otherwise it asks for confirmation and deletes the involvement through the
 * shared entity session by model name and Id. Both the involvement and the list must be set,
 * because OnClick reads from both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.Entity
{
    public class DeleteInvolvementMenuCommand : MenuItem
    {
        EntityInvolvement involvement = null;
        List<EntityInvolvement> involvements = null;

        #region Constructors

        public DeleteInvolvementMenuCommand(EntityInvolvement involvement, List<EntityInvolvement> allInvolvements)
        {
            this.Text = "Delete";
            this.involvement = involvement;
            involvements = allInvolvements;
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnClick(EventArgs e)
        {
            bool entityInvolved = false;
            // The SourceContextType match ignores case, and the entry whose Id equals the selected
            // one is skipped as itself. With two involvements of the same type, deleting either
            // one is refused.
            foreach (EntityInvolvement entityInvolvement in involvements)
            {
                if (string.Compare(entityInvolvement.SourceContextType, involvement.SourceContextType, true) == 0 && 
                    entityInvolvement.Id != involvement.Id)
                {
                    entityInvolved = true;
                    break;
                }
            }

            if (entityInvolved)
                MessageBox.Show(string.Format("All involvements must be removed for this {0} before it can be deleted", involvement.SourceContextType),
                                DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                if (MessageBox.Show(string.Format("Are you sure you wish to delete '{0}'?", involvement.DisplayName),
                                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                EntityUtil.Instance.Session.Delete(involvement.ModelName, involvement.Id);
            }
        }

        #endregion

        #endregion
    }
}
