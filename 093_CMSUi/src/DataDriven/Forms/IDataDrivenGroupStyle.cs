/*
 * Declares a style that lays data-driven attribute groups out into panels and draws a panel at a
 * given size. It exposes accept and cancel buttons and tracks the selected panel. It raises events
 * for button clicks and changes, group changes and minimum-size changes.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CMS.Ui.DataDriven.Forms
{
    public delegate void DataDrivenAttributeGroupEventHandler(object sender, DataDrivenAttributeGroup group);
  
    /// <summary>
    /// Handlers receive a Size value directly rather than an EventArgs object.
    /// </summary>
    public delegate void SizeEventHandler(object sender, Size size);

    public interface IDataDrivenGroupStyle
    {
        event EventHandler AcceptClicked;
        event EventHandler CancelClicked;
        event EventHandler ButtonsChanged;
        event DataDrivenAttributeGroupEventHandler GroupChanged;
        event SizeEventHandler MinimumSizeChanged;

        IDataDrivenModel Model { get; set; }
        bool AutoDraw { get; set; }
        Size PanelSize { get; }

        void Draw(DataDrivenAttributePanel panel, Size size);

        Button AcceptButton { get; }
        Button CancelButton { get; }

        bool Initialized { get; }

        List<DataDrivenPanel> Panels { get; }

        /// <summary>
        /// ShowButtons is write-only, so its state cannot be read back through this interface.
        /// </summary>
        bool ShowButtons { set; }

        DataDrivenAttributePanel SelectedAttributePanel { get; }
        void AddGroup(DataDrivenAttributeGroup group, DataDrivenPanel panel);
        List<DataDrivenAttributeGroup> ModelGroups(IDataDrivenModel model);
        void SetVisibility(DataDrivenAttributePanel panel, bool visible);
        /// <summary>
        /// BeginUpdate and EndUpdate are declared as a pair.
        /// </summary>
        void BeginUpdate();
        void EndUpdate();
    }
}
