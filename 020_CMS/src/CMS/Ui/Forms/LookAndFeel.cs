/*
 * Holds UI appearance settings read from configuration when the type loads, and a comparer that
 * sorts items by the integer value of their plugin type.
 */
using System.Collections.Generic;
using CMS.Config;

namespace CMS.Ui.Forms
{
    public class LookAndFeel
    {
        public static string SkinName = CMSConfigurationSettings.GetConfigString("cms.lookandfeel.skinname", "Office 2016 Colorful");
        public static bool UseDefaultLookAndFeel = false;
        public static bool UseWindowsXPTheme = false;

        /// <summary>
        /// This default stays in place when the configured style matches none of the four names
        /// checked in the static constructor.
        /// </summary>
        static Crownwood.DotNetMagic.Common.VisualStyle _vStyle = Crownwood.DotNetMagic.Common.VisualStyle.VS2012;
        static LookAndFeel()
        {
            // Each comparison ignores case, so "ide2005" selects IDE2005, while any other text,
            // such as "Classic", keeps VS2012.
            string style = CMSConfigurationSettings.GetConfigString("cms.style", "IDE2005");

            if (string.Compare(style, Crownwood.DotNetMagic.Common.VisualStyle.IDE2005.ToString(), true) == 0)
                _vStyle = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
            else if (string.Compare(style, Crownwood.DotNetMagic.Common.VisualStyle.IDEOriginal.ToString(), true) == 0)
                _vStyle = Crownwood.DotNetMagic.Common.VisualStyle.IDEOriginal;
            else if (string.Compare(style, Crownwood.DotNetMagic.Common.VisualStyle.VS2012.ToString(), true) == 0)
                _vStyle = Crownwood.DotNetMagic.Common.VisualStyle.VS2012;
            else if (string.Compare(style, Crownwood.DotNetMagic.Common.VisualStyle.Schema.ToString(), true) == 0)
                _vStyle = Crownwood.DotNetMagic.Common.VisualStyle.Schema;
            
            // The empty catch keeps a logging failure from escaping the static constructor, which
            // would leave the type unusable.
            try
            {
                if (CMS.Business.Util.CMSLogger.Logger.IsDebugEnabled)
                    CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Using Visual Style - {0} ({1})",
                        style, _vStyle));
            }
            catch
            {

            }
        }

        public static Crownwood.DotNetMagic.Common.VisualStyle Style
        {
            get { return _vStyle; }
        }
    }

    public class PluginTypeComparer<T>: IComparer<T>
    {
        /// <summary>
        /// Items that are not IPluginType come first: a non-plugin x gives -1, and a plugin x
        /// against a non-plugin y gives 1. Otherwise the enum values are compared as integers, so
        /// types 2 and 5 give -1.
        /// </summary>
        public int Compare(T x, T y)
        {
            var first = x as IPluginType;
            if (first == null)
                return -1;
            var second = y as IPluginType;
            if (second == null)
                return 1;

            var f = (int)first.PluginType;
            var s = (int)second.PluginType;
            
            if(f < s)
                return -1;
            if (f > s)
                return 1;
            return 0;
        }
    }

}
