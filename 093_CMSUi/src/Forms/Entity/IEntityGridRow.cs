/*
 * Contract for a row in an entity grid, exposing its entity, its decorators, the searched text and
 * field values by name; IPermissionsMenuCommand is a click handler that returns a string.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Entity
{
    public interface IEntityGridRow
    {
        string DecoratorsAsString { get; }

        IDataDrivenEntityInfoDescriptor Entity { get; set; }

        string searchedText { get; set; }

        List<string> GetDecorators();

        object GetFieldValue(string fieldName);
    }

    public interface IPermissionsMenuCommand
    {
        string OnClick(object sender, EventArgs e);
    }
}
