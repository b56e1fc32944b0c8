using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Business.Plugin;
using CMS.Util;

namespace CMS.Ui.Options
{

    /// <summary>
    /// Gives access to the plug-in system used to load the options screen elements
    /// </summary>
    public static class OptionsController
    {

        /// <summary>
        /// Loads all the classes implementing IOptionsTab
        /// </summary>
        /// <returns>An ArrayList of IOptionsTabs</returns>
        public static ArrayList LoadAllOptionTabs()
        {
            PluginManager pm = new PluginManager();
            pm.PluginType = typeof(IOptionsTab);
            pm.InterfacePlugin = true;
            // Returns an ArrayList that may contain any object, which is why OptionTabComparer
            // accepts plain objects.
            return pm.GetPlugins();
        }

    } //OptionsController

   public class OptionTabComparer : IComparer
   {
	   #region IComparer Members

	   public int Compare(object x, object y)
	   {
		   IOptionsTab ot1 = x as IOptionsTab;

		   // A non-tab x always sorts first, even when y is also not a tab, so two non-tabs never
		   // compare as equal.
		   if (ot1 == null)
		   {
			   return -1;
		   }

		   IOptionsTab ot2 = y as IOptionsTab;

		   if (ot2 == null)
		   {
			   return 1;
		   }

		   // Tabs are ordered by type value first, then by name.
		   int oTypeLeft = (int)ot1.GetOptionsTabType();
		   int oTypeRight = (int)ot2.GetOptionsTabType();

		   if (oTypeLeft < oTypeRight)
		   {
			   return -1;
		   }

		   if (oTypeLeft > oTypeRight)
		   {
			   return 1;
		   }

        // equal types - check the tab names
		   return ot1.GetTabName().CompareTo(ot2.GetTabName());
	   }

	   #endregion

   }
}
