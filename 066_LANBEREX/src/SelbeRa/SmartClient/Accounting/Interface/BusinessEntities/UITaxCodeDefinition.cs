/*
 * Wraps a TaxCodeDefinition so that changing either expression resets TaxRate to zero. Validation
 * checks that each expression parses with System.Linq.Dynamic.Core as a lambda from decimal to
 * decimal, and that the two are set together or not at all.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System;
using System.Linq.Dynamic.Core;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UITaxCodeDefinition : TaxCodeDefinitionDecorator
    {
        public UITaxCodeDefinition(TaxCodeDefinition inner)
            : base(inner)
        {
        }

        public override string Expression
        {
            get { return base.Expression; }
            set
            {
                // Assigning the same text again leaves TaxRate alone; only a real change zeroes it
                // before the new expression is stored.
                if (base.Expression != value)
                {
                    TaxRate = 0;
                    base.Expression = value;
                }
            }
        }

        public override string InverseExpression
        {
            get { return base.InverseExpression; }
            set
            {
                if (base.InverseExpression != value)
                {
                    TaxRate = 0;
                    base.InverseExpression = value;
                }
            }
        }

        protected override bool OnValidate()
        {
            // Errors from an earlier run are cleared first, so only problems found now remain.
            ClearErrors();
            bool ret = base.OnValidate();

            if (!String.IsNullOrEmpty(Expression))
            {
                try
                {
                    // The expression is parsed only to test it, as a lambda taking one decimal and
                    // returning one; any exception marks it invalid.
                    DynamicExpressionParser.ParseLambda<Decimal, Decimal>(ParsingConfig.Default, false, Expression);
                }
                catch
                {
                    ret = false;
                    SetPropertyError("Expression", "Expression is invalid");
                }
            }
            if (!String.IsNullOrEmpty(InverseExpression))
            {
                try
                {
                    DynamicExpressionParser.ParseLambda<Decimal, Decimal>(ParsingConfig.Default, false, InverseExpression);
                }
                catch
                {
                    ret = false;
                    SetPropertyError("InverseExpression", "Inverse expression is invalid");
                }
            }
            // XOR is true when exactly one is empty: Expression set with InverseExpression empty
            // fails, and both empty passes.
            if (String.IsNullOrEmpty(Expression) ^ String.IsNullOrEmpty(InverseExpression))
            {
                SetPropertyError("Expression", "Expression and inverse expression must be both set or both not set.");
                ret = false;
            }

            return ret;
        }

    }
}
