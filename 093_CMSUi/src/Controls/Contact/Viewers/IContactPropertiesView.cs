/*
 * Defines a view with a single request to refresh the properties it shows.
 */
using CMS.Business.Contact;

namespace CMS.Ui.Controls.Contact.Viewers
{
	public interface IContactPropertiesView
	{
		void RefreshProperties();
	}
}
