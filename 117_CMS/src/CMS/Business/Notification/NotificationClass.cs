using System.ComponentModel;

namespace CMS.Business.Notification
	{
	/// <summary>
	/// Each Description holds the class string, which in most cases is the member name. CONTACT
	/// uses OE.CONTACT, USER_ROLE uses USERROLE and USER_GROUP uses USERGROUP, so code that matches
	/// on the string must use the Description and not the member name.
	/// </summary>
	public enum NotificationClass
		{
		[Description("DOCUMENTHISTORY")]	DOCUMENTHISTORY,		// Notification class for DocumentHistory objects
		[Description("ARCHIVE")]			ARCHIVE,				// Notification class for Archive objects
		[Description("ARCHIVEFOLDER")]		ARCHIVEFOLDER,			// Notification class for ArchiveFolder objects
		[Description("BOOKLET")]			BOOKLET,				// Notification class for Booklet objects
		[Description("CALLLOG")]			CALLLOG,				// Notification class for CallLog objects
		[Description("CASE")]				CASE,					// Notification class for Case objects
		[Description("CASEAUDIT")]			CASEAUDIT,				// Notification class for CaseAudit objects
		[Description("CLIENTAUDIT")]			CLIENTAUDIT,			// Notification class for ClientAudit objects
		[Description("CASETEMPLATE")]		CASETEMPLATE,			// Notification class for CaseTemplate objects
		[Description("CASECONTACTRELATION")]CASECONTACTRELATION,	// Notification class for CaseContactRelation objects
		[Description("CASECOURTRELATION")]	CASECOURTRELATION,		// Notification class for CaseCourtRelation objects
		[Description("CLIENT")]				CLIENT,					// Notification class for Client objects
		/// <summary>
		/// The string here is OE.CONTACT and not the member name CONTACT.
		/// </summary>
		[Description("OE.CONTACT")]			CONTACT,				// Notification class for Contact objects
		[Description("CONTACTCATEGORY")]	CONTACTCATEGORY,		// Notification class for ContactCategory objects
		[Description("CONTACTFOLDER")]		CONTACTFOLDER,			// Notification class for ContactFolder objects
		[Description("COURT")]				COURT,					// Notification class for Court objects
		[Description("DIARY")]				DIARY,					// Notification class for Diary objects
		[Description("DIARYCALENDAR")]		DIARYCALENDAR,			// Notification class for DiaryCalendar objects
		[Description("DIARYAPPOINTMENT")]	DIARYAPPOINTMENT,			// Notification class for DiaryAppointment objects
		[Description("DEED")]				DEED,					// Notification class for Deed objects
		[Description("DICTATION")]			DICTATION,				// Notification class for Dictation objects
		[Description("DICTATIONREASSIGN")]	DICTATIONREASSIGN,		// Notification class for DictationReassign objects
		[Description("INTERNALEMAIL")]		INTERNALEMAIL,			// Notification class for InternalEMail objects
		[Description("LIBRARY")]			LIBRARY,				// Notification class for Library objects
		[Description("MESSAGE")]			MESSAGE,				// Notification class for Message objects
		[Description("MYCASE")]				MYCASE,					// Notification class for MyCase objects
		[Description("MYCLIENT")]			MYCLIENT,				// Notification class for MyClient objects
		[Description("REMINDER")]			REMINDER,				// Notification class for Reminder objects
		[Description("SCHEMA")]				SCHEMA,					// Notification class for Schema updates
		[Description("SECURITY")]			SECURITY,				// Notification class for Security settings
		[Description("SHUTDOWN")]			SHUTDOWN,				// Notification class for Server shutdown
		[Description("TIMESHEET")]			TIMESHEET,				// Notification class for time recording
		[Description("USER")]				USER,					// Notification class for User objects
		/// <summary>
		/// The strings USERROLE and USERGROUP have no underscore, although the member names
		/// USER_ROLE and USER_GROUP do.
		/// </summary>
		[Description("USERROLE")]			USER_ROLE,			    // Notification class for UserRole objects
		[Description("USERGROUP")]			USER_GROUP,			    // Notification class for UserGroup objects
		[Description("UNDERTAKING")]        UNDERTAKING,            // Notification class for Undertaking objects
		[Description("WILL")]				WILL,                   // Notification class for Will objects
		[Description("SCAN")]				SCAN,					// Notification class for Scan objects
		[Description("FOLDER")]				FOLDER,					// Notification class for Folder objects
		[Description("MAIL")]				MAIL,                   // Notification class for Mail objects
		[Description("RELATION")]			RELATION,               // Notification class for Relation objects
		[Description("ACTIVEUSER")]			ACTIVEUSER,              // Notification class for Active User objects
		[Description("WORKFLOW_UI_REQUEST")]WORKFLOW_UI_REQUEST,    // Notifcation class for Workflow Web Form
		[Description("WORKFLOW")]			WORKFLOW,				// Notifcation class for Workflow Event
		[Description("REPORT_TEMPLATE")]	REPORT_TEMPLATE,		// Notifcation class for Report Template
		[Description("TAG")]				TAG,					// Notifcation class for Diary tags
		[Description("ROLE_TO_FEATURE")]	ROLE_TO_FEATURE,		// Notifcation class for Roles associated with Features
		[Description("INTERNAL_MAIL_COUNT")] INTERNAL_MAIL_COUNT,	// Notifcation class for Internal mail count
		[Description("OPEN_CASE")]          OPEN_CASE,              // Notifcation class for cases being opened or closed
		[Description("CASE_LAST_ACCESSED")] CASE_LAST_ACCESSED,     // Notification class for case last accessed date
        [Description("POST_APPROVAL")]      POST_APPROVAL,          // Notification class for Post Approve Case
        [Description("ENTITY")]             ENTITY,                 // Notification class for Entity Info
        [Description("PROSPECT")]           PROSPECT,               // Notification class for EntityProspect Info
		[Description("CONFLICTCHECK")]		CONFLICTCHECK,			// Notification class for conflict check
		[Description("DOCUMENT")]			DOCUMENT,				// Notification class for Document objects
		[Description("BLOG_EVENT")]			BLOG_EVENT,				// Notification class for blog entries
		[Description("POST_CLIENT")]		POST_CLIENT,			// Notification class for a client just created on this desktop
		}
	}
