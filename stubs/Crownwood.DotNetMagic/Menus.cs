// Stand-in for Crownwood.DotNetMagic.Menus (no package served): menu commands, a menu bar and a popup menu,
// shown through WinForms tool strips. A command's Click is raised with the command as sender.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Menus
{
    public class MenuCommand : Component
    {
        private readonly MenuCommandCollection _menuCommands = new MenuCommandCollection();
        private string _text = string.Empty;
        private bool _enabled = true;

        public MenuCommand()
        {
        }

        public MenuCommand(string text)
        {
            _text = text;
        }

        public event EventHandler Click;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Image Image { get; set; }

        public MenuCommandCollection MenuCommands
        {
            get { return _menuCommands; }
        }

        public virtual void OnClick(EventArgs e)
        {
            EventHandler handler = Click;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>A tool strip item showing this command as it is now, with its sub commands.</summary>
        internal ToolStripItem CreateItem()
        {
            if (_text == "-")
            {
                return new ToolStripSeparator();
            }

            ToolStripMenuItem item = new ToolStripMenuItem(_text, Image);
            item.Enabled = _enabled;
            if (_menuCommands.Count > 0)
            {
                // The sub menu is built each time it opens, so later changes to the commands show.
                item.DropDownItems.Add(new ToolStripSeparator());
                item.DropDownOpening += delegate { _menuCommands.Fill(item.DropDownItems); };
            }
            else
            {
                item.Click += delegate { OnClick(EventArgs.Empty); };
            }

            return item;
        }
    }

    public class MenuCommandCollection : CollectionBase
    {
        public event EventHandler Changed;

        public MenuCommand this[int index]
        {
            get { return (MenuCommand)List[index]; }
        }

        public MenuCommand Add(MenuCommand command)
        {
            List.Add(command);
            return command;
        }

        public void AddRange(MenuCommand[] commands)
        {
            foreach (MenuCommand command in commands)
            {
                List.Add(command);
            }
        }

        internal void Fill(ToolStripItemCollection items)
        {
            items.Clear();
            foreach (MenuCommand command in this)
            {
                items.Add(command.CreateItem());
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OnChanged();
        }

        protected override void OnClearComplete()
        {
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A menu bar whose top-level entries are its MenuCommands.</summary>
    public class MenuControl : MenuStrip
    {
        private readonly MenuCommandCollection _menuCommands = new MenuCommandCollection();

        public MenuControl()
        {
            _menuCommands.Changed += delegate { _menuCommands.Fill(Items); };
        }

        public MenuCommandCollection MenuCommands
        {
            get { return _menuCommands; }
        }

        public VisualStyle Style { get; set; }

        /// <summary>The MDI parent whose child windows the menu bar serves.</summary>
        public Form MdiContainer { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Texts set after the commands were added show from the next paint on.
            for (int i = 0; i < Items.Count && i < _menuCommands.Count; i++)
            {
                Items[i].Text = _menuCommands[i].Text;
                Items[i].Enabled = _menuCommands[i].Enabled;
            }

            base.OnPaint(e);
        }
    }

    /// <summary>A context menu of MenuCommands, shown at a screen position.</summary>
    public class PopupMenu
    {
        private readonly MenuCommandCollection _menuCommands = new MenuCommandCollection();

        public MenuCommandCollection MenuCommands
        {
            get { return _menuCommands; }
        }

        public VisualStyle Style { get; set; }

        public void TrackPopup(Point screenPosition)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            _menuCommands.Fill(menu.Items);
            menu.Closed += delegate { menu.BeginInvoke(new MethodInvoker(menu.Dispose)); };
            menu.Show(screenPosition);
        }
    }
}
