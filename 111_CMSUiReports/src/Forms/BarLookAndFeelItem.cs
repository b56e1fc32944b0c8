/*
 * Menu check items that each stand for one look-and-feel choice. UpdateState sets the item's
 * pressed state from a UserLookAndFeel's active style, and ApplyChanges writes the item's choice
 * back into it. The subclasses cover a plain style, a named skin and the Windows XP theme, while
 * the base versions do nothing.
 */
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils.WXPaint;
using DevExpress.XtraBars;

namespace CMS.Ui.Reports.Forms
{
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class BarLookAndFeelItem : BarButtonItem
	{
		public BarLookAndFeelItem(BarManager manager, bool privateItem)
		{
			fIsPrivateItem = privateItem;
			Manager = manager;
			// Check style lets the Down flag show which choice is current.
			ButtonStyle = BarButtonStyle.Check;
		}
		
		public virtual void UpdateState(UserLookAndFeel lookAndFeel){}
		public virtual void ApplyChanges(UserLookAndFeel lookAndFeel){}
	}

	public class BarLookAndFeelStyleItem : BarLookAndFeelItem
	{
		ActiveLookAndFeelStyle activeStyle;
		LookAndFeelStyle style;

		public BarLookAndFeelStyleItem(BarManager manager, bool privateItem, ActiveLookAndFeelStyle activeStyle,
			LookAndFeelStyle style)
			: base(manager, privateItem)
		{
			this.style = style;
			this.activeStyle = activeStyle;
		}

		public override void UpdateState(UserLookAndFeel lookAndFeel)
		{
			Down = lookAndFeel.ActiveStyle == activeStyle;
		}

		public override void ApplyChanges(UserLookAndFeel lookAndFeel)
		{
			// The XP theme flag is cleared first so it does not take precedence over the chosen
			// style.
			lookAndFeel.UseWindowsXPTheme = false;
			lookAndFeel.Style = style;
		}
	}

	public class BarLookAndFeelSkinNameItem : BarLookAndFeelItem
	{
		string skinName;

		public BarLookAndFeelSkinNameItem(BarManager manager, bool privateItem, string skinName)
			: base(manager, privateItem)
		{
			this.skinName = skinName;
		}

		public override void UpdateState(UserLookAndFeel lookAndFeel)
		{
			// Every skin item shares the Skin active style, so the name comparison leaves only the
			// matching skin's item pressed.
			Down = lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin &&
				lookAndFeel.SkinName == skinName;
		}

		public override void ApplyChanges(UserLookAndFeel lookAndFeel)
		{
			lookAndFeel.UseWindowsXPTheme = false;
			lookAndFeel.Style = LookAndFeelStyle.Skin;
			lookAndFeel.SkinName = skinName;
		}
	}

	public class BarLookAndFeelUseWindowsXPThemeItem : BarLookAndFeelItem
	{
		public BarLookAndFeelUseWindowsXPThemeItem(BarManager manager, bool privateItem)
			: base(manager, privateItem)
		{
		}

		public override void UpdateState(UserLookAndFeel lookAndFeel)
		{
			Down = lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP;
			// The item is disabled whenever themes are unavailable.
			Enabled = Painter.ThemesEnabled;
		}

		public override void ApplyChanges(UserLookAndFeel lookAndFeel)
		{
			// Style and SkinName are left unchanged.
			lookAndFeel.UseWindowsXPTheme = true;
		}
	}
}
