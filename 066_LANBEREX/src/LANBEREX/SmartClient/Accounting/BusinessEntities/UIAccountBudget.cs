/*
 * Adds an editable nullable Value on top of an AccountBudgetDecorator. This lets a bound cell stay
 * empty while the wrapped budget still receives a number. Equality and hashing follow the wrapped
 * AccountBudget, not this wrapper.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class UIAccountBudget : AccountBudgetDecorator
    {
        /// <summary>
        /// Keeps null distinct from zero for the UI; the base value can only take the coalesced
        /// number.
        /// </summary>
        private decimal? _editValue;

        public UIAccountBudget(AccountBudget inner) : base(inner)
        {
        }

        protected override void OnDecorate(AccountBudget inner)
        {
            base.OnDecorate(inner);
            // Seeds the edit value from the wrapped budget once, at decoration time.
            _editValue = inner.Value;
        }

        public decimal? Value
        {
            get
            {
                return _editValue;
            }

            set
            {
                _editValue = value;
                // Example: setting null leaves this property reading null but writes 0 to
                // base.Value. Setting 25 writes 25 to both.
                base.Value = value ?? 0;
            }
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Two wrappers are equal when their wrapped budgets are equal, which keeps this
            // consistent with GetHashCode below.
            return obj is UIAccountBudget ? Inner.Equals(((UIAccountBudget)obj).Inner) : false;
        }

        public override int GetHashCode()
        {
            return Inner.GetHashCode();
        }
    }
}
