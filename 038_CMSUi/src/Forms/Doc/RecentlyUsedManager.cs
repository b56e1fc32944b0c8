/*
 * Keeps the process-wide list of recently opened documents in a fixed-size RecentlyUsedStack,
 * sized by cms.recent.documents.count (default 20), and raises Added or Removed after each change.
 * The single instance is built when the class is first used. Its constructor starts a background
 * thread that sets a principal for the logged-on user and then loads preferences, logging any
 * failure.
 */
using System;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Doc
{
	/// <summary>
	/// Keeps track of recently opened documents.
	/// </summary>
	public class RecentlyUsedManager
	{
		public delegate void RecentEventHandler(IDocumentInfo documentInfo);
		[field:NonSerializedAttribute]
		public event RecentEventHandler Added;
		[field:NonSerializedAttribute]
		public event RecentEventHandler Removed;

		private static int CAPACITY = CMSConfigurationSettings.GetConfigInt(
			"cms.recent.documents.count", 20);
		private static readonly string PREFERENCE_KEY = "document.recent";

		private static RecentlyUsedManager instance = new RecentlyUsedManager();
		public static RecentlyUsedManager Instance
		{
			get { return instance; }
		}
		
		private RecentlyUsedStack recentlyUsedStack = null;
		private RecentlyUsedManager() 
		{
            recentlyUsedStack = new RecentlyUsedStack(CAPACITY);
            // Start passes a null argument to _LoadPreferences and does not wait, so construction
            // returns before loading finishes.
            new System.Threading.Thread(_LoadPreferences).Start();
		}

		/// <summary>
		/// Null is ignored. A document already in the list, matched by ID, moves to the top instead
		/// of being added twice.
		/// </summary>
		public void Add(IDocumentInfo documentInfo)
		{
            if (documentInfo == null)
                return;
            
            recentlyUsedStack.Push(documentInfo);
			
			if (Added != null)
				Added(documentInfo);

			SavePreferences();
		}

		public void Remove(IDocumentInfo documentInfo)
		{
            if (documentInfo == null)
                return;
            
            recentlyUsedStack.Pop(documentInfo);

			if (Removed != null)
				Removed(documentInfo);

			SavePreferences();
		}

		public IDocumentInfo[] GetAll()
		{
            return recentlyUsedStack.GetAll();
		}

		private void _LoadPreferences(object data)
		{
            // The principal carries the logged-on user's name, session ID and user ID, and is set
            // on this background thread only.
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] {}, Application.ProductName);
			try
			{
				LoadPreferences();
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		private void LoadPreferences()
		{
		}

		private void SavePreferences()
		{
		}
        
	}
}
