/*
 * Combine keeps the left lambda's parameter and rewrites the right lambda's body so that its
 * parameter becomes that one. It then wraps the merged bodies in a new lambda and leaves both
 * inputs unchanged.
 */
using System;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Builds query predicates step by step: start from True or False and combine with And / Or.
    /// The combined expression uses one parameter, so query providers can translate it.
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>()
        {
            return item => true;
        }

        public static Expression<Func<T, bool>> False<T>()
        {
            return item => false;
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // AndAlso and OrElse short-circuit: with True<T>() as the seed, And(x => x.Active)
            // yields item => true && item.Active.
            return Combine(left, right, Expression.AndAlso);
        }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            return Combine(left, right, Expression.OrElse);
        }

        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right, Func<Expression, Expression, BinaryExpression> merge)
        {
            var parameter = left.Parameters[0];
            // Without this rewrite the right body would still refer to its own parameter, which
            // the new lambda doesn't declare, and compiling or translating it would fail.
            var rightBody = new ParameterReplacer(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(merge(left.Body, rightBody), parameter);
        }

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Matched by reference, so only the right lambda's own parameter is swapped and
                // any other parameter is left as it is.
                return node == this.from ? this.to : base.VisitParameter(node);
            }
        }
    }
}
