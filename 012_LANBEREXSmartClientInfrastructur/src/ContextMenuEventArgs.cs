/*
 * Adds a popup menu to selection event arguments. The item can be one object or an array; the base
 * class wraps a single object in a one-element array.
 */
using System;

using DevExpress.XtraBars;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class ContextMenuEventArgs : SelectEventArgs {
        
        public ContextMenuEventArgs(PopupMenu popupMenu, Object selectedItem) :
            base(selectedItem) {
            this.PopupMenu = popupMenu;
        }


        public ContextMenuEventArgs(PopupMenu popupMenu, Object[] selectedItems) :
            base(selectedItems) {
            this.PopupMenu = popupMenu;
        }


        public PopupMenu PopupMenu { get; private set; }
    }
}
