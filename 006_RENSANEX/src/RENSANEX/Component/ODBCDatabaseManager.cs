/*
 * Runs ODBC queries through the base DatabaseManager and keeps the last reader result in
 * DS_RESULT, whose first table the getters read by row and column. ExecuteReader must be called
 * before the getters; until then they return -1, an empty string or null.
 */
using System;
using System.Data;
using RENSANEX.Database.Management;
using System.Runtime.InteropServices;

namespace RENSANEX.Component
{
	/// <summary>
	/// Summary description for ODBCDatabaseManager.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ODBCDatabaseManager : DatabaseManager	
	{
		private DataSet DS_RESULT;
		/// <summary>
		/// ExecuteNonQuery splits batches on this separator; its value comes from the string table.
		/// </summary>
		public readonly string QUERY_SEP = StringLookup.LoadString(1852176671);
		
		public ODBCDatabaseManager()
		{
			base.DbType = DatabaseType.ODBC;
			// Because UsePermanentConnection is false, the base class is not told to keep one
			// connection open; the connection string starts empty.
			base.UsePermanentConnection = false;
			base.DbCommandTimeout = 180;
			base.ConnectionString = String.Empty;
			base.DbColumnNameType = ColumnNameType.UPPER;
		}

		public int ExecuteReader(string szQuery)
		{
			// The earlier DataSet is released before base.ExecuteReader assigns a new one through
			// the out parameter.
			if (null != DS_RESULT)
			{
				DS_RESULT.Dispose();
				DS_RESULT = null;
			}

			int iResult = base.ExecuteReader(szQuery, out DS_RESULT);
			// Any non-zero base result becomes -1; on success the return value is the row count of
			// the first table.
			if (0 != iResult)
			{
				return -1;
			}
			else
			{
				return DS_RESULT.Tables[0].Rows.Count;
			}
		}

		public int RTableRowCount()
		{
			// These getters catch exceptions, such as a result with no tables, and return -91 or
			// an empty string; RTable instead checks the table count and returns null.
			try
			{
				if (null == DS_RESULT)
				{
					return -1;
				}

				return DS_RESULT.Tables[0].Rows.Count;
			}
			catch (Exception err)
			{
				System.Diagnostics.Trace.WriteLine(err.ToString());
				return -91; // Internal error
			}
		}

		public int RTableColCount()
		{
			try
			{
				if (null == DS_RESULT)
				{
					return -1;
				}

				return DS_RESULT.Tables[0].Columns.Count;
			}
			catch (Exception err)
			{
				System.Diagnostics.Trace.WriteLine(err.ToString());
				return -91; // Internal error
			}
		}

		public string RTableColName(int nColIndex)
		{
			try
			{
				if (null == DS_RESULT)
				{
					return string.Empty;
				}

				return DS_RESULT.Tables[0].Columns[nColIndex].ColumnName;
			}
			catch (Exception err)
			{
				System.Diagnostics.Trace.WriteLine(err.ToString());
				return string.Empty;
			}
		}

		public string RTableData(int nRow, string ColunmName)
		{
			try
			{
				if (null == DS_RESULT)
				{
					return string.Empty;
				}

				return DS_RESULT.Tables[0].Rows[nRow][ColunmName].ToString();
			}
			catch (Exception err)
			{
				System.Diagnostics.Trace.WriteLine(err.ToString());
				return string.Empty;
			}
		}

		public string RTableData(int nRow, int nCol)
		{
			try
			{
				if (null == DS_RESULT)
				{
					return string.Empty;
				}

				return DS_RESULT.Tables[0].Rows[nRow][nCol].ToString();
			}
			catch (Exception err)
			{
				System.Diagnostics.Trace.WriteLine(err.ToString());
				return string.Empty;
			}
		}

		public DataTable RTable()
		{
			if (null == DS_RESULT)
			{
				return null;
			}

			if (DS_RESULT.Tables.Count <= 0)
			{
				return null;
			}

			return DS_RESULT.Tables[0];
		}

		public int ExecuteNonQuery(string szQuery)
		{
			string[] szQueryList = null;
			// Empty pieces are dropped, so "A"+sep+sep+"B" runs two statements and a trailing
			// separator adds none.
			szQueryList = szQuery.Split(new string[] { QUERY_SEP }, StringSplitOptions.RemoveEmptyEntries);

			return base.ExecuteNonQuery(szQueryList);
		}

	}
}
