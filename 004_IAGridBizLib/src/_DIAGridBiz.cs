/*
 * Declares the managed face of a COM grid component's dispatch interface, so .NET code can drive
 * the native control through calls on this type. The runtime supplies every method body and turns
 * each call into an IDispatch invocation on the live COM object, matched to the component by the
 * member's DispId. Strings cross as BSTRs and numbers as int, short or double. Most methods hand
 * back an int from the component, while the Get methods return a string, double or int value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IAGridBizLib
{
	/// <summary>
	/// The Guid must equal the interface identifier the component exposes, or casting the COM
	/// object to this type fails with an InvalidCastException. InterfaceIsIDispatch makes the
	/// runtime call through IDispatch::Invoke by DispId rather than through a vtable. So the order
	/// of members here carries no meaning, but each DispId does. FHidden only hides the interface
	/// from type library browsers.
	/// </summary>
	[ComImport]
	[Guid("1A47E0C8-313B-473E-901E-B287602B0172")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface _DIAGridBiz
	{
		/// <summary>
		/// DispIds run without gaps from 16 to 81 across this interface. Renumbering or reusing one
		/// routes the call to a different member of the component, and nothing at compile time
		/// catches that.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetNumberCols(int nCols);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColWidth(int nCol, int nWidth);

		/// <summary>
		/// The BStr attribute makes the marshaller hand szText to the component as a COM BSTR, so
		/// any managed string, including an empty one, can be passed.
		/// </summary>
		[DispId(18)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetText(int nCol, int nRow, [MarshalAs(UnmanagedType.BStr)] string szText);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int AppendRow();

		/// <summary>
		/// The BSTR the component returns is converted by the marshaller into an ordinary managed
		/// string for the caller.
		/// </summary>
		[DispId(20)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetText(int nCol, int nRow);

		/// <summary>
		/// bSet is declared int, not bool, so the component receives a plain 32-bit integer exactly
		/// as the caller passes it.
		/// </summary>
		[DispId(21)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetFastMode(int bSet);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int DeleteRow(int nRow);

		/// <summary>
		/// Numeric cell values cross as double, a separate path from the string values of SetText
		/// and GetText.
		/// </summary>
		[DispId(23)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetNumber(int nCol, int nRow, double fNum);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		double GetNumber(int nCol, int nRow);

		[DispId(25)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetBool(int nCol, int nRow, int bSet);

		[DispId(26)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetBool(int nCol, int nRow);

		/// <summary>
		/// nAlign is declared short, so only values from -32768 to 32767 can be passed; a wider int
		/// must be cast first.
		/// </summary>
		[DispId(27)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultAlign(int nCol, short nAlign);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetType(int nCol, int nRow, int nType);

		[DispId(29)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultType(int nCol, int nType);

		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetAlignment(int nCol, int nRow, short nAlign);

		[DispId(31)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int LockColumns(int nCol);

		[DispId(32)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetReadOnly(int nCol, int nRow, int bSet);

		[DispId(33)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultReadOnly(int nCol, int bSet);

		/// <summary>
		/// RedrawCell, RedrawRow, RedrawCol, RedrawRange and RedrawAll form one family, differing
		/// only in how much of the grid the call names.
		/// </summary>
		[DispId(34)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int RedrawCell(int nCol, int nRow);

		[DispId(35)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int EnableColSwapping(int bSet);

		[DispId(36)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetTHNumberRows(int nRows);

		[DispId(37)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetTHHeight(int nHeight);

		[DispId(38)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetTHRowHeight(int nRow, int nHeight);

		[DispId(39)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetSHNumberCols(int nCols);

		[DispId(40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetSHWidth(int nWidth);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetSHColWidth(int nCol, int nWidth);

		[DispId(42)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int RedrawRow(int nRow);

		[DispId(43)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int RedrawCol(int nCol);

		/// <summary>
		/// Arguments go in the order start column, start row, end column, end row, so a rectangle
		/// from column 1 row 2 to column 3 row 4 is passed as 1, 2, 3, 4.
		/// </summary>
		[DispId(44)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int RedrawRange(int nStartCol, int nStartRow, int nEndCol, int nEndRow);

		[DispId(45)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int RedrawAll();

		[DispId(46)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SortBy(int nCol, int nFlag);

		[DispId(47)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int EnableSort(int bSet);

		[DispId(48)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GotoRow(int nRow);

		[DispId(49)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int EnableAlternativeColor(int bSet);

		/// <summary>
		/// Both colors are passed as plain int values, the same type every color setter in this
		/// interface uses.
		/// </summary>
		[DispId(50)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetAlternativeColor(int colorFirst, int colorSecond);

		[DispId(51)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetTextColor(int nCol, int nRow, int Color);

		[DispId(52)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetBackColor(int nCol, int nRow, int Color);

		[DispId(53)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetHeadingDefaultTextColor(int Color);

		[DispId(54)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetHeadingDefaultBackColor(int Color);

		[DispId(55)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetGridDefaultTextColor(int Color);

		[DispId(56)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetGridDefaultBackColor(int Color);

		/// <summary>
		/// Pairs with SetDataStream below: both take nType and a start and end column, and the data
		/// travels as a single BSTR string in each direction.
		/// </summary>
		[DispId(57)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDataStream(int nType, int nStartCol, int nEndCol);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetDataStream(int nType, [MarshalAs(UnmanagedType.BStr)] string szData, int nStartCol, int nEndCol);

		/// <summary>
		/// Unlike SetColDefaultType, which takes an int, this setter passes its type as a short.
		/// </summary>
		[DispId(59)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultDataType(int nCol, short nType);

		[DispId(60)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetHeadingDefaultBorder(short nStyle);

		/// <summary>
		/// Row and column counts come back as int return values rather than through out parameters.
		/// </summary>
		[DispId(61)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetNumberRows();

		[DispId(62)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetNumberCols();

		[DispId(63)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultTextColor(int nCol, int Color);

		[DispId(64)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultBackColor(int nCol, int Color);

		[DispId(65)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Initialize();

		[DispId(66)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetColDefaultText(int nCol, [MarshalAs(UnmanagedType.BStr)] string szText);

		/// <summary>
		/// OpenFile and SaveFile each take a single option string and return an int from the
		/// component.
		/// </summary>
		[DispId(67)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int OpenFile([MarshalAs(UnmanagedType.BStr)] string szOption);

		[DispId(68)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SaveFile([MarshalAs(UnmanagedType.BStr)] string szOption);

		[DispId(69)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetCurrentCellMode(int nMode);

		[DispId(70)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetHighlightRow(int bSet, int bExtend);

		[DispId(71)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetGridDefaultHTextColor(int Color);

		[DispId(72)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetGridDefaultHBackColor(int Color);

		[DispId(73)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetCurrentCol();

		[DispId(74)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetCurrentRow();

		[DispId(75)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int MoveCurrentRow(int nFlag);

		[DispId(76)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int PrintPreview([MarshalAs(UnmanagedType.BStr)] string szTitle);

		[DispId(77)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Print([MarshalAs(UnmanagedType.BStr)] string szTitle);

		[DispId(78)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetLabelText(int nCol, int nRow, [MarshalAs(UnmanagedType.BStr)] string szText);

		[DispId(79)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLabelText(int nCol, int nRow);

		/// <summary>
		/// Takes no arguments and returns the path as a managed string; SetFilePathName below is
		/// its write counterpart.
		/// </summary>
		[DispId(80)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFilePathName();

		[DispId(81)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int SetFilePathName([MarshalAs(UnmanagedType.BStr)] string szFile);
	}
}
