/*
 * Declares storage for scan records. Delete is separate from PermanentlyDelete, and
 * RestoreDeletedScan and FindDeletedByUserID work on deleted scans. Create, Update and both
 * deletes take the record by ref.
 */
using System.Collections;
using CMS.Business.Scanning;

namespace CMS.Data.Scanning
{
	public interface IScanDataSession
	{
		void Create( ref ScanInfo scanInfo );
		void Update( ref ScanInfo scanInfo );
		void Delete( ref ScanInfo scanInfo );
		void RestoreDeletedScan(ScanInfo scanInfo);
		void PermanentlyDelete( ref ScanInfo scanInfo );
		ScanInfo FindByPrimaryKey( int id );
		ArrayList FindByCreatorID( int creatorID );
		ArrayList FindByUserID( int userID );
		ArrayList FindDeletedByUserID( int userID );
		ArrayList FindAll();
	}//End of IScanDataSession
}//End of namespace
