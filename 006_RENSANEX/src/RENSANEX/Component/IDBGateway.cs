/*
 * Declares a dispatch-only COM contract for configuring a connection, running queries and reading
 * the result table by row and column, with DispIds grouped by role: 1–8 setup, 16–22 result
 * reading, 32 non-query, 48 connection test.
 */
using System;
using System.Runtime.InteropServices;

namespace RENSANEX.Component
{
	#region ComInterface

	/// <summary>
	/// Late-bound callers bind by this Guid and by DispId, so changing either breaks existing
	/// clients.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("1AE819EA-032A-4dad-A5DF-CD6EC3530BC9")]
	public interface IDBGateway
	{
		[DispId(1)]
		string GetLastErrorMessage();
		[DispId(2)]
		string GetQuerySeparator();
		[DispId(3)]
		void SetDSNInfo(string Dsn, string Uid, string Pwd);
		[DispId(4)]
		string GetEncDSNInfo();
		[DispId(5)]
		int SetEncDSNInfo(string encDsnInfo);
		[DispId(6)]
		void SetCommandTimeout(int Second);
		[DispId(7)]
		string GetDSN();
		[DispId(8)]
		string GetUID();
		[DispId(16)]
		int ExecuteReader(string szQuery);
		[DispId(17)]
		int RTableRowCount();
		[DispId(18)]
		int RTableColCount();
		[DispId(19)]
		string RTableColName(int nColIndex);
		[DispId(20)]
		string RTableData(int nRow, string ColunmName);
		[DispId(21)]
		string RTableData2(int nRow, int nCol);
		[DispId(22)]
		string RTableToNexacroData(string format, string id, string colType, int colSize);
		[DispId(32)]
		int ExecuteNonQuery(string szQuery);
		[DispId(48)]
		bool TestConnection();
	}

	#endregion
}
