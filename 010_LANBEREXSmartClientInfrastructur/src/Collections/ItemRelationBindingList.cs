using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;

namespace LANBEREX.SmartClient.Infrastructure.Library.Collections
{
    /// <summary>
    /// Implements a binding list that also supports item relation
    /// </summary>
    public class ItemRelationBindingList<TItem> : BindingList<TItem>, IRelationList
    {
        /// <summary>
        /// Creates a new item relation binding list
        /// </summary>
        public ItemRelationBindingList() : base(){}

        /// <summary>
        /// Creates a new item relation binding list with existing set of items
        /// </summary>
        public ItemRelationBindingList(IList<TItem> list) : base(list){}

        /// <summary>
        /// Get relation count
        /// </summary>
        public virtual int RelationCount
        {
            // The count is not stored. Each read raises OnGetRelationCount again, so the handler
            // decides the value on every call. Without a handler or an override, the getter
            // throws.
            get
            {
                if (OnGetRelationCount != null)
                {
                    // A new args object starts at zero, so a handler that leaves RelationCount
                    // unset reports no relations.
                    RelationCountEventArgs e = new RelationCountEventArgs();
                    OnGetRelationCount(this, e);
                    return e.RelationCount;
                }
                else
                {
                    throw new NotImplementedException("You must either override this method, or handle the corresponding event.");
                }
            }
        }

        /// <summary>
        /// Indicates the row is empty or not
        /// </summary>
        /// <param name="index">Index of current item</param>
        /// <param name="relationIndex">Index of current relation</param>
        /// <returns>the row is empty or not</returns>
        public virtual bool IsMasterRowEmpty(int index, int relationIndex)
        {
            // With several handlers attached, all of them run on the same args and the last one to
            // set the result wins. The same holds for the other three members.
            if (OnGetIsMasterRowEmpty != null)
            {
                IsMasterRowEmptyEventArgs e = new IsMasterRowEmptyEventArgs(index, relationIndex);
                OnGetIsMasterRowEmpty(this, e);
                return e.IsMasterRowEmpty;
            }
            else
            {
                throw new NotImplementedException("You must either override this method, or handle the corresponding event.");
            }
        }

        /// <summary>
        /// Get detail grid's data list
        /// </summary>
        /// <param name="index">Index of current item</param>
        /// <param name="relationIndex">Index of current relation</param>
        /// <returns>detail grid's data list</returns>
        public virtual IList GetDetailList(int index, int relationIndex)
        {
            if (OnGetDetailList != null)
            {
                // DetailList stays null if no handler sets it, and that null is returned as is.
                GetDetailListEventArgs e = new GetDetailListEventArgs(index, relationIndex);
                OnGetDetailList(this, e);
                return e.DetailList;
            }
            else
            {
                throw new NotImplementedException("You must either override this method, or handle the corresponding event.");
            }
        }

        /// <summary>
        /// Get relation name
        /// </summary>
        /// <param name="index">Index of current item</param>
        /// <param name="relationIndex">Index of current relation</param>
        /// <returns>relation name</returns>
        public virtual string GetRelationName(int index, int relationIndex)
        {
            if (OnGetRelationName != null)
            {
                // RelationName stays null if no handler sets it.
                GetRelationNameEventArgs e = new GetRelationNameEventArgs(index, relationIndex);
                OnGetRelationName(this, e);
                return e.RelationName;
            }
            else
            {
                throw new NotImplementedException("You must either override this method, or handle the corresponding event.");
            }
        }

        /// <summary>
        /// These events are the alternative to overriding the four virtual members. Each member
        /// raises only its own event, so every member used needs either a handler or an override.
        /// </summary>
        public event EventHandler<RelationCountEventArgs> OnGetRelationCount;

        public event EventHandler<GetDetailListEventArgs> OnGetDetailList;

        public event EventHandler<GetRelationNameEventArgs> OnGetRelationName;

        public event EventHandler<IsMasterRowEmptyEventArgs> OnGetIsMasterRowEmpty;
    }

    /// <summary>
    /// Created once per query. Index and RelationIndex are set by the list, and the handler only
    /// writes the result.
    /// </summary>
    public class IsMasterRowEmptyEventArgs : EventArgs
    {
        public IsMasterRowEmptyEventArgs(int index, int relationIndex)
        {
            Index = index;
            RelationIndex = relationIndex;
        }

        /// <summary>
        /// Get
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// Get
        /// </summary>
        public int RelationIndex { get; private set; }

        /// <summary>
        /// Defaults to false, so untouched args report the master row as not empty.
        /// </summary>
        public bool IsMasterRowEmpty { get; set; }
    }

    public class GetDetailListEventArgs : EventArgs
    {
        public GetDetailListEventArgs(int index, int relationIndex)
        {
            Index = index;
            RelationIndex = relationIndex;
        }
        /// <summary>
        /// Get
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// Get
        /// </summary>
        public int RelationIndex { get; private set; }

        public IList DetailList { get; set; }
    }

    public class GetRelationNameEventArgs : EventArgs
    {
        public GetRelationNameEventArgs(int index, int relationIndex)
        {
            Index = index;
            RelationIndex = relationIndex;
        }

        /// <summary>
        /// Get
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Get
        /// </summary>
        public int RelationIndex { get; private set; }

        public string RelationName { get; set; }
    }

    /// <summary>
    /// Carries no row or relation index, so one count applies to every row of the list.
    /// </summary>
    public class RelationCountEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to zero.
        /// </summary>
        public int RelationCount { get; set; }
    }
}
