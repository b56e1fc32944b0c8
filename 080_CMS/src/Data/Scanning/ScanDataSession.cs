/*
 * A singleton that routes scan persistence to one SQL-backed session created in its private
 * constructor. Create, update, delete and restore calls pass straight through to that session.
 * Each read instead passes its result through MakeScan, which swaps the Creator and User on every
 * returned scan for the full record loaded through UserDataSession. An ID of -1 on either side is
 * left untouched and triggers no lookup.
 */
using System.Collections;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Data.Scanning;
using CMS.Data.User;

namespace CMS.Data.Scanning
{
    public class ScanDataSession : IScanDataSession
    {
        /// <summary>
        /// Built once when the type initializes; because the constructor is private, Instance is
        /// the only way callers reach a ScanDataSession.
        /// </summary>
        private static ScanDataSession instance = new ScanDataSession();
        /// <summary>
        /// Assigned once in the constructor and never replaced, so every operation on the singleton
        /// shares this one backing session.
        /// </summary>
        private IScanDataSession innerSession = null;

        public static ScanDataSession Instance
        {
            get { return instance; }
        }

        private ScanDataSession()
        {
            innerSession = new ScanSqlDataSession();
        }


        public void Create(ref ScanInfo scanInfo)
        {
            innerSession.Create(ref scanInfo);
        }

        public void Update(ref ScanInfo scanInfo)
        {
            innerSession.Update(ref scanInfo);
        }

        public void Delete(ref ScanInfo scanInfo)
        {
            innerSession.Delete(ref scanInfo);
        }

        public void RestoreDeletedScan(ScanInfo scanInfo)
        {
            innerSession.RestoreDeletedScan(scanInfo);
        }

        public void PermanentlyDelete(ref ScanInfo scanInfo)
        {
            innerSession.PermanentlyDelete(ref scanInfo);
        }
        
        public ScanInfo FindByPrimaryKey(int id)
        {
           // A null result from the inner session is passed through unchanged, since MakeScan
           // returns null for a null scan.
           return MakeScan(innerSession.FindByPrimaryKey(id));
        }

        public ArrayList FindByCreatorID(int creatorID)
        {
            return MakeScans(innerSession.FindByCreatorID(creatorID));
        }

        public ArrayList FindByUserID(int userID)
        {
            return MakeScans(innerSession.FindByUserID(userID));
        }

        public ArrayList FindDeletedByUserID(int userID)
        {
            return MakeScans(innerSession.FindDeletedByUserID(userID));
        }

        public ArrayList FindAll()
        {
            return MakeScans(innerSession.FindAll());
        }
        

        /// <summary>
        /// Rewrites the entries in place and returns the same list object it was given. An element
        /// that is not a ScanInfo becomes null through the "as" cast and is stored back as null.
        /// </summary>
        private ArrayList MakeScans(ArrayList scans)
        {
            for (int i = 0; i < scans.Count; ++i)
            {
                scans[i] = MakeScan(scans[i] as ScanInfo);
            }

            return scans;
        }

        private ScanInfo MakeScan(ScanInfo scan)
        {
            if (scan == null)
            {
                return null;
            }

            // Creator and User must both be non-null here. An ID of -1 keeps the existing
            // placeholder object, so each scan costs zero to two separate user queries.
            if (scan.Creator.ID != -1)
            {
                scan.Creator = UserDataSession.Instance.FindByPrimaryKey(scan.Creator.ID);
            }

            if (scan.User.ID != -1)
            {
                scan.User = UserDataSession.Instance.FindByPrimaryKey(scan.User.ID);
            }

            return scan;
        }
    }
}
