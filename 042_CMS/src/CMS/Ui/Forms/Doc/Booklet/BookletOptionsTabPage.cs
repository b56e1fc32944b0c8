/*
 * Builds a booklet options tab made of setting checkboxes and buttons. The tab name, tooltip and
 * description all come from the domain's CompoundDocument label. Initialise wraps every registered
 * control with RegisterForDirtyNotifications. Each checkbox is tied to a configuration key. The
 * page-number location button opens a picker dialog and writes the chosen value back under its own
 * configuration key. The template editor button is added only for users with permission to update
 * brief templates.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Options.Tab;
using CMS.Ui.Options;
using CMS.Config;
using CMS.Business.Domain;
using CMS.Business.Doc.Booklet;
using CMS.Ui.Forms.Util;
using CMS.Ui.Doc.Booklet;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Doc.Booklet
{
	/// <summary>
	/// Summary description for BookletOptionsTabPage.
	/// </summary>
	public class BookletOptionsTabPage : ACheckBoxOptionsTabPage
	{
		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public BookletOptionsTabPage()
		{
		}
		#endregion

		#region ACheckBoxOptionsTabPage Implementations
		/// <summary>
		/// Initialise the Tab
		/// </summary>
		public override bool Initialise()
		{
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.booklet.heading.numbering",	"Use Header Numbering",						true, 41 ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.booklet.toc.docs",				"Show documents in Table of Contents",		true, 41 ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.brief.headings.standard",		"Include standard headings in " + Business.Domain.DomainManager.Instance.CompoundDocument + " generation",				false, 41));
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.booklet.headings.profile",		"Use " + DomainManager.Instance.CaseSingular + " Profile as default template",	true,  41 ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.booklet.fastsave.enabled",		"Use fast-save when adding to " + Business.Domain.DomainManager.Instance.CompoundDocument,			true,  41 ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( "cms.booklet.prompt.before.opening", "Prompt to open " + Business.Domain.DomainManager.Instance.CompoundDocument + " after create", true,  41 ) );

			this.RegisterForDirtyNotifications( this.RegisterButton( "cms.booklet.pagenumbers.location", "Set Booklet page number location", new EventHandler( this.OnPageNumberLocationSelected ) ) );
			// The permission check runs only once, inside Initialise. The editor button's presence
			// is therefore fixed for the lifetime of this tab instance, even if the user's roles
			// change later.
			if(Business.Security.Shared.RoleController.Instance.HasPermission("Brief Templates", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
			{
				// This button is registered with an empty key. Its handler only opens the template
				// editor and writes no configuration value.
				this.RegisterForDirtyNotifications( this.RegisterButton( string.Empty, "Edit " + Business.Domain.DomainManager.Instance.CompoundDocument + " Templates", new EventHandler( this.OnTemplateEditorButtonSelected ) ) );
			}

			return true;
		}

		/// <summary>
		/// Get the tab name
		/// </summary>
		/// <returns>The tab name</returns>
		public override string GetTabName()
		{
			return Business.Domain.DomainManager.Instance.CompoundDocument;
		}

		/// <summary>
		/// Get the tab tooltip
		/// </summary>
		/// <returns>The tab tooltip</returns>
		public override string GetTabTooltip()
		{
			return  "This Tab contains " + Business.Domain.DomainManager.Instance.CompoundDocument + " options";
		}

		/// <summary>
		/// Get the tab description
		/// </summary>
		/// <returns>The tab description</returns>
		public override string GetTabDescription()
		{
			return "This Tab contains " + Business.Domain.DomainManager.Instance.CompoundDocument + " options";
		}

		/// <summary>
		/// Get the options tab type
		/// </summary>
		/// <returns>The options tab type</returns>
		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.BookletOptions;
		}
		#endregion

		#region Private Methods


		private void OnPageNumberLocationSelected( object sender, EventArgs e )
		{
			// The stored location is read as a string, and "0" is used when the key is absent.
			string pageNumberLocation = CMSConfigurationSettings.GetConfigString( "cms.booklet.pagenumbers.location", "0" );

			SingleInputForm inputForm = new SingleInputForm();

			inputForm.Text = DomainManager.Instance.Domain; 

			int curSel = 0;
			// If parsing fails for any reason, curSel stays at 0. For example, a stored value of
			// "abc" preselects the first enum entry instead of failing.
			try
			{
				curSel = int.Parse(pageNumberLocation);
			}
			catch(Exception)
			{
			}

			// Fills the dialog's combo box with the BookletPageNumberLocations values and
			// preselects the entry matching curSel.
			inputForm.LoadEnumComboBox( typeof (BookletPageNumberLocations), curSel );
			inputForm.Title = "Booklet page number location";
			inputForm.Description = "Please select the Booklet page number location";

			if ( inputForm.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				// The setting is written back only when the dialog returns OK. Cancelling or
				// closing the dialog leaves the stored value unchanged.
				CMSConfigurationSettings.AppSettings["cms.booklet.pagenumbers.location"] = inputForm.Value;
			}
		}

		private void OnTemplateEditorButtonSelected(object sender, EventArgs e)
		{
			// Any exception from building, configuring or showing the editor is logged and
			// swallowed. This keeps the options tab usable afterwards.
			try
			{
				BookletTemplateEditor templateEditor = new BookletTemplateEditor( false ); 
				templateEditor.SetController( new BookletTemplateEditorController() ); 
				templateEditor.StartPosition = FormStartPosition.CenterParent; 
				templateEditor.ShowDialog(); 
			}
			catch(Exception ex)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(ex); 
			}
		}
		#endregion
	}
}
