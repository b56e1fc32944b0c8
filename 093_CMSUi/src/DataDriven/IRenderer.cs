using System;
using System.Collections;
using System.Drawing;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven
{
    /// <summary>
    /// A control that shows and edits the value of one data-driven attribute (ADefaultRenderer and its
    /// type renderers), as the data-driven forms, tiles and lookups use it.
    /// </summary>
    public interface IRenderer
    {
        event EventHandler ValueChanged;

        bool Initialise(Hashtable config);

        object Value { get; set; }

        void SetValue(object value, bool notifyChanges);

        string Label { get; set; }

        int LabelWidth { get; set; }

        ContentAlignment Alignment { get; set; }

        bool DisplayOnly { get; set; }

        string Description { get; set; }

        bool Mandatory { get; set; }

        object MaxValue { set; }
    }

    /// <summary>
    /// A renderer that only lays out the form (a section heading or line) and holds no attribute value.
    /// </summary>
    public interface IVisualisationRenderer : IRenderer
    {
    }

    /// <summary>
    /// A renderer that also gives the text its attribute shows for a record, as the data-driven grid
    /// lists it.
    /// </summary>
    public interface IRendererEx
    {
        string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info);
    }

    /// <summary>
    /// A renderer that also takes the record (data-driven info) its attribute belongs to, after Initialise.
    /// </summary>
    public interface IDataDrivenInfoRenderer
    {
        void Initialise(IDataDrivenInfo info);
    }

    /// <summary>
    /// A renderer of a one-to-many attribute (the parties of a matter ...) whose entries can be given
    /// as read-only values, shown but not edited.
    /// </summary>
    public interface IDataDrivenOneToManyRenderer
    {
        OneToManyCollection ReadOnlyValues { get; set; }
    }
}
