/*
 * Declares an IDispatch-only COM interface with three document callbacks, matched by DispId rather
 * than by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{

	[ComImport, Guid("76A9E85F-D435-4A4B-8A4E-13EADFDB0CF1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IDocumentEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void SaveAsCalled();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void SaveCalled();

		/// <summary>
		/// Marshalled in and out as a BSTR, so a change made to the file name is passed back to the
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void DocClosed([MarshalAs(UnmanagedType.BStr), In, Out] ref string sFormFileName);
	}
}
