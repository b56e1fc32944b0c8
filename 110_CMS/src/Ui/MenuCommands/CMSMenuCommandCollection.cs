/*
 * A list of menu commands with AddRange overloads for older collection types. The ArrayList and
 * interface-list overloads cast each element, so any element that is not a CMSMenuCommand throws
 * InvalidCastException partway through, leaving the earlier elements added.
 */
using System.Collections;
using System.Collections.Generic;


namespace CMS.Ui.MenuCommands
{
	public class CMSMenuCommandCollection : List<CMSMenuCommand>
	{
        public void AddRange(ArrayList values)
		{
			foreach (CMSMenuCommand item in values)
			{
				Add(item);
			}
		}

        public void AddRange(List<CMSMenuCommand> values)
        {
            foreach (CMSMenuCommand item in values)
            {
                Add(item);
            }
        }

        public void AddRange(List<ICMSMenuCommand> values)
        {
            foreach (CMSMenuCommand item in values)
            {
                Add(item);
            }
        }

        public void AddRange(CMSMenuCommandCollection values)
		{
			base.AddRange(values);
		}
	}
}
