// Stand-in for DevExpress (DevExpress.Utils.Behaviors, DevExpress.Utils.DragDrop): behaviors attached to
// controls or views, and the drag-and-drop behavior's events. The control a behavior is attached to
// raises them while rows are dragged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Behaviors
{
    public abstract class Behavior
    {
        public object Target { get; internal set; }
        /// <summary>
        /// Nothing is hooked when a behavior is attached, so a DragDropBehavior's DragOver and
        /// DragDrop fire only when code calls RaiseDragOver or RaiseDragDrop. In DevExpress,
        /// attaching a drag-and-drop behavior makes it handle the target's own mouse and drag
        /// input.
        /// </summary>
        protected internal virtual void OnAttach() { }
        protected internal virtual void OnDetach() { }
    }

    /// <summary>Keeps the behaviors attached to each control or view.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        readonly Dictionary<object, List<Behavior>> behaviors = new Dictionary<object, List<Behavior>>();

        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }

        public void SetBehaviors(object target, Behavior[] items)
        {
            Detach(target);
            foreach (var behavior in items) Attach(target, behavior);
        }

        void Attach(object target, Behavior behavior)
        {
            List<Behavior> list;
            if (!behaviors.TryGetValue(target, out list)) behaviors[target] = list = new List<Behavior>();
            behavior.Target = target;
            list.Add(behavior);
            behavior.OnAttach();
        }

        /// <summary>Attaches a new behavior of the type, made like the first one of that type already kept.</summary>
        public void Attach<T>(object target, Action<T> setup = null) where T : Behavior
        {
            var template = behaviors.Values.SelectMany(l => l).OfType<T>().FirstOrDefault();
            var behavior = template != null ? (T)((ICloneable)template).Clone() : (T)Activator.CreateInstance(typeof(T), true);
            setup?.Invoke(behavior);
            Attach(target, behavior);
        }

        public void Detach<T>(object target) where T : Behavior
        {
            List<Behavior> list;
            if (!behaviors.TryGetValue(target, out list)) return;
            foreach (var behavior in list.OfType<T>().ToList()) { list.Remove(behavior); behavior.OnDetach(); }
        }

        public void Detach(object target)
        {
            List<Behavior> list;
            if (!behaviors.TryGetValue(target, out list)) return;
            foreach (var behavior in list) behavior.OnDetach();
            behaviors.Remove(target);
        }

        public T GetBehavior<T>(object target) where T : Behavior
        {
            List<Behavior> list;
            return behaviors.TryGetValue(target, out list) ? list.OfType<T>().FirstOrDefault() : null;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.DragDrop
{
    using DevExpress.Utils.Behaviors;

    public enum DragDropActions { None = 0, Copy = 1, Move = 2, Link = 4, All = 7 }
    public enum InsertType { None, Before, After, AsChild }

    public class DragDropEventArgs : EventArgs
    {
        public DragDropEventArgs() { }
        public DragDropEventArgs(object source, object target, object data, DragDropActions action)
        {
            Source = source; Target = target; Data = data; Action = action;
        }
        public object Source { get; protected set; }
        public object Target { get; protected set; }
        public object Data { get; protected set; }
        public DragDropActions Action { get; set; }
        public InsertType InsertType { get; set; }
        public Point Location { get; set; }
        public bool Handled { get; set; }
        public T GetData<T>() { return Data is T ? (T)Data : default(T); }
    }

    public class DragOverEventArgs : DragDropEventArgs
    {
        public DragOverEventArgs() { }
        public DragOverEventArgs(object source, object target, object data, DragDropActions action) : base(source, target, data, action) { }
        public object InsertIndicatorLocation { get; set; }
        public bool Default { get; set; } = true;
        public Cursor Cursor { get; set; }
    }

    /// <summary>The drag-and-drop events of one control or view, shared by behaviors that name it.</summary>
    public class DragDropEvents : Component
    {
        public DragDropEvents() { }
        public DragDropEvents(IContainer container) { container?.Add(this); }
        public event EventHandler<DragOverEventArgs> DragOver;
        public event EventHandler<DragDropEventArgs> DragDrop;
        internal void RaiseDragOver(object sender, DragOverEventArgs e) { DragOver?.Invoke(sender, e); }
        internal void RaiseDragDrop(object sender, DragDropEventArgs e) { DragDrop?.Invoke(sender, e); }
    }

    public class DragDropBehavior : Behavior, ICloneable
    {
        DragDropEvents events;

        public event EventHandler<DragOverEventArgs> DragOver;
        public event EventHandler<DragDropEventArgs> DragDrop;

        protected DragDropBehavior() { }

        /// <summary>A behavior of the source type that lets rows be dragged and dropped.</summary>
        public static DragDropBehavior Create(Type sourceType, bool previewVisible, bool insertIndicatorVisible, bool allowDrop, bool allowDrag, DragDropEvents events)
        {
            var behavior = typeof(DragDropBehavior).IsAssignableFrom(sourceType)
                ? (DragDropBehavior)Activator.CreateInstance(sourceType, true) : new DragDropBehavior();
            behavior.SourceType = sourceType;
            behavior.PreviewVisible = previewVisible;
            behavior.InsertIndicatorVisible = insertIndicatorVisible;
            behavior.AllowDrop = allowDrop;
            behavior.AllowDrag = allowDrag;
            behavior.events = events;
            return behavior;
        }

        public Type SourceType { get; private set; }
        public bool PreviewVisible { get; set; }
        public bool InsertIndicatorVisible { get; set; }
        public bool AllowDrop { get; set; }
        public bool AllowDrag { get; set; }

        /// <summary>Raises DragOver here and on the shared events; the attached control calls it while dragging.</summary>
        public virtual void RaiseDragOver(DragOverEventArgs e)
        {
            DragOver?.Invoke(Target, e);
            events?.RaiseDragOver(Target, e);
        }

        /// <summary>Raises DragDrop here and on the shared events; the attached control calls it on a drop.</summary>
        public virtual void RaiseDragDrop(DragDropEventArgs e)
        {
            DragDrop?.Invoke(Target, e);
            events?.RaiseDragDrop(Target, e);
        }

        public object Clone()
        {
            var copy = (DragDropBehavior)MemberwiseClone();
            copy.DragOver = null;
            copy.DragDrop = null;
            copy.Target = null;
            return copy;
        }
    }
}
