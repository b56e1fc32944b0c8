using CMS.Ui.Forms.OldListView;
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Config;

namespace CMS.Ui.Dictation.TreeListView
{
    /// <summary>
    /// Provides the Comparer for the DictationTreeListView
    /// </summary>
    public class DictationTreeListNodeComparer : ITreeListViewComparer, IComparer
    {
        private SortOrder sortOrder = SortOrder.Ascending;
        private int column = -1;

        private Type userType = typeof(UserTreeListNode);
        private Type dictationType = typeof(DictationTreeListNode);

		#region Constructor

		/// <summary>
        /// Constructor
        /// </summary>
        public DictationTreeListNodeComparer()
        {
        }

		#endregion

		#region Properties

		/// <summary>
		/// Sort order
		/// </summary>
		public SortOrder Sorting
        {
            get { return this.sortOrder; }
            set { this.sortOrder = value; }
        }

		/// <summary>
		/// Column to sort on
		/// </summary>
		public int Column
        {
            get { return this.column; }
            set { this.column = value; }
        }

		#endregion

		#region Methods
		/// <summary>
		/// Performs a case insensitive comparison of two
		/// objects of the same type and returns a value
		/// indicating whether one is less than, equal to,
		/// or greater than the other.
		/// </summary>
		/// <param name="x">First object to compare</param>
		/// <param name="y">Second object to compare</param>
		/// <returns>Signed number indicating the relative values of this and value.</returns>
		public int Compare(object x, object y)
        {
            Type xType = x.GetType();
            Type yType = y.GetType();
            // Starts at 1 so that a pair of any other node types sorts x after y.
            int result = 1;

            // Users sort before dictations and ignore the Sorting direction; only two dictations
            // are compared by column and then flipped for descending.
            if (xType == userType && yType == userType)
            {
                return this.CompareUsers(x, y);
            }
            else if (xType == dictationType && yType == dictationType)
            {
                result = this.CompareDictations(x, y);
			}
            else if (xType == userType && yType == dictationType)
            {
				return -1;
			}
            else if (xType == dictationType && yType == userType)
            {
				return 1;
			}

            if (this.Sorting == SortOrder.Descending)
            {
                result *= -1;
			}

			return result;
		}
		#endregion

		#region Private Methods

		private int CompareUsers(object x, object y)
        {
            UserTreeListNode x2 = x as UserTreeListNode;
			UserTreeListNode y2 = y as UserTreeListNode;

            // The logged on user is placed apart from the other users whichever operand it is,
            // so the result does not depend on the order of the pair.
            if (y2.User.ID == Authentication.Instance.LoggedOnUser.ID && x2.User.ID != Authentication.Instance.LoggedOnUser.ID)
            {
                return 1;
			}

            if (x2.User.ID == Authentication.Instance.LoggedOnUser.ID && y2.User.ID != Authentication.Instance.LoggedOnUser.ID)
            {
                return -1;
			}

            return x2.User.Name.CompareTo(y2.User.Name);
        }

		private int CompareDictations(object x, object y)
        {
            DictationTreeListNode x2 = x as DictationTreeListNode;
            DictationTreeListNode y2 = y as DictationTreeListNode;

            // Column numbers here are list columns, one more than the SubItems index in
            // DictationTreeListNode: column 1 is priority (SubItems[0]) and column 5 is status.
            if(this.column == 0)
            {
                return x2.Dictation.Name.CompareTo(y2.Dictation.Name);
            }
            else if (this.column == 1)
            {
                // Equal priorities fall back to name only when cms.dictation.sort.secondary is
                // set; it defaults to off.
                if (x2.Dictation.Priority == y2.Dictation.Priority && CMSConfigurationSettings.GetConfigBoolean("cms.dictation.sort.secondary", false))
                {
					return x2.Dictation.Name.CompareTo(y2.Dictation.Name);
				}

				return x2.Dictation.Priority.CompareTo(y2.Dictation.Priority);
			}
            else if (this.column == 2)
            {
                return x2.Dictation.Length.CompareTo(y2.Dictation.Length);
            }
            else if (this.column == 3)
            {
                return x2.Dictation.Creator.Name.CompareTo(y2.Dictation.Creator.Name);
            }
            else if (this.column == 4)
            {
				long xTicks = x2.Dictation.Created.Ticks;
				long yTicks = y2.Dictation.Created.Ticks;

				// Equal creation times are broken by ID, so dictations created in the same tick
				// keep a stable order.
				if (xTicks == yTicks)
                {
					return x2.Dictation.ID.CompareTo(y2.Dictation.ID);
                }

				return xTicks.CompareTo(yTicks);
			}
            else if (this.column == 5)
            {
                return x2.Dictation.Status.CompareTo(y2.Dictation.Status);
            }

            // Any other column, including the initial -1, reports the pair as equal.
            return 0;
        }
        #endregion
    }
}
