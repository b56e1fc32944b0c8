/*
 * Wraps an Aspose Exchange client for one mailbox: it lists, fetches, moves and deletes messages,
 * exposes the mailbox's folder URIs, and purges old messages. Connect must run first. It builds
 * the client, can add cookies obtained by posting credentials to the server's OWA login page over
 * HTTPS, and resolves the database logging session that cleanup uses. Get, GetOid, Move and Delete
 * check the connected flag. GetOids, Cleanup and the folder properties use the client directly, so
 * they need it to exist.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Text;

using log4net;

using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.Dav;

using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Config;

using CMS.Logging.DB;

namespace CMS.Business.Exchange
{
	/// <summary>
	/// Summary description for ExchangeMailbox.
	/// </summary>
	public class ExchangeMailbox : IExchangeMailbox
	{
		/// <summary>
		/// Set only after Connect succeeds. While it is false, the guarded methods throw
		/// CMSException.
		/// </summary>
		private bool _connected = false;
		
		protected ExchangeClient _exchangeClient = null;
		
		private string _mailboxUri = String.Empty;
		private string _mailboxUsername = String.Empty;
		private string _mailboxPassword = String.Empty;
		private string _mailboxDomainName = String.Empty;
		/// <summary>
		/// Passed to ExchangeClient.Timeout in Connect. The five-argument constructor keeps this
		/// default.
		/// </summary>
		private int _timeout = 100000;
		
		protected ILog _logger = null;
		/// <summary>
		/// Resolved at the end of a successful Connect. Cleanup writes a database entry through it
		/// for each deleted message.
		/// </summary>
		protected IDBLoggingMmgtSession _dbLoggingSession = null;
		
		/// <summary>
		/// Runs the five-argument constructor first, then replaces the default timeout.
		/// </summary>
		public ExchangeMailbox(string mailboxUri, string username, string password, string domainName, int timeout, ILog logger) : this(mailboxUri, username, password, domainName, logger)
		{
			_timeout = timeout;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ExchangeMailbox(string mailboxUri, string username, string password, string domainName, ILog logger)
		{
			_mailboxUri = mailboxUri;
			_mailboxUsername = username;
			_mailboxPassword = password;
			_mailboxDomainName = domainName;
			_logger = logger;
			
		}
		
		private string _cleanupUri = String.Empty;
		/// <summary>
		/// Property to determine url of mailbox for cleanup process
		/// </summary>
		public string CleanupUri
		{
			get
			{
				return _cleanupUri;
			}
			set
			{
				_cleanupUri = value;
			}
		}
		
		/// <summary>
		/// Age threshold used by the parameterless Cleanup when none is set.
		/// </summary>
		private int _cleanupOlderThanDays = 7;
		/// <summary>
		/// Property to determine older than days for cleanup of emails in url
		/// </summary>
		public int CleanupOlderThanDays
		{
			get
			{
				return _cleanupOlderThanDays;
			}
			set
			{
				_cleanupOlderThanDays = value;
			}
		}
		
		/// <summary>
		/// Cleanup default url
		/// </summary>
		public void Cleanup()
		{
			try
			{
				// With no cleanup URI set, nothing happens. Errors from the overload are logged
				// here, never thrown.
				if (String.IsNullOrEmpty(CleanupUri))
					return;
					
				Cleanup(CleanupUri, CleanupOlderThanDays);
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}
		
		/// <summary>
		/// Cleanup email messages over a certain number of days
		/// </summary>
		public void Cleanup(string uri, int deleteOlderThan)
		{
			try
			{
				// A threshold below 1 is refused with a warning, so nothing is deleted.
				if (deleteOlderThan < 1)
				{
					_logger.Warn("Mailbox cleanup task - delete older than days cannot be less than 1");
					return;
				}
				
				_logger.Debug("Mailbox cleanup started");
				
				int throttle = 0;
				
				// Each listed message is fetched in full to read its Date. A failure on one
				// message is logged, and the loop goes on to the next.
				foreach(ExchangeMessageInfo messageInfo in _exchangeClient.ListMessages(uri))
				{
					if (messageInfo == null)
						continue;
					try
					{
						MailMessage message = _exchangeClient.FetchMessage(messageInfo.UniqueUri);
						
						if (message == null)
							continue;
						
						// The age is measured from local DateTime.Now. The comparison is strict,
						// so a message exactly deleteOlderThan days old is kept.
						TimeSpan idle = DateTime.Now.Subtract(message.Date);
						if (idle.TotalDays > deleteOlderThan)
						{
							// Delete throws when not connected; that exception is caught per
							// message.
							Delete(messageInfo.UniqueUri);
							string logMsg = "Mailbox cleanup deleted " + messageInfo.Subject;
							
							_logger.Info(logMsg);
							
							try
							{
								// Any failure here, including a null logging session, is swallowed
								// so the deletion loop continues.
								_dbLoggingSession.Create(new OELogMessage(logMsg, DateTime.Now, string.Empty), "Exchange Events");
							}
							catch (Exception)
							{
							}
						}

						// throttle exchange access: pause after every 30 messages
						if (throttle == 30)
						{
							// The counter is checked before it is incremented. The first
							// two-second pause therefore comes while handling the 31st fetched
							// message, then the 61st and 91st. Skipped or failed messages do not
							// advance the counter.
							System.Threading.Thread.Sleep(2000);
							throttle = 0;
						}
						
						throttle++;
					}
					catch (Exception e)
					{
						_logger.Error("Error cleaning up mail " + messageInfo.Subject, e);
					}
				}
				
				_logger.Debug("Mailbox cleanup complete");
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		/// <summary>
		/// Connect to web mail server
		/// </summary>
		public bool Connect()
		{
			// Each call replaces any earlier client.
			_exchangeClient = new ExchangeClient(_mailboxUri, _mailboxUsername, _mailboxPassword);
			_exchangeClient.KeepAlive = true;
			_exchangeClient.Timeout = _timeout;
			
			// Cookie authentication runs only for https URIs, and only when
			// cms.exchange.secure.cookie is true or unset.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.exchange.secure.cookie", true) && _mailboxUri.ToLower().StartsWith("https://"))
			{
				try
				{
					string serverName = _mailboxUri.Substring(8);
					serverName = serverName.Split(new char[] { '/' })[0];
					
					if (CMSLogger.Logger.IsDebugEnabled)
					{
						CMSLogger.Logger.Debug("Exchange uses a secure connection.  Attempting to Authenticate Secure OWA.");
						CMSLogger.Logger.Debug("Determined server name '" + serverName + "' from url '" + _mailboxUri + "'.");
					}
					
					// A missing domain or server name, or any failure while getting cookies,
					// returns false. In that case _connected stays false and no logging session is
					// resolved.
					if (_mailboxDomainName == null || _mailboxDomainName.Length == 0)
					{
						if (CMSLogger.Logger.IsErrorEnabled)
							CMSLogger.Logger.Error("Domain Name not supplied for Exchange Integration");
						
						return false;
					}
					
					if (serverName == null || serverName.Length == 0)
					{
						if (CMSLogger.Logger.IsErrorEnabled)
							CMSLogger.Logger.Error("Server Name not supplied for Exchange Integration");
						
						return false;
					}
					
					if (CMSLogger.Logger.IsDebugEnabled)
					{
						CMSLogger.Logger.Debug("Exchange server name is: " + serverName);
						CMSLogger.Logger.Debug("Exchange domain name is: " + _mailboxDomainName);
					}
					
					_exchangeClient.CookieContainer = new CookieContainer();
					_exchangeClient.CookieContainer.Add(AuthenticateSecureOWA(serverName
					                                                          , _mailboxDomainName
					                                                          , _mailboxUsername
					                                                          , _mailboxPassword));
				}
				catch (Exception e)
				{
					if (CMSLogger.Logger.IsErrorEnabled)
						CMSLogger.Logger.Error("ExchangeIntegration failed to set cookie container.", e);
					
					return false;
				}
			}
			
			_connected = true;
			
			// Resolved only on success; Cleanup relies on it for its database entries.
			_dbLoggingSession = SessionResolver.Resolve(typeof(IDBLoggingMmgtSession), "DBLoggingMgmtSession") as IDBLoggingMmgtSession;
			
			return true;
		}
		
		/// <summary>
		/// Authenticates against Secure Exchange Server
		/// </summary>
		private CookieCollection AuthenticateSecureOWA(string strServerName,
		                                               string strDomain,
		                                               string strUserName,
		                                               string strPassword)
		{
			// Posts the credentials as a URL-encoded form to the server's owaauth.dll page and
			// returns the cookies set by that response. Connect adds them to the client's
			// container.
			HttpWebRequest request;
			Uri uri = null;

			//-- Create the URI for authentication --//
			try
			{
				uri = new Uri("https://" + strServerName + "/exchweb/bin/auth/owaauth.dll");
				Console.WriteLine("Authenticated against: " + uri);
			}
			catch (Exception e)
			{
				throw new Exception("Error occurred while you are creating the URI for OWA authentication!\n\n" + e.Message);
			}

			// Credentials are percent-escaped, with null treated as empty, so characters such as &
			// or = cannot break the form fields. The server name goes in unescaped.
			string encodedUserName = Uri.EscapeDataString(strUserName ?? String.Empty);
			string encodedDomain = Uri.EscapeDataString(strDomain ?? String.Empty);
			string encodedPassword = Uri.EscapeDataString(strPassword ?? String.Empty);

			CookieContainer oCookie = new CookieContainer();
			request = (HttpWebRequest)WebRequest.Create(uri);
			request.CookieContainer = oCookie;
			request.Timeout = 500000;
			string data = "destination=https%3A%2F%2F"
				+ strServerName + "%2Fexchange%2F"
				+ encodedUserName + "%2F&username="
				+ encodedDomain + "%5C"
				+ encodedUserName + "&password="
				+ encodedPassword + "&SubmitCreds=Log+On&forcedownlevel=0&trusted=0";

			request.KeepAlive = true;
			// With redirects off, response.Cookies holds the cookies set by the login response
			// itself rather than by a followed page.
			request.AllowAutoRedirect = false;
			request.Method = "POST";

			//Get the bytes for the data
			byte[] b = System.Text.Encoding.ASCII.GetBytes(data);
			request.ContentLength = b.Length;

			try
			{
				//Get the request stream
				System.IO.Stream newStr = request.GetRequestStream();
				newStr.Write(b, 0, b.Length);
				newStr.Close();
			}
			catch (Exception e)
			{
				throw new Exception("Error occurred while trying OWA authentication!\n\n" + e.Message);
			}

			// Error status codes raise WebException here, which Connect catches and turns into a
			// false result.
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			response.Close();

			return response.Cookies;
		}
		
		/// <summary>
		/// Get a list of message Ids in OWA
		/// </summary>
		public List<IExchangeOid> GetOids(string uri)
		{
			// Returns an empty list when the client lists nothing. Entries that are null or have
			// no Subject are skipped, and a missing To or From becomes an empty string. Any
			// failure becomes a CMSException carrying only the stack trace.
			List<IExchangeOid> emails = new List<IExchangeOid>();
			try
			{
				ExchangeMessageInfoCollection messageInfoCollection = _exchangeClient.ListMessages(uri);

				if (messageInfoCollection == null)
				{
					_logger.Warn("Exchange message collection for " + uri + " is null...");
					return new List<IExchangeOid>(0);
				}
				
				int count = 0;
				foreach (ExchangeMessageInfo messageInfo in messageInfoCollection)
				{
					// Post-increment compares the old count, so with the default of 30, up to 31
					// entries are examined (counts 0 to 30) before the break. Skipped entries also
					// use up the allowance, and the setting is reread on every pass.
					if (count++ > CMSConfigurationSettings.GetConfigInt("cms.cc.email.maxread", 30))
						break;
					
					if (messageInfo == null || messageInfo.Subject == null)
						continue;
					
					IExchangeEmailOid email = new ExchangeEmailItem();
					email.MessageId = messageInfo.MessageId;
					email.Uri = messageInfo.UniqueUri;
					email.Subject = messageInfo.Subject;

					if (messageInfo.To == null)
					{
						_logger.Warn("ExchangeMessageInfo.To for " + messageInfo.UniqueUri + " is null...");
						email.To = string.Empty;
					}
					else
					{
						email.To = messageInfo.To.ToString();
					}
					
					if (messageInfo.From == null)
					{
						_logger.Warn("ExchangeMessageInfo.From for " + messageInfo.UniqueUri + " is null...");
						email.From = string.Empty;
					}
					else
					{
						email.From = messageInfo.From.ToString();
					}
					
					emails.Add(email);
				}
			}
			catch(Exception e)
			{
				throw new CMSException("Failed to read exchange email messages : " + e.StackTrace);
			}
			
			return emails;
		}
		
		/// <summary>
		/// Get a single email item by it's uri
		/// </summary>
		public IExchangeOid GetOid(string uri)
		{
			// Unlike GetOids, this requires a successful Connect.
			if (!_connected)
				throw new CMSException("Not connected");
			
			try
			{
				IExchangeEmailOid email = new ExchangeEmailItem();
				
				// A null message leads to a NullReferenceException on the next line, which is
				// caught and rethrown as CMSException.
				MailMessage mailMessage = _exchangeClient.FetchMessage(uri);

				email.Subject = mailMessage.Subject;
				email.Uri = uri;

				string from = mailMessage.From != null ? mailMessage.From.ToString() : String.Empty;
				
				email.From = from;
				
				string to = mailMessage.To != null ? mailMessage.To.ToString() : String.Empty;
				
				email.To = to;
				email.MessageId = mailMessage.MessageId;
				
				return email;
			}
			catch(Exception e)
			{
				throw new CMSException("Failed to fetch exchange message : " + e.StackTrace);
			}
		}
		
		/// <summary>
		/// Get a single email item by it's uri
		/// </summary>
		public object Get(string uri)
		{
			if (!_connected)
				throw new CMSException("Not connected");
			
			// Returns the library's MailMessage typed as object.
			return _exchangeClient.FetchMessage(uri);
		}
		
		/// <summary>
		/// Move an email from site to site uri
		/// </summary>
		public bool Move(string fromUri, string toUri)
		{
			if (!_connected)
				throw new CMSException("Not connected");
			
			// Returns true whenever MoveItems does not throw; client failures reach the caller.
			_exchangeClient.MoveItems(fromUri, new string[]{toUri});
			return true;
		}
		
		/// <summary>
		/// Delete a mail message from exchange mailbox
		/// </summary>
		public bool Delete(string uri)
		{
			if (!_connected)
				throw new CMSException("Not connected");
			
			// Returns true whenever the client call does not throw; failures reach the caller.
			_exchangeClient.DeleteMessage(uri);
			
			return true;
		}

		/// <summary>
		/// Returns the root uri
		/// </summary>
		public string RootUri
		{
			get
			{
				// This and the folder properties below read MailboxInfo from the client, so they
				// need Connect to have created it.
				return _exchangeClient.MailboxInfo.RootUri;
			}
		}
		
		/// <summary>
		/// Represents primary inbox
		/// </summary>
		public string InboxUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.InboxUri;
			}
		}
		
		/// <summary>
		/// Represents outbox
		/// </summary>
		public string SentItemsUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.SentItemsUri;
			}
		}
		
		/// <summary>
		/// Represents dead emails
		/// </summary>
		public string DeletedItemsUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.DeletedItemsUri;
			}
		}
		
		/// <summary>
		/// Represents tasks
		/// </summary>
		public string TasksUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.TasksUri;
			}
		}
		
		/// <summary>
		/// Represents contacts
		/// </summary>
		public string ContactsUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.ContactsUri;
			}
		}
		
		/// <summary>
		/// Represents calendar items
		/// </summary>
		public string CalendarUri
		{
			get
			{
				return _exchangeClient.MailboxInfo.CalendarUri;
			}
		}
	} // class ExchangeMailbox
} // namespace CMS.Business.Exchange
