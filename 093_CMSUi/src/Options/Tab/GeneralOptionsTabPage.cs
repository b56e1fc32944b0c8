/*
 * Builds the General page of the options dialog. The designer code adds only an empty group box,
 * and Initialise then registers each option control through the base class's Register helpers. Two
 * options are edited through buttons that open a SingleInputForm. One picks a culture from every
 * specific culture, sorted by CultureInfoComparer; the other converts between stored milliseconds
 * and typed seconds. Both write straight into CMSConfigurationSettings.AppSettings and only log
 * any exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Diary;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Options.Tab
{
	/// <summary>
	/// Summary description for GeneralOptionsTabPage.
	/// </summary>
	public class GeneralOptionsTabPage : ACheckBoxOptionsTabPage
	{
		/// <summary>
		/// Docked to fill the whole page and captioned "General Options"; it is created in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.GroupBox generalGroupBox;

		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// After construction only the group box exists; the option controls are added when
		/// Initialise runs.
		/// </summary>
		public GeneralOptionsTabPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Every option control is passed to RegisterForDirtyNotifications, and the RegisterLabel
		/// section captions are the only entries that are not. Each combo box gets a fixed list of
		/// choices plus a default from that list, such as "200" for directory page size.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.RegisterForDirtyNotifications(this.RegisterCheckBox (UiConstants.CMS_USESCANNER_KEY, "Use Scanner", true, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox (UiConstants.CMS_MY_VIEW_KEY, "Use My View", true, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox (UiConstants.SHOW_APP_EXIT_WARNING_KEY, "Show Warning on Application Exit", true, 41));
			this.RegisterForDirtyNotifications(this.RegisterComboBox ("cms.datadriven.attribute.group.location", "Attribute tabs layout", new List<string> ( new String[]{"Top", "Bottom", "Left", "Right"} ), "Bottom"));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox (UiConstants.CLIENT_DBLCLICK_OPEN_DOC_EXPLR_KEY, "Display Document Explorer When Double Clicking", true, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox (UiConstants.CASE_REPORT_TIME_RANGE_KEY, "Allow " + DomainManager.Instance.CaseSingular + " Report Time Range", false, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox ("cms.followup.default.on", "Enable Default Followup", false, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox ("cms.calllog.new.recipient.currentuser", "Default new Call Log Recipient to the Current User", false, 41));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox ("cms.matter.activity.tab", String.Format ("Display the Activity Explorer in the {0} and {1} Cards", Local.Instance.GetMatterText(0, true), DomainManager.Instance.CaseSingular), false, 41));
			this.RegisterForDirtyNotifications(this.RegisterTextBox ( CMSSharedUtilsConfigKeys.QUICK_FILE_TASK_DEFAULT_FOLDER, "Default Task quick file location", "Correspondence", 41));
			
			this.RegisterForDirtyNotifications(this.RegisterButton(TaskbarNotifyController.NOTIFY_WAIT_KEY, "Taskbar notification display time (secs)", new System.EventHandler( OnNotifyTimeButtonClicked ), 41));
			this.RegisterForDirtyNotifications(this.RegisterButton( CMSSharedUtilsConfigKeys.CMS_DATETIME_FORMAT, String.Format( Local.Instance.GetText( LocalisationConstants.REPORTING_DATETIME_FORMAT_TEXT ) ), new System.EventHandler( OnDateTimeFormattingButtonClicked ), 41));
			this.RegisterLabel("Directory", true);
			this.RegisterForDirtyNotifications(this.RegisterComboBox(UiConstants.CMS_CMS_MEMBER_PAGE_SIZE_KEY, "Directory results per page", new List<string>(new String[] { "50", "100", "200", "500", "1000" }), "200"));
			this.RegisterForDirtyNotifications(this.RegisterCheckBox( UiConstants.CMS_CMS_ENTITY_USE_ENTITY_SUBSET, "Enable Directory Filters", true, 41 ) );
			this.RegisterForDirtyNotifications(this.RegisterCheckBox( UiConstants.CMS_CMS_ENTITY_ENTITY_SUBSET_INTERNAL, "Include Party Roles in Filters" ) );
			this.RegisterLabel("Practice Explorer", true);
			this.RegisterForDirtyNotifications(this.RegisterCheckBox( UiConstants.CMS_CLIENT_PAGING_ACTIVE, "Enable Paging for All Clients", true, 41 ) );
			this.RegisterForDirtyNotifications(this.RegisterCheckBox( UiConstants.CMS_CLIENT_PAGING_CLOSED, "Enable Paging for Archived Clients", true, 41 ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( UiConstants.CMS_CLIENT_PAGING_CLOSED_LOADALL, "Enable Indexing of all Archived Clients" ) );
			this.RegisterLabel("Libraries", true);
			this.RegisterForDirtyNotifications(this.RegisterComboBox(UiConstants.CMS_LIBRARY_TABS_LOCATION_KEY, "Library tabs layout", new List<string> (new String[]{ "Top", "Bottom", "Left", "Right"}), "Top"));
			this.RegisterLabel("Report Builder", true);
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( UiConstants.CASE_ENABLE_CHARTS_KEY, "Enable Reporting Graphs" ) );
			this.RegisterForDirtyNotifications( this.RegisterCheckBox( UiConstants.MULTI_REPORTS_VISIBLE_KEY, "Enable Multi Reports" ) );			
		}

		/// <summary>
		/// Each culture goes into combinationList under the list's Count before its display string
		/// is appended, so dictionary keys match list positions 0, 1, 2 and so on. This lets the
		/// dialog's result be mapped back to a CultureInfo.
		/// </summary>
		private void OnDateTimeFormattingButtonClicked(object sender, System.EventArgs e)
		{
			// If the stored name is not a culture GetCultureInfo knows, it throws, the outer catch
			// logs it, and no dialog is shown.
			try
			{
				SingleInputForm sif = new SingleInputForm();
				sif.Text = DomainManager.Instance.Domain;
				sif.Title = "Date and time format";
				sif.Description = "Please select the culture";

				//The initially selected index
				int selectedIndex = 0;
				
				//The dictionary of combination key - culture name keys, value CultureInfo objects
				Dictionary< int,  CultureInfo > combinationList = new Dictionary< int,  CultureInfo >();
				//The list of combination names
				List< string > combinationKeyList = new List< string >();

				//Get CultureInfo object for the currently set culture
				CultureInfo currentCultureInfo = CultureInfo.GetCultureInfo(
					CMSConfigurationSettings.GetConfigString (
						"cms.datetime.format",
						CMSSharedUtilsConfigKeys.CMS_DATETIME_FORMAT_DEFAULT
					)
				);
				
				//Get all cultures from the "Windows Culture Setting Panel"
				CultureInfo[] allCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

				//Set up a comparer for the CultureInfo objects
				System.Collections.IComparer cmp = new CultureInfoComparer();

				//Sort the cultures list 
				Array.Sort(allCultures, cmp);

				//Get the current time
				DateTime now = System.DateTime.Now;
             
				//For each culture construct a CultureInfo object, Get a culture string name, and check dates  
				foreach(CultureInfo culture in allCultures)
				{ 
					//Add the CultureInfo object to the dictionary and culture's name the list
					combinationList.Add(combinationKeyList.Count, culture);

					//Make sure that if this is the current culture that it is selected and that when the culture
					//is selected in the dropdown list that it is selected in the options when set
					if (culture.Equals(currentCultureInfo))
					{
						// Count is read before this culture's string is added, so it equals the
						// culture's position; if no culture matches, the first sorted entry stays
						// selected.
						selectedIndex = combinationKeyList.Count;
					}

					//Add the culture's name, together with a date and time using that culture, to the combinations list					
					combinationKeyList.Add(
						culture.EnglishName + 
						"   ( e.g. it is now " +
						now.ToString(culture.DateTimeFormat.ShortDatePattern) +
						"  " + 
						now.ToString(culture.DateTimeFormat.ShortTimePattern) +
						" )"
					);
				}
							 
				sif.LoadComboBox(combinationKeyList, selectedIndex);
				
				// Nothing is written unless the user confirms with OK.
				if( sif.ShowDialog() == DialogResult.OK )
				{
					// sif.Value is parsed as a key into combinationList; text that doesn't parse,
					// or has no key, is only logged, and the setting is left unchanged.
					try
					{
						//Get the value selected from the combo box
						currentCultureInfo = combinationList[ int.Parse( sif.Value ) ];
						
						//Set the options tab to the current value without saving to the app.config file until later
						CMSConfigurationSettings.AppSettings[ "cms.datetime.format" ] = currentCultureInfo.Name;
					}
					catch( Exception ex )
					{
						CMSLogger.Logger.Error( ex );
					}
				}
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
			}
		}

		/// <summary>
		/// Returns an empty string only for a whole number of at least 1; for example "0", "1.5"
		/// and "abc" get the message, while "5" passes.
		/// </summary>
		private string NotifyTimeValidation( string text )
		{
			int test;

			if( ( !int.TryParse( text, out test ) ) ||
				( test < 1 ))
			{
				return "Please enter a numeric seconds value greater than 0";
			}

			return String.Empty;
		}

		/// <summary>
		/// The setting is stored in milliseconds but edited in seconds. A stored 5000 shows as "5",
		/// entering 7 saves "7000", and integer division shows 2500 as "2".
		/// </summary>
		private void OnNotifyTimeButtonClicked(object sender, System.EventArgs e)
		{
			try
			{
				SingleInputForm sif = new SingleInputForm();
				sif.Text = DomainManager.Instance.Domain;
				sif.Title = "Taskbar notification display time (secs)";
				sif.Description = "Enter the number of seconds notifications should stay visible";
				sif.Validator = new SingleInputForm.SingleInputFormValidateMethod(this.NotifyTimeValidation);
				sif.Value = ( CMSConfigurationSettings.GetConfigInt( TaskbarNotifyController.NOTIFY_WAIT_KEY, TaskbarNotifyController.DEFAULT_NOTIFY_WAIT_TIME_MS ) / 1000 ).ToString();
			
				if( sif.ShowDialog() == DialogResult.OK )
				{				
					try
					{
						//Set the option
						CMSConfigurationSettings.AppSettings[ TaskbarNotifyController.NOTIFY_WAIT_KEY ]
							= ( int.Parse( sif.Value ) * 1000).ToString();						
					}
					catch( Exception ex )
					{
						CMSLogger.Logger.Error( ex );
					}

				}
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
			}
		}
		
		#region IOptionsTab members
		
		public override bool Initialise()
		{
			CustomInitializeComponent();

			return true;
		}

		public override string GetTabName()
		{
			return "General";
		}

		public override string GetTabTooltip()
		{
			return "Tab contains general application options";
		}

		public override string GetTabDescription()
		{
			return "Tab contains general application options";
		}
		
		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.GeneralType;
		}
		#endregion
		
		#region IComparer
		/// <summary>
		/// Sorts CultureInfo objects by EnglishName, ignoring case. If either argument is not a
		/// CultureInfo, it compares the objects themselves with CaseInsensitiveComparer.
		/// </summary>
		public class CultureInfoComparer : System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				CultureInfo cix = x as CultureInfo;
				
				if(
					cix != null && 
					(
						y as CultureInfo
					) != null
				)
					return new System.Collections.CaseInsensitiveComparer().Compare(
						cix.EnglishName,
						( 
						y as CultureInfo
						).EnglishName
					);
				else
					return new System.Collections.CaseInsensitiveComparer().Compare(x,y);
			}
		}
		#endregion
		
		#region Code Generated By Visual Studio.NET Windows.Form Designer
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.generalGroupBox = new System.Windows.Forms.GroupBox();
			this.generalGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// generalGroupBox
			// 
			this.generalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.generalGroupBox.Location = new System.Drawing.Point(0, 0);
			this.generalGroupBox.Name = "generalGroupBox";
			this.generalGroupBox.Size = new System.Drawing.Size(535, 370);
			this.generalGroupBox.TabIndex = 0;
			this.generalGroupBox.TabStop = false;
			this.generalGroupBox.Text = "General Options";
			// 
			// GeneralOptionsTabPage
			// 
			this.Controls.Add(this.generalGroupBox);
			this.Name = "GeneralOptionsTabPage";
			this.Size = new System.Drawing.Size(535, 370);
			this.generalGroupBox.ResumeLayout(false);
			this.generalGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
	}
}
