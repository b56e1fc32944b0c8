// Stand-in for the Composite UI Application Block (CAB): the build strategies that inject dependencies
// ([ServiceDependency], [CreateNew], [InjectionConstructor]) and join [EventSubscription] and
// [CommandHandler] methods, and the locator through which strategies find the WorkItem.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.BuilderStrategies
{
    /// <summary>Hands strategies the WorkItem that builds (key type WorkItem) and its services (key type of the service).</summary>
    internal sealed class WorkItemLocator : IReadableLocator
    {
        private readonly WorkItem workItem;

        public WorkItemLocator(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public object Get(object key)
        {
            DependencyResolutionLocatorKey locatorKey = key as DependencyResolutionLocatorKey;
            Type type = locatorKey != null ? locatorKey.Type : key as Type;
            if (type == null)
            {
                return null;
            }
            if (locatorKey != null && locatorKey.ID != null && !typeof(WorkItem).IsAssignableFrom(type))
            {
                return workItem.Items.Get(locatorKey.ID);
            }
            return CabBuilder.Resolve(workItem, type, false);
        }

        public TItem Get<TItem>(object key)
        {
            object item = Get(key);
            return item is TItem ? (TItem)item : default(TItem);
        }
    }

    /// <summary>The default builder of a CAB application and the injection rules its strategies share.</summary>
    internal static class CabBuilder
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Builder CreateDefault()
        {
            Builder builder = new Builder();
            builder.Strategies.AddNew<CreationStrategy>(BuilderStage.Creation);
            builder.Strategies.AddNew<DependencyInjectionStrategy>(BuilderStage.Initialization);
            builder.Strategies.AddNew<EventBrokerStrategy>(BuilderStage.Initialization);
            builder.Strategies.AddNew<CommandStrategy>(BuilderStage.Initialization);
            builder.Strategies.AddNew<BuilderAwareStrategy>(BuilderStage.PostInitialization);
            return builder;
        }

        public static WorkItem GetWorkItem(IBuilderContext context)
        {
            return context.Locator.Get<WorkItem>(new DependencyResolutionLocatorKey(typeof(WorkItem), null));
        }

        /// <summary>
        /// A dependency of the given type: for a WorkItem type, the nearest WorkItem of that type from the builder's
        /// WorkItem up; else the service registered under the type.
        /// </summary>
        public static object Resolve(WorkItem workItem, Type type, bool required)
        {
            object found = null;
            if (typeof(WorkItem).IsAssignableFrom(type))
            {
                for (WorkItem current = workItem; current != null && found == null; current = current.Parent)
                {
                    if (type.IsInstanceOfType(current))
                    {
                        found = current;
                    }
                }
            }
            else
            {
                found = workItem.Services.Get(type);
            }
            if (found == null && required)
            {
                throw new InvalidOperationException(string.Format("No service of type {0} was found for a [ServiceDependency].", type.FullName));
            }
            return found;
        }

        /// <summary>Creates an object through its [InjectionConstructor] (or its only, or parameterless, constructor).</summary>
        public static object Create(WorkItem workItem, Type type)
        {
            ConstructorInfo constructor = SelectConstructor(type);
            ParameterInfo[] parameters = constructor.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                ParameterInfo parameter = parameters[i];
                if (parameter.IsDefined(typeof(CreateNewAttribute), false))
                {
                    arguments[i] = workItem.Items.AddNew(parameter.ParameterType);
                }
                else
                {
                    arguments[i] = Resolve(workItem, parameter.ParameterType, parameter.IsDefined(typeof(ServiceDependencyAttribute), false));
                }
            }
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static ConstructorInfo SelectConstructor(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            foreach (ConstructorInfo constructor in constructors)
            {
                if (constructor.IsDefined(typeof(InjectionConstructorAttribute), false))
                {
                    return constructor;
                }
            }
            if (constructors.Length == 1)
            {
                return constructors[0];
            }
            ConstructorInfo parameterless = type.GetConstructor(Type.EmptyTypes);
            if (parameterless == null)
            {
                throw new InvalidOperationException(string.Format("{0} has no constructor the builder can choose; mark one with [InjectionConstructor].", type.FullName));
            }
            return parameterless;
        }

        /// <summary>The methods carrying an attribute, searched through the whole class hierarchy.</summary>
        public static IEnumerable<KeyValuePair<MethodInfo, TAttribute>> MethodsWith<TAttribute>(Type type) where TAttribute : Attribute
        {
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(InstanceMembers))
                {
                    foreach (TAttribute attribute in method.GetCustomAttributes(typeof(TAttribute), false))
                    {
                        yield return new KeyValuePair<MethodInfo, TAttribute>(method, attribute);
                    }
                }
            }
        }

        public static object Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    /// <summary>Creates the object when the build was not handed an existing one.</summary>
    public class CreationStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            if (existing == null)
            {
                existing = CabBuilder.Create(CabBuilder.GetWorkItem(context), typeToBuild);
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    /// <summary>Sets [ServiceDependency] properties and fields, then [CreateNew] properties.</summary>
    public class DependencyInjectionStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = CabBuilder.GetWorkItem(context);
            Type type = existing.GetType();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (Attribute.IsDefined(field, typeof(ServiceDependencyAttribute), true))
                {
                    field.SetValue(existing, CabBuilder.Resolve(workItem, field.FieldType, true));
                }
            }
            List<PropertyInfo> createNew = new List<PropertyInfo>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (Attribute.IsDefined(property, typeof(ServiceDependencyAttribute), true))
                {
                    SetProperty(property, existing, CabBuilder.Resolve(workItem, property.PropertyType, true));
                }
                else if (Attribute.IsDefined(property, typeof(CreateNewAttribute), true))
                {
                    createNew.Add(property);
                }
            }
            foreach (PropertyInfo property in createNew)
            {
                SetProperty(property, existing, workItem.Items.AddNew(property.PropertyType));
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        private static void SetProperty(PropertyInfo property, object target, object value)
        {
            CabBuilder.Invoke(property.GetSetMethod(true), target, new[] { value });
        }
    }

    /// <summary>Subscribes [EventSubscription] methods to their topics for the WorkItem that builds; unsubscribes on tear-down.</summary>
    public class EventBrokerStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = CabBuilder.GetWorkItem(context);
            foreach (KeyValuePair<MethodInfo, EventSubscriptionAttribute> pair in CabBuilder.MethodsWith<EventSubscriptionAttribute>(existing.GetType()))
            {
                workItem.EventTopics[pair.Value.Topic].AddSubscription(existing, pair.Key, workItem, pair.Value.Thread);
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        public override object TearDown(IBuilderContext context, object item)
        {
            WorkItem workItem = CabBuilder.GetWorkItem(context);
            foreach (KeyValuePair<MethodInfo, EventSubscriptionAttribute> pair in CabBuilder.MethodsWith<EventSubscriptionAttribute>(item.GetType()))
            {
                if (workItem.EventTopics.Contains(pair.Value.Topic))
                {
                    workItem.EventTopics[pair.Value.Topic].RemoveSubscription(item, pair.Key.Name);
                }
            }
            return base.TearDown(context, item);
        }
    }

    /// <summary>Joins [CommandHandler] methods to the named commands; removes them on tear-down.</summary>
    public class CommandStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            WorkItem workItem = CabBuilder.GetWorkItem(context);
            foreach (KeyValuePair<MethodInfo, CommandHandlerAttribute> pair in CabBuilder.MethodsWith<CommandHandlerAttribute>(existing.GetType()))
            {
                workItem.Commands[pair.Value.CommandName].AddHandler(existing, pair.Key);
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        public override object TearDown(IBuilderContext context, object item)
        {
            WorkItem workItem = CabBuilder.GetWorkItem(context);
            foreach (KeyValuePair<MethodInfo, CommandHandlerAttribute> pair in CabBuilder.MethodsWith<CommandHandlerAttribute>(item.GetType()))
            {
                Command command = workItem.Commands.Get(pair.Value.CommandName);
                if (command != null)
                {
                    command.RemoveHandler(item, pair.Key);
                }
            }
            return base.TearDown(context, item);
        }
    }

    /// <summary>Tells IBuilderAware objects that their build is complete, or that they are torn down.</summary>
    public class BuilderAwareStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            IBuilderAware aware = existing as IBuilderAware;
            if (aware != null)
            {
                aware.OnBuiltUp(idToBuild);
            }
            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        public override object TearDown(IBuilderContext context, object item)
        {
            IBuilderAware aware = item as IBuilderAware;
            if (aware != null)
            {
                aware.OnTearingDown();
            }
            return base.TearDown(context, item);
        }
    }
}
