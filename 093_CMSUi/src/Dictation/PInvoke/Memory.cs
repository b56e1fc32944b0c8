using System;
using System.Runtime.InteropServices;

namespace CMS.Ui.Dictation.PInvoke
{
	/// <summary>
	/// Native memory for the wave buffers: LocalAlloc and LocalFree as the wave headers call them,
	/// served by the process heap that Marshal's HGlobal calls use (LocalAlloc itself on Windows).
	/// </summary>
	public class Memory
	{
		/// <summary>
		/// Zero when the memory could not be had; the flags are not used (the memory is fixed).
		/// </summary>
		public static IntPtr LocalAlloc(uint flags, uint bytes)
		{
			try
			{
				return Marshal.AllocHGlobal((int)bytes);
			}
			catch (OutOfMemoryException)
			{
				return IntPtr.Zero;
			}
		}

		public static IntPtr LocalFree(IntPtr mem)
		{
			Marshal.FreeHGlobal(mem);
			return IntPtr.Zero;
		}
	}
}
