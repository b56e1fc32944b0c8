/*
 * Menu command titled with the data-driven model's name for the given descriptor. For example, a
 * model named "Risk" gives "Open Risk History...". Clicking runs only the base menu-command
 * behaviour.
 */
using System;

using CMS.Ui.Forms.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using System.Windows.Forms;
using CMS.Business.Localisation;
using CMS.Util;
using CMS.Business.Security;
using CMS.Config;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Forms.Risk
{
    public class ShowDDAuditLogMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "Open {0} History...";

        private IDDInfoDescriptor _oid = null;

        public ShowDDAuditLogMenuCommand(IDDInfoDescriptor oid)
        {
            _oid = oid;

            // The model is looked up through the cache by the descriptor's ModelId to build the
            // title.
            IDataDrivenModel dataDrivenModel = DDMdlCache.Instance.GetModel(oid.ModelId);
            Text = string.Format(TITLE, dataDrivenModel.ModelName);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

    }

}
