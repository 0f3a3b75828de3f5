/*
 * Declares the outgoing event interface the grid component fires. A managed sink implementing it
 * is called back through IDispatch, with each event matched by DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IAGridBizLib
{
	[ComImport]
	[Guid("C0F16BDE-B86C-4C16-BF47-CFC5B9DADD57")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _DIAGridBizEvents
	{
		/// <summary>
		/// DispIds 1 and 2 must match the component's event numbering, or the callbacks reach the
		/// wrong method.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void OnCheckBoxClicked(int nCol, int nRow, int nValue);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void OnPushButtonClicked(int nCol, int nRow);
	}
}
