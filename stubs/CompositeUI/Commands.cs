// Stand-in for the Composite UI Application Block (CAB): named commands. [CommandHandler] methods are joined
// to the command of their name; invokers are UI objects whose event executes the command.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }

    /// <summary>A named action: executing it calls every handler joined to it, with the command as sender.</summary>
    public class Command
    {
        private static readonly MethodInfo OnInvokerEventMethod = typeof(Command).GetMethod("OnInvokerEvent", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly string name;
        private readonly List<KeyValuePair<object, MethodInfo>> handlers = new List<KeyValuePair<object, MethodInfo>>();

        public Command(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>Executes the command whenever the invoker raises the named event (e.g. a bar item's "ItemClick").</summary>
        public void AddInvoker(object invoker, string eventName)
        {
            EventInfo eventInfo = invoker.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}.", invoker.GetType().FullName, eventName));
            }
            eventInfo.AddEventHandler(invoker, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, OnInvokerEventMethod));
        }

        public void Execute()
        {
            KeyValuePair<object, MethodInfo>[] targets;
            lock (handlers)
            {
                targets = handlers.ToArray();
            }
            foreach (KeyValuePair<object, MethodInfo> handler in targets)
            {
                BuilderStrategies.CabBuilder.Invoke(handler.Value, handler.Key, new object[] { this, EventArgs.Empty });
            }
        }

        internal void AddHandler(object target, MethodInfo method)
        {
            lock (handlers)
            {
                handlers.RemoveAll(h => ReferenceEquals(h.Key, target) && h.Value == method);
                handlers.Add(new KeyValuePair<object, MethodInfo>(target, method));
            }
        }

        internal void RemoveHandler(object target, MethodInfo method)
        {
            lock (handlers)
            {
                handlers.RemoveAll(h => ReferenceEquals(h.Key, target) && h.Value == method);
            }
        }

        private void OnInvokerEvent(object sender, EventArgs e)
        {
            Execute();
        }
    }
}
