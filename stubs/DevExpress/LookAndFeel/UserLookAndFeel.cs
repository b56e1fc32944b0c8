// Stand-in for DevExpress (DevExpress.LookAndFeel): the paint style and skin a control is asked to use.
// Held and reported back; painting stays the WinForms default.
using System;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel : IDisposable
    {
        static UserLookAndFeel defaultLookAndFeel;
        readonly UserLookAndFeel parent;
        string skinName;
        LookAndFeelStyle style = LookAndFeelStyle.Skin;
        bool useDefaultLookAndFeel = true, useWindowsXPTheme;

        public event EventHandler StyleChanged;

        public UserLookAndFeel(object owner) { Owner = owner; parent = owner == null ? null : Default; }

        /// <summary>The look and feel that controls use while UseDefaultLookAndFeel is set.</summary>
        public static UserLookAndFeel Default { get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null) { skinName = "DevExpress Style" }); } }

        public object Owner { get; private set; }

        void OnChanged() { StyleChanged?.Invoke(this, EventArgs.Empty); }

        UserLookAndFeel Active { get { return useDefaultLookAndFeel && parent != null ? parent : this; } }

        public string SkinName { get { return skinName ?? Active.skinName ?? Default.skinName; } set { skinName = value; OnChanged(); } }
        public LookAndFeelStyle Style { get { return style; } set { style = value; OnChanged(); } }
        public bool UseDefaultLookAndFeel { get { return useDefaultLookAndFeel; } set { useDefaultLookAndFeel = value; OnChanged(); } }
        public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; OnChanged(); } }

        public string ActiveSkinName { get { return Active.SkinName; } }
        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                var active = Active;
                return active.useWindowsXPTheme ? ActiveLookAndFeelStyle.WindowsXP : (ActiveLookAndFeelStyle)active.style;
            }
        }

        public void SetSkinStyle(string name) { skinName = name; style = LookAndFeelStyle.Skin; useDefaultLookAndFeel = false; OnChanged(); }
        public void SetFlatStyle() { SetStyle(LookAndFeelStyle.Flat, false, false); }
        public void SetUltraFlatStyle() { SetStyle(LookAndFeelStyle.UltraFlat, false, false); }
        public void SetStyle3D() { SetStyle(LookAndFeelStyle.Style3D, false, false); }
        public void SetWindowsXPStyle() { SetStyle(LookAndFeelStyle.WindowsXP, true, false); }
        public void SetDefaultStyle() { useDefaultLookAndFeel = true; OnChanged(); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel)
        {
            this.style = style; this.useWindowsXPTheme = useWindowsXPTheme; this.useDefaultLookAndFeel = useDefaultLookAndFeel;
            OnChanged();
        }

        public void Assign(UserLookAndFeel source)
        {
            skinName = source.skinName; style = source.style; useDefaultLookAndFeel = source.useDefaultLookAndFeel;
            useWindowsXPTheme = source.useWindowsXPTheme;
            OnChanged();
        }

        public void Dispose() { }
    }

    /// <summary>The component that sets the application's default look and feel.</summary>
    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(System.ComponentModel.IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
