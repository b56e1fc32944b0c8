// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): the settings and events of an editor.
// A standalone editor keeps its own item (Properties); grids and bars keep items to make in-place
// editors from (CreateEditor), which copy the settings and share the event handlers.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        static readonly object editValueChanged = new object(), editValueChanging = new object(), customDisplayText = new object(),
            formatEditValue = new object(), parseEditValue = new object(), click = new object(), doubleClick = new object(),
            keyDown = new object(), keyUp = new object(), keyPress = new object(), enter = new object(), leave = new object(),
            validating = new object(), mouseDown = new object(), mouseUp = new object(), mouseMove = new object(),
            mouseWheel = new object(), mouseEnter = new object(), mouseLeave = new object(), propertiesChanged = new object();

        /// <summary>The delay, in milliseconds, of a buffered EditValueChanged where an item sets none.</summary>
        public static int EditValueChangedFiringDelay = 500;

        readonly AppearanceObject appearance = new AppearanceObject(), appearanceDisabled = new AppearanceObject(),
            appearanceFocused = new AppearanceObject(), appearanceReadOnly = new AppearanceObject();
        readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
        readonly UserLookAndFeel lookAndFeel;
        bool readOnly, autoHeight = true, allowFocused = true;
        string nullText = string.Empty;
        BorderStyles borderStyle;
        int initCount, updateCount;

        public RepositoryItem()
        {
            lookAndFeel = new UserLookAndFeel(this);
            EventHandler changed = (s, e) => OnPropertiesChanged();
            appearance.Changed += changed;
            appearanceReadOnly.Changed += changed;
            appearanceDisabled.Changed += changed;
            displayFormat.Changed += changed;
            editFormat.Changed += changed;
        }

        public virtual string EditorTypeName { get { return "BaseEdit"; } }
        /// <summary>The editor that shows this item, for a standalone editor or an in-place editor.</summary>
        public BaseEdit OwnerEdit { get; private set; }
        internal void SetOwnerEdit(BaseEdit edit) { OwnerEdit = edit; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool IsLoading { get { return initCount > 0; } }

        public bool ReadOnly { get { return readOnly; } set { if (readOnly == value) return; readOnly = value; OnPropertiesChanged(); } }
        public virtual bool AutoHeight { get { return autoHeight; } set { autoHeight = value; OnPropertiesChanged(); } }
        public bool AllowFocused { get { return allowFocused; } set { allowFocused = value; OnPropertiesChanged(); } }
        public bool AllowMouseWheel { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnPropertiesChanged(); } }
        public string NullText { get { return nullText; } set { nullText = value ?? string.Empty; OnPropertiesChanged(); } }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        /// <summary>The delay of a buffered EditValueChanged; 0 uses EditValueChangedFiringDelay.</summary>
        public int EditValueChangedDelay { get; set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject AppearanceDisabled { get { return appearanceDisabled; } }
        public AppearanceObject AppearanceFocused { get { return appearanceFocused; } }
        public AppearanceObject AppearanceReadOnly { get { return appearanceReadOnly; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo EditFormat { get { return editFormat; } }
        public string AccessibleName { get; set; }

        #region events
        public event EventHandler EditValueChanged { add { Events.AddHandler(editValueChanged, value); } remove { Events.RemoveHandler(editValueChanged, value); } }
        public event ChangingEventHandler EditValueChanging { add { Events.AddHandler(editValueChanging, value); } remove { Events.RemoveHandler(editValueChanging, value); } }
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Events.AddHandler(customDisplayText, value); } remove { Events.RemoveHandler(customDisplayText, value); } }
        public event ConvertEditValueEventHandler FormatEditValue { add { Events.AddHandler(formatEditValue, value); } remove { Events.RemoveHandler(formatEditValue, value); } }
        public event ConvertEditValueEventHandler ParseEditValue { add { Events.AddHandler(parseEditValue, value); } remove { Events.RemoveHandler(parseEditValue, value); } }
        public event EventHandler Click { add { Events.AddHandler(click, value); } remove { Events.RemoveHandler(click, value); } }
        public event EventHandler DoubleClick { add { Events.AddHandler(doubleClick, value); } remove { Events.RemoveHandler(doubleClick, value); } }
        public event KeyEventHandler KeyDown { add { Events.AddHandler(keyDown, value); } remove { Events.RemoveHandler(keyDown, value); } }
        public event KeyEventHandler KeyUp { add { Events.AddHandler(keyUp, value); } remove { Events.RemoveHandler(keyUp, value); } }
        public event KeyPressEventHandler KeyPress { add { Events.AddHandler(keyPress, value); } remove { Events.RemoveHandler(keyPress, value); } }
        public event EventHandler Enter { add { Events.AddHandler(enter, value); } remove { Events.RemoveHandler(enter, value); } }
        public event EventHandler Leave { add { Events.AddHandler(leave, value); } remove { Events.RemoveHandler(leave, value); } }
        public event CancelEventHandler Validating { add { Events.AddHandler(validating, value); } remove { Events.RemoveHandler(validating, value); } }
        public event MouseEventHandler MouseDown { add { Events.AddHandler(mouseDown, value); } remove { Events.RemoveHandler(mouseDown, value); } }
        public event MouseEventHandler MouseUp { add { Events.AddHandler(mouseUp, value); } remove { Events.RemoveHandler(mouseUp, value); } }
        public event MouseEventHandler MouseMove { add { Events.AddHandler(mouseMove, value); } remove { Events.RemoveHandler(mouseMove, value); } }
        public event MouseEventHandler MouseWheel { add { Events.AddHandler(mouseWheel, value); } remove { Events.RemoveHandler(mouseWheel, value); } }
        public event EventHandler MouseEnter { add { Events.AddHandler(mouseEnter, value); } remove { Events.RemoveHandler(mouseEnter, value); } }
        public event EventHandler MouseLeave { add { Events.AddHandler(mouseLeave, value); } remove { Events.RemoveHandler(mouseLeave, value); } }
        /// <summary>Raised when a setting changes, so the owning editor shows it.</summary>
        public event EventHandler PropertiesChanged { add { Events.AddHandler(propertiesChanged, value); } remove { Events.RemoveHandler(propertiesChanged, value); } }

        /// <summary>The editor that events name as their sender: the owning editor, else this item.</summary>
        protected object EventSender { get { return (object)OwnerEdit ?? this; } }
        protected internal EventHandlerList EventList { get { return Events; } }

        protected internal virtual void RaiseEditValueChanged(EventArgs e) { (Events[editValueChanged] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseEditValueChanging(ChangingEventArgs e) { (Events[editValueChanging] as ChangingEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseCustomDisplayText(CustomDisplayTextEventArgs e) { (Events[customDisplayText] as CustomDisplayTextEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseFormatEditValue(ConvertEditValueEventArgs e) { (Events[formatEditValue] as ConvertEditValueEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseParseEditValue(ConvertEditValueEventArgs e) { (Events[parseEditValue] as ConvertEditValueEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseClick(EventArgs e) { (Events[click] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseDoubleClick(EventArgs e) { (Events[doubleClick] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseKeyDown(KeyEventArgs e) { (Events[keyDown] as KeyEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseKeyUp(KeyEventArgs e) { (Events[keyUp] as KeyEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e) { (Events[keyPress] as KeyPressEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseEnter(EventArgs e) { (Events[enter] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseLeave(EventArgs e) { (Events[leave] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseValidating(CancelEventArgs e) { (Events[validating] as CancelEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseDown(MouseEventArgs e) { (Events[mouseDown] as MouseEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseUp(MouseEventArgs e) { (Events[mouseUp] as MouseEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseMove(MouseEventArgs e) { (Events[mouseMove] as MouseEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseWheel(MouseEventArgs e) { (Events[mouseWheel] as MouseEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseEnter(EventArgs e) { (Events[mouseEnter] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseMouseLeave(EventArgs e) { (Events[mouseLeave] as EventHandler)?.Invoke(EventSender, e); }
        #endregion

        /// <summary>Tells the owning editor that a setting changed, unless initialization or an update is under way.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            if (initCount > 0 || updateCount > 0) return;
            (Events[propertiesChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }

        public virtual void BeginInit() { initCount++; }
        public virtual void EndInit() { if (initCount > 0 && --initCount == 0) OnPropertiesChanged(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnPropertiesChanged(); }

        /// <summary>Copies the settings of another item and takes on its event handlers.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null || item == this) return;
            BeginUpdate();
            try
            {
                Name = item.Name; Tag = item.Tag; readOnly = item.readOnly; autoHeight = item.autoHeight; allowFocused = item.allowFocused;
                AllowMouseWheel = item.AllowMouseWheel; UseReadOnlyAppearance = item.UseReadOnlyAppearance; borderStyle = item.borderStyle;
                nullText = item.nullText; EditValueChangedFiringMode = item.EditValueChangedFiringMode; EditValueChangedDelay = item.EditValueChangedDelay;
                appearance.Assign(item.appearance); appearanceDisabled.Assign(item.appearanceDisabled);
                appearanceFocused.Assign(item.appearanceFocused); appearanceReadOnly.Assign(item.appearanceReadOnly);
                displayFormat.Assign(item.displayFormat); editFormat.Assign(item.editFormat);
                lookAndFeel.Assign(item.lookAndFeel);
                Events.AddHandlers(item.Events);
            }
            finally { EndUpdate(); }
        }

        /// <summary>A new item of the same kind with the same settings and handlers.</summary>
        public virtual RepositoryItem Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        /// <summary>Makes an editor of this item's kind that uses a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = EditorRegistrationInfo.Default.CreateEditor(EditorTypeName, GetType());
            edit.Properties.Assign(this);
            return edit;
        }

        /// <summary>The text this item shows for a value under its display format.</summary>
        public virtual string GetDisplayText(object editValue) { return GetDisplayText(displayFormat, editValue); }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            string text = (format ?? displayFormat).GetDisplayText(editValue);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText ?? string.Empty;
        }

        /// <summary>Whether the editor keeps a key (instead of handing it to its container).</summary>
        public virtual bool IsNeededKey(Keys keyData)
        {
            return NeededKeysContains(keyData & Keys.KeyCode);
        }

        protected virtual bool NeededKeysContains(Keys key)
        {
            return key == Keys.Left || key == Keys.Right || key == Keys.Home || key == Keys.End || key == Keys.Delete || key == Keys.Back;
        }

        protected internal bool IsNullValue(object value) { return value == null || value is DBNull; }
    }

    /// <summary>The repository items a grid, tree or bar manager keeps for its columns and bar editors.</summary>
    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public RepositoryItemCollection() { }
        public RepositoryItemCollection(object owner) { Owner = owner; }
        public object Owner { get; private set; }
        public void AddRange(RepositoryItem[] items) { foreach (var item in items) Add(item); }
        public RepositoryItem this[string name] { get { foreach (var item in this) if (item.Name == name) return item; return null; } }
        /// <summary>Adds a new item of an editor kind, by its editor name.</summary>
        public RepositoryItem Add(string editorName)
        {
            var item = EditorRegistrationInfo.Default.CreateRepositoryItem(editorName);
            Add(item);
            return item;
        }
    }

    /// <summary>A component that holds repository items for several controls.</summary>
    public class PersistentRepository : Component
    {
        readonly RepositoryItemCollection items;
        public PersistentRepository() { items = new RepositoryItemCollection(this); }
        public PersistentRepository(IContainer container) : this() { container?.Add(this); }
        public RepositoryItemCollection Items { get { return items; } }
    }
}
