using System;
using System.Xml;
using System.Collections.Generic;
using System.Configuration;

namespace CMS.Business.Exchange
{
	/// <summary>
	/// Config info for exchange mailboxes
	/// </summary>
	public class ExchangeMailboxConfigElement
	{
		private string _uri = String.Empty;
		private string _username = String.Empty;
		private string _password = String.Empty;
		private string _domainName = String.Empty;
		
		/// <summary>
		/// ExchangeMailboxConfigElement
		/// </summary>
		public ExchangeMailboxConfigElement(string uri, string username, string password, string domainName)
		{
			// Stored with a trailing slash so callers can append folder names. A null uri throws.
			_uri = EnsureValidUri(uri);
			_username = username;
			_password = password;
			_domainName = domainName;
		}
		
		/// <summary>
		/// Invoke any monitoring classes
		/// </summary>
		public virtual IExchangeServerMonitor ProcessConfiguration()
		{
			// virtual
			return null;
		}
		
		/// <summary>
		/// Ensure uri has "/" on suffix
		/// </summary>
		public static string EnsureValidUri(string uri)
		{
			// For example, "x" becomes "x/", and a uri that already ends in a slash is left
			// unchanged.
			if (!uri.EndsWith("/"))
				return uri.Insert(uri.Length, "/");
			
			return uri;
		}
		
		/// <summary>
		/// mailbox uri
		/// </summary>
		public string Uri
		{
			get
			{
				return _uri;
			}
		}
		
		/// <summary>
		/// mailbox username
		/// </summary>
		public string Username
		{
			get
			{
				return _username;
			}
		}
		
		/// <summary>
		/// mailbox password
		/// </summary>
		public string Password
		{
			get
			{
				return _password;
			}
		}
		
		/// <summary>
		/// domain
		/// </summary>
		public string DomainName
		{
			get
			{
				return _domainName;
			}
		}
	} // class ExchangeMailboxConfigElement
	
	/// <summary>
	/// Provides configuration between XML definitions and ExchangeMailbox and EmailMonitor objects....
	/// </summary>
	public class ExchangeMailboxConfigHandler : IConfigurationSectionHandler
	{
		// mailbox node
		protected const string MAILBOX_NODE = "mailbox";
		
		// uri attribute
		protected const string URI_ATTRIBUTE = "uri";
		
		// username
		protected const string USERNAME_ATTRIBUTE = "username";
		
		// passord
		protected const string PASSWORD_ATTRIBUTE = "password";
		
		// domain
		protected const string DOMAIN_NAME_ATTRIBUTE = "domainname";
		
		public virtual object Create(object parent, object configContext, XmlNode section)
		{
			List<ExchangeMailboxConfigElement> configs = new List<ExchangeMailboxConfigElement>();
			
			// The "//" XPath is absolute, so it matches mailbox elements anywhere in the owning
			// document, not only inside this section.
			XmlNodeList mailboxes = section.SelectNodes("//" + MAILBOX_NODE);
			foreach(XmlNode mailbox in mailboxes)
			{
				// All four attributes are required. A missing one makes the indexer return null,
				// and reading its Value throws.
				ExchangeMailboxConfigElement config = new ExchangeMailboxConfigElement(mailbox.Attributes[URI_ATTRIBUTE].Value
				                                                                       , mailbox.Attributes[USERNAME_ATTRIBUTE].Value
				                                                                       , mailbox.Attributes[PASSWORD_ATTRIBUTE].Value
				                                                                       , mailbox.Attributes[DOMAIN_NAME_ATTRIBUTE].Value);
				configs.Add(config);
			}
			
			// Returned read-only so callers cannot change the loaded list.
			return configs.AsReadOnly();
		}
	} // class ExchangeMailboxConfigHandler
} // namespace CMS.Business.Exchange
