/*
 * Declares storage for client history entries: adding one, deleting all entries for a client or
 * for a user, and finding entries by client, by user, by user within a date range, or by history
 * id.
 */
using CMS.Business.User;
using System;
using System.Collections;
using CMS.Business.Client;

namespace CMS.Data.Client
{
	public interface IClientHistoryDataSession
	{
		void Create( IClientHistoryInfo clientHistory );

		void Delete( IClientInfo clientInfo );
		void Delete( IUserInfo userInfo );

		ArrayList FindByClientID( int clientID );
		ArrayList FindByUserID(int userID);
		ArrayList FindByUserID(int userID, DateTime from, DateTime to);
		IClientHistoryInfo FindByHistoryId(int historyId);
	}
}
