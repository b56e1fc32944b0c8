/*
 * Ties methods marked with ActionAttribute to the action catalog service found in the builder's
 * locator. BuildUp scans the built object's instance methods, public and non-public, and registers
 * a delegate bound to that object under each attribute's action name. TearDown scans the same way
 * and removes each name. Both then pass on to the next strategy, and both leave the catalog alone
 * when none is registered.
 */
using System;
using System.Reflection;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Library.BuilderStrategies
{
    /// <summary>
    /// Registers the [Action] methods of each object built as the implementations of their actions in the action
    /// catalog, and removes them when the object is torn down.
    /// </summary>
    public class ActionStrategy : BuilderStrategy
    {
        /// <summary>
        /// Static methods are never scanned; non-public ones are, so an [Action] method may be
        /// private.
        /// </summary>
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            IActionCatalogService catalog = Catalog(context);
            if (catalog != null && existing != null)
            {
                foreach (MethodInfo method in existing.GetType().GetMethods(Methods))
                {
                    foreach (ActionAttribute action in method.GetCustomAttributes(typeof(ActionAttribute), true))
                    {
                        // CreateDelegate throws when the method's signature doesn't fit
                        // ActionDelegate, which stops this object's build; a method with two
                        // ActionAttributes is registered under both names.
                        catalog.RegisterActionImplementation(action.ActionName, (ActionDelegate)Delegate.CreateDelegate(typeof(ActionDelegate), existing, method));
                    }
                }
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        public override object TearDown(IBuilderContext context, object item)
        {
            IActionCatalogService catalog = Catalog(context);
            if (catalog != null)
            {
                foreach (MethodInfo method in item.GetType().GetMethods(Methods))
                {
                    foreach (ActionAttribute action in method.GetCustomAttributes(typeof(ActionAttribute), true))
                    {
                        catalog.RemoveActionImplementation(action.ActionName);
                    }
                }
            }
            return base.TearDown(context, item);
        }

        private static IActionCatalogService Catalog(IBuilderContext context)
        {
            // Looks the catalog up by its interface type with a null id; both callers treat a null
            // result as "no catalog".
            return context.Locator.Get<IActionCatalogService>(new DependencyResolutionLocatorKey(typeof(IActionCatalogService), null));
        }
    }
}
