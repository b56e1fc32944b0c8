using System;
using System.Windows.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{
    //A delegate used to inform interested parties that a new component is about to be added. This is so that the 
    //component can have a chance to initialise itself, before being asked to load data.
    public delegate void ComponentAddedEventHandler(Type componentType);

    /// <summary>
    /// A delegate used to inform interested parties that a new component is about to be removed.
    /// </summary>
    /// <param name="componentType"></param>
    public delegate void ComponentRemovedEventHandler(Type componentType);
}
