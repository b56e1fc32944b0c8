/*
 * Wraps a label so it displays as its name and sorts by name. LabelID exposes the inner label's
 * ID.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UILabel : LabelDecorator, IComparable
    {
        public UILabel (Label inner)
            : base(inner)
        {
        }

        public long LabelID
        {
            get { return Inner.LabelID; }
        }

        public override string ToString()
        {
            return Name;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Compares by Name only; a null argument sorts first, because this instance compares
            // as greater.
            return Name.CompareTo(((UILabel)obj).Name);
        }

        #endregion
    }
}
