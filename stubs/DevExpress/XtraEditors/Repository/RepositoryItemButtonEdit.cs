// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): settings of button and popup editors.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        static readonly object buttonClick = new object(), buttonPressed = new object();
        readonly EditorButtonCollection buttons = new EditorButtonCollection();
        readonly EditorButton defaultButton;
        TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            defaultButton = CreateDefaultButton();
            if (defaultButton != null) buttons.Add(defaultButton);
            buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        /// <summary>The button a new editor of this kind has until its buttons are set.</summary>
        protected virtual EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.Ellipsis); }

        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick { add { Events.AddHandler(buttonClick, value); } remove { Events.RemoveHandler(buttonClick, value); } }
        public event ButtonPressedEventHandler ButtonPressed { add { Events.AddHandler(buttonPressed, value); } remove { Events.RemoveHandler(buttonPressed, value); } }
        protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) { (Events[buttonClick] as ButtonPressedEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseButtonPressed(ButtonPressedEventArgs e) { (Events[buttonPressed] as ButtonPressedEventHandler)?.Invoke(EventSender, e); }

        /// <summary>The designer's button list replaces the default button.</summary>
        public override void BeginInit()
        {
            if (!IsLoading && buttons.Count == 1 && buttons[0] == defaultButton) buttons.Clear();
            base.BeginInit();
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemButtonEdit;
            if (source == null) return;
            buttons.Assign(source.buttons);
            textEditStyle = source.textEditStyle;
            ButtonsStyle = source.ButtonsStyle;
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        static readonly object popup = new object(), closed = new object(), closeUp = new object(), queryPopUp = new object(),
            beforePopup = new object();

        public override string EditorTypeName { get { return "PopupBaseEdit"; } }
        protected override EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.Combo); }

        public ShowDropDown ShowDropDown { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public ResizeMode PopupResizeMode { get; set; }
        public KeyShortcut CloseUpKey { get; set; } = new KeyShortcut(System.Windows.Forms.Keys.F4);
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public bool ShowPopupCloseButton { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool ImmediatePopup { get; set; }

        public event EventHandler Popup { add { Events.AddHandler(popup, value); } remove { Events.RemoveHandler(popup, value); } }
        public event EventHandler BeforePopup { add { Events.AddHandler(beforePopup, value); } remove { Events.RemoveHandler(beforePopup, value); } }
        public event ClosedEventHandler Closed { add { Events.AddHandler(closed, value); } remove { Events.RemoveHandler(closed, value); } }
        public event CloseUpEventHandler CloseUp { add { Events.AddHandler(closeUp, value); } remove { Events.RemoveHandler(closeUp, value); } }
        public event CancelEventHandler QueryPopUp { add { Events.AddHandler(queryPopUp, value); } remove { Events.RemoveHandler(queryPopUp, value); } }

        protected internal virtual void RaisePopup(EventArgs e) { (Events[popup] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseBeforePopup(EventArgs e) { (Events[beforePopup] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseClosed(ClosedEventArgs e) { (Events[closed] as ClosedEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseCloseUp(CloseUpEventArgs e) { (Events[closeUp] as CloseUpEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseQueryPopUp(CancelEventArgs e) { (Events[queryPopUp] as CancelEventHandler)?.Invoke(EventSender, e); }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemPopupBase;
            if (source == null) return;
            ShowDropDown = source.ShowDropDown; PopupFormSize = source.PopupFormSize; PopupFormMinSize = source.PopupFormMinSize;
            PopupSizeable = source.PopupSizeable; CloseUpKey = source.CloseUpKey; PopupBorderStyle = source.PopupBorderStyle;
            ShowPopupCloseButton = source.ShowPopupCloseButton; CloseOnOuterMouseClick = source.CloseOnOuterMouseClick;
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        static readonly object queryResultValue = new object(), queryDisplayText = new object();
        PopupContainerControl popupControl;

        public override string EditorTypeName { get { return "PopupContainerEdit"; } }

        /// <summary>The panel the editor shows as its drop-down.</summary>
        public PopupContainerControl PopupControl { get { return popupControl; } set { popupControl = value; OnPropertiesChanged(); } }

        public event QueryResultValueEventHandler QueryResultValue { add { Events.AddHandler(queryResultValue, value); } remove { Events.RemoveHandler(queryResultValue, value); } }
        public event QueryDisplayTextEventHandler QueryDisplayText { add { Events.AddHandler(queryDisplayText, value); } remove { Events.RemoveHandler(queryDisplayText, value); } }
        protected internal virtual void RaiseQueryResultValue(QueryResultValueEventArgs e) { (Events[queryResultValue] as QueryResultValueEventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseQueryDisplayText(QueryDisplayTextEventArgs e) { (Events[queryDisplayText] as QueryDisplayTextEventHandler)?.Invoke(EventSender, e); }

        /// <summary>QueryDisplayText gives the text for a value; without handlers the value's own text.</summary>
        public override string GetDisplayText(Utils.FormatInfo format, object editValue)
        {
            var e = new QueryDisplayTextEventArgs(editValue, base.GetDisplayText(format, editValue));
            RaiseQueryDisplayText(e);
            return e.DisplayText ?? string.Empty;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemPopupContainerEdit;
            if (source != null) popupControl = source.popupControl;
        }
    }
}
