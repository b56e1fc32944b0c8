/*
 * Wraps a cost centre for display and lists, where it shows as its name and sorts by name.
 * Equality and hashing use the cost centre ID once it is non-zero; unsaved items with ID 0 fall
 * back to the base implementation.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UICostCentre : CostCentreDecorator, IComparable
    {
        public UICostCentre(CostCentre inner)
            : base(inner)
        {
        }

        public long CostCentreID
        {
            get { return Inner.CostCenterID; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            if (obj is UICostCentre == false)
            {
                return false;
            }
            else if (obj == null)
            {
                return false;
            }
            else if (this.CostCentreID != 0)
            {
                return ((UICostCentre)obj).CostCentreID == this.CostCentreID;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Uses the same ID rule as Equals, so equal saved cost centres hash to the same
            // bucket.
            if (this.CostCentreID != 0)
            {
                return this.CostCentreID.GetHashCode();
            }
            else
            {
                return base.GetHashCode();
            }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Sorts by Name alone; null comes first because it compares as smaller.
            return base.Name.CompareTo(((UICostCentre)obj).Name);
        }

        #endregion
    }
}
