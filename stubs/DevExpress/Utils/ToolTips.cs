// Stand-in for DevExpress (DevExpress.Utils): super tooltips and the tooltip controller. Tooltips show
// through a WinForms ToolTip: a control's SuperTip/ToolTip text, and what GetActiveObjectInfo hands back
// for the client controls of a controller.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public abstract class BaseToolTipItem
    {
        public virtual string GetText() { return null; }
    }

    public class ToolTipItem : BaseToolTipItem
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        public string Text { get; set; }
        public int LeftIndent { get; set; }
        public Image Image { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public AppearanceObject Appearance { get { return appearance; } }
        public override string GetText() { return Text; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class ToolTipSeparatorItem : BaseToolTipItem { }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }
    }

    public class SuperToolTipSetupArgs
    {
        readonly ToolTipTitleItem title = new ToolTipTitleItem();
        readonly ToolTipItem contents = new ToolTipItem();
        public ToolTipTitleItem Title { get { return title; } }
        public ToolTipItem Contents { get { return contents; } }
        public DefaultBoolean AllowHtmlText { get; set; }
    }

    public class SuperToolTip
    {
        readonly ToolTipItemCollection items = new ToolTipItemCollection();
        public ToolTipItemCollection Items { get { return items; } }
        public DefaultBoolean AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }
        public bool IsEmpty { get { return items.Count == 0; } }

        /// <summary>Replaces the items with the title, contents and footer of the arguments.</summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            items.Clear();
            // Only a title and contents that have text go in; the real DevExpress Setup also adds
            // the arguments' footer, with a separator before it when the arguments ask for one.
            if (!string.IsNullOrEmpty(args.Title.Text)) items.Add(args.Title);
            if (!string.IsNullOrEmpty(args.Contents.Text)) items.Add(args.Contents);
        }

        /// <summary>The tooltip as plain text: one line an item.</summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, items.Select(i => i.GetText()).Where(t => !string.IsNullOrEmpty(t)));
        }
    }

    public interface IToolTipControlClient
    {
        bool ShowToolTips { get; }
        ToolTipControlInfo GetObjectInfo(Point point);
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType iconType) : this(obj, text, title) { IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, ToolTipIconType iconType) : this(obj, text) { IconType = iconType; }

        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        /// <summary>
        /// ToolTipPosition and Interval are only kept here. This stub shows every tooltip at once,
        /// just below and to the right of the mouse, while in DevExpress they set where the tooltip
        /// appears and how long it waits.
        /// </summary>
        public Point ToolTipPosition { get; set; }
        public int Interval { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object obj, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control; SelectedObject = obj; Info = info; ControlMousePosition = controlMousePosition;
        }
        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// Shows tooltips for its client controls: on mouse move it asks GetActiveObjectInfo (and a client's
    /// IToolTipControlClient.GetObjectInfo) what to show at the mouse, and shows the text of the answer.
    /// Controls can also be given a fixed text with SetToolTip/SetSuperTip.
    /// </summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        readonly List<Control> clients = new List<Control>();
        readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        readonly AppearanceObject appearance = new AppearanceObject();
        object activeObject;

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public ToolTipController() { ToolTipType = ToolTipType.Default; }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }

        public static ToolTipController DefaultController
        {
            get { return defaultController ?? (defaultController = new ToolTipController()); }
        }

        /// <summary>
        /// ToolTipType, AllowHtmlText, KeepWhileHovered, Rounded and Appearance are only kept, and
        /// nothing in this stub reads them. In DevExpress they choose the tooltip's kind, HTML
        /// formatting, hover behaviour, shape and look.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public bool AllowHtmlText { get; set; }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }
        public bool Active { get { return toolTip.Active; } set { toolTip.Active = value; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public int AutoPopDelay { get { return toolTip.AutoPopDelay; } set { toolTip.AutoPopDelay = value; } }
        public int InitialDelay { get { return toolTip.InitialDelay; } set { toolTip.InitialDelay = value; } }
        public int ReshowDelay { get { return toolTip.ReshowDelay; } set { toolTip.ReshowDelay = value; } }

        /// <summary>Makes the controller show tooltips for the control.</summary>
        public void AddClientControl(Control control)
        {
            if (control == null || clients.Contains(control)) return;
            clients.Add(control);
            control.MouseMove += OnClientMouseMove;
            control.MouseLeave += OnClientMouseLeave;
        }

        public void RemoveClientControl(Control control)
        {
            if (control == null || !clients.Remove(control)) return;
            control.MouseMove -= OnClientMouseMove;
            control.MouseLeave -= OnClientMouseLeave;
            toolTip.SetToolTip(control, null);
        }

        void OnClientMouseLeave(object sender, EventArgs e)
        {
            activeObject = null;
            HideHint();
        }

        void OnClientMouseMove(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            var client = control as IToolTipControlClient;
            ToolTipControlInfo info = client != null && client.ShowToolTips ? client.GetObjectInfo(e.Location) : null;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, info?.Object, info, e.Location);
            GetActiveObjectInfo?.Invoke(this, args);
            info = args.Info;
            if (info == null)
            {
                if (activeObject != null) { activeObject = null; toolTip.SetToolTip(control, texts.ContainsKey(control) ? texts[control] : null); }
                return;
            }
            if (Equals(info.Object, activeObject)) return;
            activeObject = info.Object;
            // A super tooltip is shown here as plain text, one line per item, with no images or
            // separators. DevExpress draws it in its own window, with its title, images and
            // separators.
            string text = info.SuperTip != null ? info.SuperTip.ToString() : info.Text;
            toolTip.ToolTipTitle = info.Title ?? string.Empty;
            toolTip.ToolTipIcon = ToIcon(info.IconType);
            if (!string.IsNullOrEmpty(text)) toolTip.Show(text, control, e.X + 12, e.Y + 16, toolTip.AutoPopDelay);
        }

        public void HideHint()
        {
            foreach (var control in clients) toolTip.Hide(control);
        }

        public void SetToolTip(Control control, string text)
        {
            if (control == null) return;
            texts[control] = text;
            toolTip.SetToolTip(control, text);
        }

        /// <summary>
        /// This stub's body is empty. In DevExpress it sets whether the control's tooltips render
        /// HTML tags.
        /// </summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { }

        static ToolTipIcon ToIcon(ToolTipIconType type)
        {
            switch (type)
            {
                case ToolTipIconType.Error: case ToolTipIconType.Hand: return ToolTipIcon.Error;
                case ToolTipIconType.Warning: case ToolTipIconType.Exclamation: return ToolTipIcon.Warning;
                case ToolTipIconType.None: return ToolTipIcon.None;
                default: return ToolTipIcon.Info;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var control in clients.ToArray()) RemoveClientControl(control);
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The component that gives controls of a form tooltips through the default controller.</summary>
    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container?.Add(this); }

        public ToolTipController DefaultController { get { return ToolTipController.DefaultController; } }

        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { DefaultController.SetAllowHtmlText(control, allow); }
    }
}
