/*
 * Turns snap-in plugins into menu commands and toolbar buttons. SnapInProductMenuCommand takes a
 * list of ISnapIn already sorted by group, turns each one into a SnapInMenuCommand, and places
 * separators between groups. A SnapInMenuCommand runs its snap-in on click and shows the message
 * the snap-in returns. ToolSnapInToolBarButton wraps an IToolSnapIn and keeps its text in step
 * with the NameChanged event, switching to the parent control's thread when needed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Ui.Images;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.SnapIn
{
	public class SnapInProductMenuCommand : CMSMenuCommand
	{
		public SnapInProductMenuCommand(string title, ArrayList snapIns, object invokeObject)
		{
			Text = title;

			// An empty list gives a command that has only its title and no child commands.
			if(snapIns.Count == 0)
			{
				return;
			}

			// Separators are added only when the Group value changes, so the list must arrive
			// sorted by Group. For example, groups 1,1,2 give item, item, separator, item, while
			// unsorted groups 1,2,1 give two separators.
			int curGroup = (snapIns[0] as ISnapIn).Group;

			foreach(ISnapIn snapIn in snapIns)
			{
				if(curGroup != snapIn.Group)
				{
					MenuCommands.Add(new SeparatorMenuCommand());
					curGroup = snapIn.Group;
				}
				MenuCommands.Add(new SnapInMenuCommand(snapIn, invokeObject));
			}
		}

	}

	public class SnapInMenuCommand : CMSMenuCommand
	{
		private ISnapIn snapIn = null;
		private object invokeObject = null;
		public SnapInMenuCommand(ISnapIn snapIn, object invokeObject)
		{
			this.Text = snapIn.Title;
			this.snapIn = snapIn;
			this.invokeObject = invokeObject;
			ImageIndex = CMSImageList.Instance.SnapInIcon(snapIn.IconName);
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Cursor.Current = Cursors.WaitCursor;
			string message = string.Empty;
			bool ans = false;
			try
			{
				// invokeObject is passed by ref, so the snap-in may replace it; the new object
				// stays in the field and is used on the next click.
				ans = snapIn.Invoke(ref invokeObject, CMS.Ui.Util.Authentication.Instance.LoggedOnUser, out message);
			}
			catch(Exception exp)
			{
				CMSLogger.Logger.Error("Failed to run snapin command.", exp);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				// ans stays false when Invoke throws, so a failure always shows a warning box,
				// using the default text when the snap-in left no message.
				if(!ans)
				{
					if(String.IsNullOrEmpty(message))
						message = "The operation terminated due to an unexpected problem.";
					MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if(!String.IsNullOrEmpty(message))
				{
					MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		public object InvokeObject
		{
			get
			{
				return invokeObject;
			}
			set
			{
				invokeObject = value;
			}
		}

	}

	/// <summary>
	/// ToolSnapInToolBarButton is the tool bar button representing
	/// a tool snap in
	/// </summary>
	public class ToolSnapInToolBarButton : ToolBarButton
	{
		public IToolSnapIn toolSnapIn = null;

		public ToolSnapInToolBarButton(IToolSnapIn toolSnapIn)
		{
			this.toolSnapIn = toolSnapIn;
			this.Text = this.toolSnapIn.Title;
			this.ImageIndex = CMSImageList.Instance.SnapInIcon(this.toolSnapIn.IconName);
			toolSnapIn.NameChanged += new EventHandler(this.OnNameChanged);
		}

		/// <summary>
		/// When the menu is invoked by the user, this method is called.
		/// </summary>
		public void OnClick()
		{
			try
			{
				toolSnapIn.Invoke(Authentication.Instance.LoggedOnUser, DesktopMdiParent.Instance.MdiParent);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error("Failed to execute tool bar snapin", e);
			}
		}

		/// <summary>
		/// Gets the ToolSnapIn assoicated with this tool bar button
		/// </summary>
		public IToolSnapIn ToolSnapIn
		{
			get { return toolSnapIn; }
		}

		private void OnNameChanged(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Events that carry other EventArgs types are ignored.
				NewNameEventArgs evArgs = e as NewNameEventArgs;
				if(evArgs == null)
					return;

				// NameChanged may be raised off the UI thread; in that case the new name is
				// marshalled through the parent's Invoke.
				if(Parent != null && Parent.InvokeRequired)
					Parent.Invoke(new Action<string>(InvokeNameChange), evArgs.NewName);
				else
					Text = evArgs.NewName;
			}
			catch(Exception exp)
			{
				CMSLogger.Logger.Error("Failed to change snapin name - " + toolSnapIn.Title, exp);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void InvokeNameChange(object text)
		{
			this.Text = text.ToString();
		}
	}

	public class NewNameEventArgs : EventArgs
	{
		public string NewName
		{
			get { return _name; }
		}

		private string _name = null;

		public NewNameEventArgs(string newName)
		{
			this._name = newName;
		}
	}

	/// <summary>
	/// AToolSnapIn provides a default implementation of the IToolSnapIn.
	/// </summary>
	public abstract class AToolSnapIn : IToolSnapIn
	{
		/// <summary>
		/// The field: target keeps the event's compiler-generated delegate field out of
		/// serialization.
		/// </summary>
		[field: NonSerialized]
		public virtual event EventHandler NameChanged;
		#region abstract methods

		public abstract string Title
		{
			get;
		}

		public abstract int Group
		{
			get;
		}

		public abstract int Importance
		{
			get;
		}

		public abstract string IconName
		{
			get;
		}

		public abstract bool IsSupported(IUserInfo userInfo);

		public abstract bool Invoke(IUserInfo userInfo, Form mdiParent);
		#endregion // end of abstract methods
	}

}
