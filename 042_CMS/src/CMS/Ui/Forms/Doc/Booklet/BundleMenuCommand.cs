/*
 * Defines a menu command that runs the delegate passed to its constructor when clicked. A null
 * delegate makes the click do nothing, and any exception the delegate throws is logged and
 * swallowed.
 */
using System;
using CMS.Ui.MenuCommands;

using CMS.Business.Util;

namespace CMS.Ui.Forms.Doc.Booklet
{
	/// <summary>
	/// Summary description for BundleMenuCommand.
	/// </summary>
	public class BundleMenuCommand : CMSMenuCommand
	{
		Action action = null;

		public BundleMenuCommand( string name, int imageIndex, Action action )
		{
			this.Text = name;
			this.ImageIndex = imageIndex;
			this.action = action;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{
				if(action != null)
				{
					action();
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}
	}
}
