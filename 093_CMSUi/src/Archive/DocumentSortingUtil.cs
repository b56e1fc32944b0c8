using System;
using CMS.Business.Util;
using CMS.Ui.User;

namespace CMS.Ui.Archive
{
    /// <summary>
    /// The orders of the document explorers' columns: names, versions and texts in natural order
    /// ("a2" before "a10", case ignored), owners by their users' friendly names (no owner last),
    /// the rest by value.
    /// </summary>
    public static class DocumentSortingUtil
    {
        public static int Compare(string x, string y)
        {
            return NaturalSortUtil.Compare(x, y);
        }

        public static int CompareDocumentsByName(string x, string y)
        {
            return NaturalSortUtil.Compare(x, y);
        }

        public static int CompareDocumentsByVersion(string x, string y)
        {
            return NaturalSortUtil.Compare(x, y);
        }

        public static int CompareDocumentsByDate(DateTime x, DateTime y)
        {
            return x.CompareTo(y);
        }

        public static int CompareDocumentsByOwner(int x, int y)
        {
            return x == y ? 0 : NaturalSortUtil.Compare(OwnerName(x), OwnerName(y));
        }

        public static int CompareDocumentsByStatus(int x, int y)
        {
            return x.CompareTo(y);
        }

        public static int CompareDocumentsBySize(long x, long y)
        {
            return x.CompareTo(y);
        }

        public static int CompareDocumentsByInt32(int x, int y)
        {
            return x.CompareTo(y);
        }

        private static string OwnerName(int userId)
        {
            if (userId == InfoBase.INVALID_ID)
            {
                return "\uffff";
            }
            var user = UserSessionProxy.Instance.GetUserByID(userId);
            return user == null || string.IsNullOrWhiteSpace(user.FriendlyName) ? "\uffff" : user.FriendlyName;
        }
    }
}
