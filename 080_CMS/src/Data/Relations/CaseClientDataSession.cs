/*
 * Process-wide wrapper around a CaseClientSqlDataSession that links cases to clients and keeps
 * data errors from reaching callers. Each member forwards to the inner session and, on any
 * exception, logs it and returns a fallback: null from Create, nothing from the Delete overloads,
 * an empty ArrayList from the finders and -1 from GetCaseCount. FindByCaseID also resolves each
 * relation to a client through ClientMgmtSession.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	/// <summary>
	/// Summary description for CaseClientDataSession.
	/// </summary>
	public class CaseClientDataSession : ICaseClientDataSession 
	{
		
		/// <summary>
		/// Built during type initialization, which also creates the inner SQL session; the private
		/// constructor keeps this the only instance.
		/// </summary>
		private static CaseClientDataSession instance = new CaseClientDataSession();

		public static CaseClientDataSession Instance {
			get { 
				return instance; 
			}
		}

		private ICaseClientDataSession innerSession = null;

		private CaseClientDataSession() 
		{
			innerSession = new CaseClientSqlDataSession();
		}
		#region ICaseClientDataSession Members

		/// <summary>
		/// Null means the insert failed and was logged; callers cannot see the cause.
		/// </summary>
		public CaseClientRelationInfo Create(int caseID, int clientID, string constraint )
		{
			try 
			{
				return innerSession.Create(caseID, clientID, constraint);
			} 
			catch (System.ApplicationException e)
			{
				CMSLogger.Logger.Error(string.Format ("LOCK Problem Encountered for at {0}", e.StackTrace), e);
				return null;
				
			} 
			catch (Exception e) 
			{
				CMSLogger.Logger.Error(string.Format ("General Problem Encountered at {0}", e.StackTrace), e);
				return null;
			}
		}



		/// <summary>
		/// Errors are logged and not rethrown, so a caller gets no signal when nothing was deleted.
		/// </summary>
		public void Delete(int caseID, int clientID)
		{
			try 
			{
				innerSession.Delete(caseID, clientID);
			} 
			catch (System.ApplicationException e)
			{
				CMSLogger.Logger.Error(string.Format ("LOCK Problem Encountered for at {0}", e.StackTrace), e);
				
			} 
			catch (Exception e) 
			{
				CMSLogger.Logger.Error(string.Format ("General Problem Encountered at {0}", e.StackTrace), e);
			}
		}

		public void Delete(int caseID, string constraint)
		{
			try 
			{
				innerSession.Delete(caseID, constraint);
			} 
			catch (System.ApplicationException e)
			{
				CMSLogger.Logger.Error(string.Format ("LOCK Problem Encountered for at {0}", e.StackTrace), e);
				
			} 
			catch (Exception e) 
			{
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", e.StackTrace), e);
			}
		}

		/// <summary>
		/// Turns case-client relations into client objects. Relations whose client lookup returns
		/// null are skipped, so the result can be shorter than the relation list, e.g. three
		/// relations with one missing client yield two IClientInfo objects.
		/// </summary>
		public ArrayList FindByCaseID(int caseID, string constraint)
		{
			try 
			{
				ArrayList caseClients = innerSession.FindByCaseID(caseID, constraint);
                // The relation count sets only the initial capacity; skipped clients leave the
                // list shorter.
                ArrayList clients = new ArrayList(caseClients.Count);
                foreach (CaseClientRelationInfo relationInfo in caseClients)
                {
                    IClientInfo clientInfo = ClientMgmtSession.Session.GetClientByID(
                        relationInfo.ClientID);

                    if (clientInfo == null )
                        continue;

                    clients.Add(clientInfo);
                }

                return clients;
			} 
			catch (System.ApplicationException e)
			{
				CMSLogger.Logger.Error(string.Format ("LOCK Problem Encountered for at {0}", e.StackTrace), e);
			} 
			catch (Exception e) 
			{
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", e.StackTrace), e);
			}

            // Reached only after an exception, so callers get the same empty list as for a case
            // with no clients.
            return new ArrayList();
		}

        /// <summary>
        /// Returns the inner session's list unchanged, without the client lookup that FindByCaseID
        /// performs.
        /// </summary>
        public ArrayList FindByClientID(int clientID)
        {
            try
            {
                return innerSession.FindByClientID(clientID);
            }
            catch (System.ApplicationException e)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", e.StackTrace), e);
            }

            return new ArrayList();
        }

        /// <summary>
        /// Gets the number of cases that a client has.
        /// </summary>
        public int GetCaseCount(int clientID)
        {
            try
            {
                return innerSession.GetCaseCount(clientID);
            }
            catch (System.ApplicationException e)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", e.StackTrace), e);
            }

            // -1 separates a failed count from a client with zero cases.
            return -1;
        }

		#endregion
	}
}
