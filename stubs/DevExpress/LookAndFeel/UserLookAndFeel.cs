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

        public UserLookAndFeel(object owner) { Owner = owner; parent = owner == null ? null : Default; }

        /// <summary>The look and feel that controls use while UseDefaultLookAndFeel is set.</summary>
        public static UserLookAndFeel Default { get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null) { skinName = "DevExpress Style" }); } }

        public object Owner { get; private set; }

        UserLookAndFeel Active { get { return useDefaultLookAndFeel && parent != null ? parent : this; } }

        public string SkinName { get { return skinName ?? Active.skinName ?? Default.skinName; } set { skinName = value; } }
        public LookAndFeelStyle Style { get { return style; } set { style = value; } }
        public bool UseDefaultLookAndFeel { get { return useDefaultLookAndFeel; } set { useDefaultLookAndFeel = value; } }
        public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; } }

        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                var active = Active;
                return active.useWindowsXPTheme ? ActiveLookAndFeelStyle.WindowsXP : (ActiveLookAndFeelStyle)active.style;
            }
        }

        public void SetFlatStyle() { style = LookAndFeelStyle.Flat; useWindowsXPTheme = false; useDefaultLookAndFeel = false; }

        public void Assign(UserLookAndFeel source)
        {
            skinName = source.skinName; style = source.style; useDefaultLookAndFeel = source.useDefaultLookAndFeel;
            useWindowsXPTheme = source.useWindowsXPTheme;
        }

        public void Dispose() { }
    }

}
