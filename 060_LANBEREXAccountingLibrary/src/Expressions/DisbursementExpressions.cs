/*
 * Builds, at runtime, an expression tree that turns a sequence of Disbursement objects into one
 * Amount holding the sum of their Amount values and the sum of their Tax values. The single public
 * method assembles the tree from reflected Enumerable.Count and Enumerable.Sum methods and a
 * reflected two-decimal Amount constructor, then wraps it in a lambda over one parameter. Callers
 * get an Expression rather than a delegate, so they can compile it or pass it to anything that
 * accepts expression trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;

namespace LANBEREX.Accounting.Library.Expressions
{
    /// <summary>
    /// Expressions for disbursements
    /// </summary>
    public static class DisbursementExpressions
    {
        #region Public Methods

        /// <summary>
        /// Returns a lambda expression that totals disbursements.
        /// </summary>
        public static Expression<Func<IEnumerable<Disbursement>, Amount>> DisbursementSetTotal()
        {
            // The one parameter of the outer lambda. Every subexpression below reads the sequence
            // through this same ParameterExpression instance, which the final lambda binds; a new
            // parameter with the same name would be a different variable and would leave the tree
            // unbound.
            var param = Expression.Parameter(typeof (IEnumerable<Disbursement>), "disbs");
            // Tests whether the sequence is empty. Among Enumerable's methods, Single picks the
            // generic Count with exactly one IEnumerable<TSource> parameter returning int, which
            // excludes the predicate overload and LongCount; Single throws if no method or more
            // than one matches. MakeGenericMethod closes it over Disbursement. When the compiled
            // delegate is called with a null sequence, Count throws ArgumentNullException.
            var countExp = Expression.Equal(Expression.Call(typeof (Enumerable).GetMethods().Single(m => m.Name == "Count" && m.IsGenericMethodDefinition && m.IsStatic &&
                                                                                                          m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1 && m.ReturnType == typeof (int) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[]
                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                        typeof (IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0])
                                                                                                                                                                                                                                                                                                    })).MakeGenericMethod(typeof (Disbursement)), param),
                Expression.Constant(0));
            // Result for an empty sequence: the Amount constructor taking two decimals, called
            // with 0 and 0. NonPublic is included in the lookup so the constructor is found
            // whatever its accessibility. If no such constructor exists, GetConstructor returns
            // null and Expression.New throws while the tree is being built.
            var zeroExp = Expression.New(typeof (Amount).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[]
                                                                                                                {
                                                                                                                    typeof (decimal), typeof (decimal)
                                                                                                                }, null),
                Expression.Constant(new decimal(0)), Expression.Constant(new decimal(0)));
            // Parameter of the hand-built inner lambda that reads Tax; it stands for one
            // Disbursement, not the whole sequence, so it is kept separate from the outer
            // parameter.
            var taxParam = Expression.Parameter(typeof (Disbursement), "ds");
            // Result for a non-empty sequence: the same constructor called with two sums. The Sum
            // overload chosen takes IEnumerable<TSource> and Func<TSource, decimal> and returns
            // decimal, so the nullable and other numeric selector overloads are excluded. The
            // first sum uses a compiler-built lambda over Amount; the second is built by hand,
            // reading Tax through its getter and coalescing it with 0, so a disbursement with a
            // null Tax adds nothing. For example, amounts 100 and 50 with taxes 20 and null give
            // new Amount(150, 20).
            var conExp =
                Expression.New(typeof (Amount).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[]
                                                                                                      {
                                                                                                          typeof (decimal), typeof (decimal)
                                                                                                      }, null),
                               Expression.Call(typeof (Enumerable).GetMethods().Single(m => m.Name == "Sum" && m.IsGenericMethodDefinition && m.IsStatic &&
                                                                                             m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof (decimal)
                                                                                             && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[]
                                                                                                                                                             {
                                                                                                                                                                 typeof (IEnumerable<>).MakeGenericType(
                                                                                                                                                                     m.GetGenericArguments()[0]),
                                                                                                                                                                 typeof (Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof (decimal))
                                                                                                                                                             })).MakeGenericMethod(typeof (Disbursement)), param,
                                               (Expression<Func<Disbursement, decimal>>)
                                               (ds => ds.Amount)),
                               Expression.Call(typeof (Enumerable).GetMethods().Single(m => m.Name == "Sum" && m.IsGenericMethodDefinition && m.IsStatic &&
                                                                                             m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof (decimal)
                                                                                             && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[]
                                                                                                                                                             {
                                                                                                                                                                 typeof (IEnumerable<>).MakeGenericType(
                                                                                                                                                                     m.GetGenericArguments()[0]),
                                                                                                                                                                 typeof (Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof (decimal))
                                                                                                                                                             })).MakeGenericMethod(typeof (Disbursement)),
                                               new Expression[]
                                               {
                                                   param,
                                                   Expression.Lambda<Func<Disbursement, decimal>>(Expression.Coalesce(
                                                                                                      Expression.Property(taxParam,
                                                                                                                          typeof (Disbursement).GetMethod("get_Tax",
                                                                                                                                                          BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                                                                                                                                                          new Type[]
                                                                                                                                                          {
                                                                                                                                                          }, null)),
                                                                                                      Expression.Constant(new decimal(0))),
                                                                                                  taxParam)
                                               }
                                           )
                               );
            // Wraps the conditional in a lambda over the outer parameter, giving disbs.Count() ==
            // 0 ? new Amount(0, 0) : new Amount(sum of Amount, sum of Tax). Both branches have
            // type Amount, which Expression.Condition requires. An empty sequence returns the zero
            // Amount without calling Sum; once compiled, a non-empty sequence is enumerated once
            // by Count and again by each Sum.
            return Expression.Lambda<Func<IEnumerable<Disbursement>, Amount>>(Expression.Condition(countExp, zeroExp, conExp), param);
        }

        #endregion Public Methods
    }
}
