// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonPanel, DevExpress.XtraEditors.ButtonsPanelControl):
// the buttons of a button panel (flyout panels, dock panels, group controls), as settings a panel shows.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton
    {
        string Caption { get; set; }
        string ToolTip { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        object Tag { get; set; }
    }

    public class BaseButton : IBaseButton
    {
        public BaseButton() { }
        public BaseButton(string caption, object tag) { Caption = caption; Tag = tag; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
    }

    public class BaseButtonCollection : Collection<IBaseButton>
    {
        public event EventHandler CollectionChanged;
        protected override void InsertItem(int index, IBaseButton item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(IBaseButton[] buttons) { foreach (var button in buttons) Add(button); }
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class ButtonImageOptions : ImageOptions { }
}

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>How a button panel's button behaves (also used by the docking family's buttons).</summary>
    public enum ButtonStyle { PushButton, CheckButton }
}
