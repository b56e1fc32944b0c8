/*
 * Defines a workflow activity that sends an SMS to the phone numbers found on the workflow's
 * source object, together with its validator, designer and theme, two SMS exception types and an
 * SMS feature plugin. Execution needs a user first: if none is stored for the activity it requests
 * one, otherwise it goes straight to ContinueAfterUserResolve. That method extracts recipients,
 * replaces tags in the message, sends it with NeonSMSSender and, when every result reports sent,
 * records tracking entries and logs each sent message asynchronously. The message text lives in
 * the inherited Description property, and the validator caps its length at 140 characters.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Design;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Editors;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Tag;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Configuration;
using CMS.Business.User;
using CMS.Business.Feature.Shared;
using CMS.Business.Case;

namespace CMS.SMS.Shared
{
	[ToolboxItem( typeof( ActivityToolboxItem ) )] 
	[ActivityValidator( typeof( SendSMSActivityValidator ) )]
	[Designer( typeof( SendSMSActivityDesigner ) )]
    public class SendSMSActivity : AActivityV2
	{
		public SendSMSActivity() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hidden from the property grid because Message shows the same value under the SMS
		/// category.
		/// </summary>
		[Browsable( false )]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}

		/// <summary>
		/// Message is an alias for Description, so setting either changes both; the default
		/// Description set in InitializeComponent is thus also the initial message text.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor( typeof( MultiLineTextTypeEditor ), typeof( UITypeEditor ) )]
		[Category("SMS")]
		[Browsable( true )]
		[DescriptionAttribute("The SMS message text.")]
		public string Message
		{
			get
			{
				return Description;
			}
			set
			{
				Description = value;
			}
		}

		[Browsable( false )]
		public override string Category
		{
			get { return "SMS"; }
		}
	
		/// <summary>
		/// Accepts clients, contacts, users and cases, either as descriptor or as full info object;
		/// the messages list is never written to.
		/// </summary>
		public override bool IsSupported( IDDInfoDescriptor sourceObject, ref List<string> messages )
		{
			return sourceObject is IClientInfoDescriptor || sourceObject is IClientInfo ||
				sourceObject is IContactInfoDescriptor || sourceObject is IContactInfo ||
				sourceObject is UserInfoDescriptor || sourceObject is UserInfo || 
                sourceObject is ICaseInfoDescriptor || sourceObject is ICaseInfo;
		}
		
		public override bool IsEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// With no stored user the activity asks for one through RequestUserResolve; otherwise the
		/// continuation runs directly.
		/// </summary>
		protected override ActivityExecutionStatus Execute( ActivityExecutionContext context )
		{
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
			if (user == null)
			{
				return RequestUserResolve( context );
			}

			return ContinueAfterUserResolve( context );
		}

		protected override ActivityExecutionStatus ContinueAfterUserResolve( ActivityExecutionContext context )
		{
			try
			{
				IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
				// A user still missing at this point cancels the activity rather than closing it.
				if (user == null)
				{
					CMSLogger.Logger.Error( "The user is still not available" );
					return ActivityExecutionStatus.Canceling;
				}

				WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( this.WorkflowInstanceId );
				// Without instance data there is no source object, so the activity closes without
				// sending or tracking anything.
				if (instanceData == null)
				{
					return ActivityExecutionStatus.Closed;
				}

                IDDInfoDescriptor sourceObject = instanceData.SourceObject;

				SMSNumberExtracter numberExtractor = new SMSNumberExtracter( ClientMgmtSession.Session );

				List<SMSRecipient> recipients = numberExtractor.ExtractPhoneNumbers( sourceObject );

				// if we did not find any numbers the stop the wf.
				if (recipients.Count == 0)
				{
					// Finding no numbers is recorded for the instance owner and ends the activity
					// before any sender is created.
					base.TrackData( new UserActionTrackData( 
						instanceData.InstanceOwner, Title, 
						string.Format( "It was not possible to send the SMS as no valid phone number could be extracted from {0}", 
						sourceObject.Name ) ) );

					return ActivityExecutionStatus.Closed;
				}

				IRemoteConfiguration remoteConfiguration = (IRemoteConfiguration) SessionResolver.Resolve( typeof( IRemoteConfiguration ), 
					ConfigurationMgmtSessionName.NAME );

				// A new sender per execution reads the credentials from remote configuration each
				// time the activity runs.
				CMS.SMS.Shared.Neon.NeonSMSSender sender = new CMS.SMS.Shared.Neon.NeonSMSSender();

				string translatedMessage = ReplaceMessageTags( this.Message, sourceObject, user );

				// Tag replacement can make the text longer than the validated 140 characters, and
				// the sender then returns one result per chunk.
				List<SMSSendingResult> sendingResults = sender.SendSMS( recipients, translatedMessage, user );

				foreach (SMSSendingResult result in sendingResults)
				{
					// Any unsent result ends the activity before any message is logged, including
					// those from chunks that did go out.
					if (result.Sent == false)
					{
						base.TrackData( new UserActionTrackData( 
							instanceData.InstanceOwner, Title, 
							string.Format( "The SMS failed to send. The following result data was generated: {0}",
							result.ResultData ) ) );

						return ActivityExecutionStatus.Closed;
					}
				}

				IClientHistoryMgmtSession clientHistoryMgmtSession = SessionResolver.Resolve<IClientHistoryMgmtSession>( "ClientHistoryMgmtSession" );

				ISMSMgmtSession smsMgmtSession = SessionResolver.Resolve<ISMSMgmtSession>( "SMSMgmtSession" );

				SMSSendResultsHelper resultsHelper = new SMSSendResultsHelper( clientHistoryMgmtSession, smsMgmtSession );

				// log all sent sms messages.
				foreach (SMSSendingResult result in sendingResults)
				{
					// Each result's response data is expanded into per-recipient details, so
					// tracking and logging happen once per recipient for every result.
					List<SMSSentMessageDetails> sendMessages = resultsHelper.GetSentMessageDetails( recipients, 
						result.ResultData, user, translatedMessage );

					foreach (SMSSentMessageDetails sentMessageDetails in sendMessages)
					{
						base.TrackData( new UserActionTrackData( instanceData.InstanceOwner, Title, 
							string.Format( "Sent SMS {0} to recipient {1} - {2}", 
							sentMessageDetails.SMSMessage.Message,
							sentMessageDetails.RecipientInfo.Name,
							sentMessageDetails.RecipientNumber ) ) );

						// The helper takes its arguments as one object array in this order:
						// message, recipient info, number, user, root info.
						resultsHelper.AsynchLogSentAndActivity( new object[]{ sentMessageDetails.SMSMessage, 
							sentMessageDetails.RecipientInfo, sentMessageDetails.RecipientNumber, 
							user, sentMessageDetails.RootInfo } );
					}
				}
			}
			#region Exception handling
			catch ( Exception ex )        // runtime exception
			{
				// Every exception, including SMSNotConfiguredException and
				// SMSServerCommunicationException from the sender, is only logged; the method
				// still returns Closed below.
				CMSLogger.Logger.Error( ex );
			}
			#endregion

			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Replaces each &lt;key&gt; in the message with its simple replacement value; keys match
		/// exactly and tags with no entry stay as written. For example, with key Code mapped to 42,
		/// "Ref &lt;Code&gt;" becomes "Ref 42".
		/// </summary>
		private string ReplaceMessageTags( string originalMessage,
			IDDInfoDescriptor sourceObject, IUserInfo userInfo )
		{
			TextReplacementObject textReplacement = TextReplacementController.Instance.GetReplacements( sourceObject,
				userInfo );

			foreach (KeyValuePair<string, TextReplacement> entry in textReplacement.Simple)
			{
				string searchKey = "<" + entry.Key + ">";

				originalMessage = originalMessage.Replace( searchKey, entry.Value.Value );
			}

			return originalMessage;
		}

		/// <summary>
		/// The title and toolbox name share the same text.
		/// </summary>
		private void InitializeComponent()
		{
			Title = toolboxName = "Send SMS";
			Description = "Sends an SMS to the workflow Source Object.";
		}
	}

    public class SendSMSActivityValidator : ActivityValidator
	{
		/// <summary>
		/// Throws for a null or wrongly typed argument, then adds to the base validation errors.
		/// The length and user checks run only when the activity has a parent, so an activity
		/// without one is checked by the base validator alone.
		/// </summary>
		public override ValidationErrorCollection Validate( ValidationManager manager, object obj )
		{
			if (manager == null)
			{
				throw new ArgumentNullException( "manager" );
			}

			if (obj == null)
			{
				throw new ArgumentNullException( "obj" );
			}

			SendSMSActivity smsActivity = obj as SendSMSActivity;
			if (smsActivity == null)
			{
				throw new ArgumentException( "This validator can only be used by the smsActivity", "obj" );
			}

			ValidationErrorCollection validationErrors = base.Validate( manager, obj );

			// Perform additionnal validation only if the activity is in the main workflow
			if (smsActivity.Parent != null)
			{
				// The limit applies to the text as written, before tags are replaced at run time.
				if (smsActivity.Message.Length > 140)
				{
					validationErrors.Add( new ValidationError( 
						string.Format( "{0} - The Message length must be 140 characters or less.", 
						smsActivity.Title ), 0 ) );
				}

				// Check that all the necessary information are available	
				if (CMSConfigurationSettings.GetConfigBoolean( "cms.workflow.strict.user", false ))
				{
					// Checked only when the cms.workflow.strict.user setting is true; it defaults
					// to false.
					if (string.IsNullOrEmpty(smsActivity.User))
					{
						validationErrors.Add( new ValidationError( 
							string.Format( "{0} - An SMS Activity must be associated with a user to send the SMS.", 
							smsActivity.Title ), 0 ) );
					}
				}
			}

			return validationErrors;
		}
	}

    [ActivityDesignerThemeAttribute(typeof(SendSMSActivityTheme))]
	public class SendSMSActivityDesigner : AActivityDesigner
	{
		public SendSMSActivityDesigner()
			: base()
		{
		}
	}

	public class SendSMSActivityTheme : ActivityDesignerTheme
	{
		public SendSMSActivityTheme(WorkflowTheme theme)
			: base(theme)
		{
            // Fills the activity shape with a diagonal gradient between the two colors below and
            // outlines it in gray.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#FFC125");
            this.BorderColor = System.Drawing.Color.Gray;
		}
	}

    /// <summary>
    /// Thrown by the sender for any failed or unexpected server exchange; the serialization
    /// constructor lets it be rebuilt from serialized data.
    /// </summary>
    [global::System.Serializable]
    public class SMSServerCommunicationException : CMSException
    {
        public SMSServerCommunicationException() { }
        public SMSServerCommunicationException( string msg ) : base( msg ) { }
        public SMSServerCommunicationException( string msg, Exception inner ) : base( msg, inner ) { }
        public SMSServerCommunicationException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
    }

    /// <summary>
    /// Thrown when no username is configured, though GetRemainingCredits and GetReceiptStatus
    /// rewrap it in SMSServerCommunicationException.
    /// </summary>
    [global::System.Serializable]
    public class SMSNotConfiguredException : CMSException
    {
        public SMSNotConfiguredException() { }
        public SMSNotConfiguredException( string msg ) : base( msg ) { }
        public SMSNotConfiguredException( string msg, Exception inner ) : base( msg, inner ) { }
        public SMSNotConfiguredException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
    }

    /// <summary>
    /// Describes the SMS feature with a fixed name and version.
    /// </summary>
    public class SMSFeaturePlugin : IFeaturePlugin
    {
        public string Name => "SMS";

        public string Version => "1.0";
    }
}
