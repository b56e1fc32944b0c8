// Stand-in for DevExpress (DevExpress.XtraEditors): the base of the editor controls, with the look and
// feel, tooltip and style-controller settings they share.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
    /// <summary>The property-grid category names that editor properties are filed under.</summary>
    public static class CategoryName
    {
        public const string Behavior = "Behavior";
    }

    /// <summary>Implemented by components (style controller, layout control) that give editors their look.</summary>
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
        event EventHandler PropertiesChanged;
    }

    /// <summary>Gives a control and its children the tooltip text of a SuperToolTip or a plain string.</summary>
    internal static class ControlToolTips
    {
        public static void Apply(Control control, SuperToolTip superTip, string toolTip, ToolTipController controller)
        {
            // A SuperToolTip is shown here as the plain text from its ToString, through the same
            // controller as a string tip. DevExpress draws it as a rich tooltip with its own title
            // and items.
            string text = superTip != null && !superTip.IsEmpty ? superTip.ToString() : toolTip;
            var target = controller ?? ToolTipController.DefaultController;
            target.SetToolTip(control, text);
            foreach (Control child in control.Controls) target.SetToolTip(child, text);
        }
    }

    public class BaseControl : Control, ISupportInitialize
    {
        readonly UserLookAndFeel lookAndFeel;
        SuperToolTip superTip;
        string toolTip = string.Empty, toolTipTitle = string.Empty;
        ToolTipController toolTipController;
        IStyleController styleController;

        public BaseControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public bool ShowToolTips { get; set; } = true;
        public ToolTipIconType ToolTipIconType { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }

        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; UpdateToolTips(); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; UpdateToolTips(); } }
        public string ToolTipTitle { get { return toolTipTitle; } set { toolTipTitle = value ?? string.Empty; UpdateToolTips(); } }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set
            {
                toolTipController?.RemoveClientControl(this);
                toolTipController = value;
                toolTipController?.AddClientControl(this);
                UpdateToolTips();
            }
        }

        public IStyleController StyleController
        {
            get { return styleController; }
            set
            {
                if (styleController != null) styleController.PropertiesChanged -= OnStyleControllerChanged;
                styleController = value;
                if (styleController != null) styleController.PropertiesChanged += OnStyleControllerChanged;
                OnStyleControllerChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Takes the style controller's appearance where the control has none of its own.</summary>
        protected virtual void OnStyleControllerChanged(object sender, EventArgs e)
        {
            if (styleController == null) return;
            var appearance = styleController.Appearance;
            // Only the font is taken from the style controller in this stub. In DevExpress the
            // controller's appearance colors and its look and feel also apply to the editor.
            if (appearance != null && appearance.Options.UseFont) Font = appearance.Font;
        }

        protected void UpdateToolTips()
        {
            if (ShowToolTips) ControlToolTips.Apply(this, superTip, toolTip, toolTipController);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (superTip != null || toolTip.Length > 0) UpdateToolTips();
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) ToolTipController = null;
            base.Dispose(disposing);
        }
    }
}
