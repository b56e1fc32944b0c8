/*
 * Event delegate signatures for entity forms: entity selection, key presses, and result ordering
 * by a field name and a direction.
 */
using System.Windows.Forms;

using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Entity
{
    public delegate void EntityEventHandler(object sender, IDataDrivenEntityInfoDescriptor entityInfo);

    public delegate void EntityKeyDownEventHandler(object sender, KeyEventArgs e);

    public delegate void ResultOrderEventHandler(object sender, string orderOn, bool orderAscending);
}
