/*
 * Sets the sort arrows of a ListView's column header through Win32 messages. It gets the header
 * control's handle, then for each column reads the item's format flags. It clears both arrow
 * flags, sets the wanted one on the chosen column, and writes the flags back.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Shows the sort arrow in a details list view's column header: up on the sorted column when
    /// ascending, down when descending, none on the other columns.
    /// </summary>
    public static class ListViewExtensions
    {
        /// <summary>
        /// Passed by reference to the header control, so the field order and sizes must match the
        /// Win32 HDITEM layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        private const int LVM_GETHEADER = 0x101F;
        private const int HDM_GETITEM = 0x120B;
        private const int HDM_SETITEM = 0x120C;
        private const int HDI_FORMAT = 0x0004;
        private const int HDF_SORTUP = 0x0400;
        private const int HDF_SORTDOWN = 0x0200;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        public static void SetSortIcon(this ListView listView, int column, SortOrder order)
        {
            // Without a handle there is no header to message, so the call does nothing and must be
            // repeated once the handle exists.
            if (!listView.IsHandleCreated)
            {
                return;
            }

            IntPtr header = SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                // With only the format bit in the mask, the get and set read and write just fmt
                // and leave text, width and the rest alone.
                item.mask = HDI_FORMAT;
                SendMessage(header, HDM_GETITEM, new IntPtr(i), ref item);

                item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                if (i == column && order == SortOrder.Ascending)
                {
                    item.fmt |= HDF_SORTUP;
                }
                else if (i == column && order == SortOrder.Descending)
                {
                    item.fmt |= HDF_SORTDOWN;
                }
                SendMessage(header, HDM_SETITEM, new IntPtr(i), ref item);
            }
        }
    }
}
