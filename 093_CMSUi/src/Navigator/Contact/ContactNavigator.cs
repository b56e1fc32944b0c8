/*
 * Tab page, from the DotNetMagic tab library, that hosts the shared ContactViewer filled to its
 * size under the title "Contacts". The static instance is set only by CreateInstance, so
 * GetInstance returns null until that has run.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.Controls.Contact.Viewers;
using Crownwood.DotNetMagic.Controls;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace CMS.Ui.Navigator.Contact
{
	/// <summary>
	/// Summary description for ContactNavigator.
	/// </summary>
	public class ContactNavigator : TabPage
	{
		protected static ContactNavigator instance;

		protected ContactViewer contactViewer = null;
		
		#region Constructor's

		protected ContactNavigator() : base()
		{
			InitializeComponents();
		}

		#endregion

		#region Instance Creation

		
		public static ContactNavigator CreateInstance()
		{
			instance = new ContactNavigator();

			return instance;
		}

		public static ContactNavigator GetInstance()
		{
			return instance;
		}


		#endregion

		#region InitializeComponents

		protected void InitializeComponents()
		{
			// The viewer is the shared ContactViewer.Instance, so a newly created page takes over
			// that one control and does not get a copy of it.
			this.contactViewer = ContactViewer.Instance;
			this.contactViewer.Dock = DockStyle.Fill;
			this.Controls.Add(contactViewer);
			this.Title = "Contacts";
		}		

		#endregion
	}
}
