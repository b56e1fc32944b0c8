/*
 * Wraps Simple MAPI calls. Logon opens a session and remembers the window that owns the mail
 * dialogs, and AddRecip and Attach gather the message. Send copies the recipients and attachments
 * into unmanaged arrays, passes them on, and frees them afterwards. Every public call leaves its
 * outcome in error, which Error formats for the caller's message. The recipient and attachment
 * lists survive Send, so Reset is needed before a second message, and Logoff ends the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace CMS.Ui.OutlookAPI
{
	/// <summary>
	/// The built-in send window's mail client: Simple MAPI (MAPI32.DLL) of the machine's default
	/// mail program. Recipients and attachments are gathered, then Send hands the message over.
	/// Where no mail program offers Simple MAPI, Logon fails and Send reports it through Error.
	/// </summary>
	public class Mapi
	{
		/// <summary>
		/// MAPI_LOGON_UI lets Simple MAPI show its logon dialog when a profile has to be chosen.
		/// </summary>
		private const int MAPI_LOGON_UI = 0x1;
		private const int MAPI_DIALOG = 0x8;
		/// <summary>
		/// Simple MAPI recipient classes for primary and copy recipients.
		/// </summary>
		private const int MAPI_TO = 1;
		private const int MAPI_CC = 2;

		private readonly List<MapiRecipDesc> recipients = new List<MapiRecipDesc>();
		private readonly List<string> attachments = new List<string>();
		/// <summary>
		/// Filled by MAPILogon and passed to every later call. It is zero until Logon succeeds and
		/// again after Logoff.
		/// </summary>
		private IntPtr session = IntPtr.Zero;
		private IntPtr window = IntPtr.Zero;
		private string error = string.Empty;

		public bool Logon(IntPtr hwnd)
		{
			window = hwnd;
			try
			{
				// No profile or password is given, so the mail program's default profile or its
				// logon dialog decides. A nonzero result is kept in the error text.
				int result = MAPILogon(hwnd, null, null, MAPI_LOGON_UI, 0, ref session);
				error = result == 0 ? string.Empty : "MAPI logon failed (" + result + ")";
				return result == 0;
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				error = "No mail program on this machine offers Simple MAPI";
				return false;
			}
		}

		public void AddRecip(string name, string address, bool cc)
		{
			recipients.Add(new MapiRecipDesc { recipClass = cc ? MAPI_CC : MAPI_TO, name = name, address = address });
		}

		public void Attach(string path)
		{
			attachments.Add(path);
		}

		/// <summary>Hands the message to the mail program; false (see Error) when it was not taken.</summary>
		public bool Send(string subject, string text)
		{
			MapiMessage message = new MapiMessage { subject = subject, noteText = text };
			// An empty list gives a null pointer, matching the zero count set below.
			IntPtr recips = Marshal(recipients);
			// Position -1 tells Simple MAPI the attachment has no place in the note text. The
			// shown name is the file name without its folder.
			List<MapiFileDesc> files = attachments.ConvertAll(a => new MapiFileDesc { position = -1, path = a, name = Path.GetFileName(a) });
			IntPtr fileArray = Marshal(files);
			try
			{
				message.recipCount = recipients.Count;
				message.recips = recips;
				message.fileCount = files.Count;
				message.files = fileArray;
				// MapiMessage is a class, so it is passed as a pointer to its fields, laid out as
				// the Simple MAPI message structure.
				int result = MAPISendMail(session, window, message, 0, 0);
				error = result == 0 ? string.Empty : "MAPI send failed (" + result + ")";
				return result == 0;
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				error = "No mail program on this machine offers Simple MAPI";
				return false;
			}
			finally
			{
				// Runs on success, failure and caught exceptions alike. The counts match what
				// Marshal wrote, since the lists have not changed in between.
				Free<MapiRecipDesc>(recips, recipients.Count);
				Free<MapiFileDesc>(fileArray, files.Count);
			}
		}

		/// <summary>Lets the user pick one address from the mail program's address book.</summary>
		public bool SingleAddress(string label, out string name, out string address)
		{
			name = null;
			address = null;
			int count = 0;
			IntPtr picked = IntPtr.Zero;
			try
			{
				// Asks for one edit field with the given label and no starting recipients. Simple
				// MAPI allocates the picked entries and returns their count and address.
				int result = MAPIAddress(session, window, null, 1, label, 0, IntPtr.Zero, 0, 0, ref count, ref picked);
				if (result != 0 || count == 0 || picked == IntPtr.Zero)
				{
					// A zero result with nothing picked returns false but leaves Error empty.
					error = result == 0 ? string.Empty : "MAPI address book failed (" + result + ")";
					return false;
				}
				// Only the first picked entry is read. It is copied into managed strings before
				// the buffer is freed.
				MapiRecipDesc recip = (MapiRecipDesc)System.Runtime.InteropServices.Marshal.PtrToStructure(picked, typeof(MapiRecipDesc));
				name = recip.name;
				address = recip.address;
				MAPIFreeBuffer(picked);
				return true;
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				error = "No mail program on this machine offers Simple MAPI";
				return false;
			}
		}

		/// <summary>The last call's failure, as the text that follows its caller's own words (": ..."), else empty.</summary>
		public string Error()
		{
			// Empty stays empty; otherwise a prefix is added, so "MAPI send failed (n)" becomes ":
			// MAPI send failed (n)".
			return error.Length == 0 ? error : ": " + error;
		}

		/// <summary>Forgets the recipients and attachments gathered.</summary>
		public void Reset()
		{
			recipients.Clear();
			attachments.Clear();
		}

		public void Logoff()
		{
			if (session != IntPtr.Zero)
			{
				try
				{
					MAPILogoff(session, window, 0, 0);
				}
				catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
				{
				}
				// The session is forgotten even when the library is missing, so a second Logoff
				// does nothing.
				session = IntPtr.Zero;
			}
		}

		private static IntPtr Marshal<T>(List<T> items)
		{
			if (items.Count == 0)
			{
				return IntPtr.Zero;
			}
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
			// One block of count times the element size, where element i starts i*size bytes in;
			// for example, the third starts at 2*size.
			IntPtr array = System.Runtime.InteropServices.Marshal.AllocHGlobal(size * items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				// false because the block is fresh and holds nothing to release. The string fields
				// become unmanaged copies that Free must release.
				System.Runtime.InteropServices.Marshal.StructureToPtr(items[i], array + i * size, false);
			}
			return array;
		}

		private static void Free<T>(IntPtr array, int count)
		{
			if (array == IntPtr.Zero)
			{
				return;
			}
			int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
			for (int i = 0; i < count; i++)
			{
				// DestroyStructure frees the unmanaged strings each element holds, before the
				// block itself is freed.
				System.Runtime.InteropServices.Marshal.DestroyStructure(array + i * size, typeof(T));
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal(array);
		}

		/// <summary>
		/// The field order and types of these structures follow the Simple MAPI C structures and
		/// must stay that way, or the library reads the wrong fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr type;
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPILogon(IntPtr hwnd, string profileName, string password, int flags, int reserved, ref IntPtr session);

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPILogoff(IntPtr session, IntPtr hwnd, int flags, int reserved);

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPIAddress(IntPtr session, IntPtr hwnd, string caption, int editFields, string labels, int recipCount, IntPtr recips, int flags, int reserved, ref int newRecipCount, ref IntPtr newRecips);

		[DllImport("MAPI32.DLL")]
		private static extern int MAPIFreeBuffer(IntPtr buffer);
	}
}
