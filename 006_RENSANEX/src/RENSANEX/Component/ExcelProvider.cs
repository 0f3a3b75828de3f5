/*
 * Reads Excel workbooks through the ODBC mode of DatabaseManager, returning one sheet as a
 * DataTable, every listed sheet as a DataSet, or the list of sheet names. Each public method fills
 * the CONNECTIONSTRING format with the file path, a header flag and an optional IMEX value, tests
 * the connection, and on failure retries once with a second set of looked-up values. When both
 * attempts or a query fail, the method returns null and copies the manager's error text into the
 * static LastErrorMessage. That message is shared by every call and is only written on failure, so
 * it is not cleared by a later success. The managers are set not to keep a permanent connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;

using RENSANEX.Database.Management;

namespace RENSANEX.Component
{
    [ComVisible(false)]
    public static class ExcelProvider
    {
        /// <summary>
        /// A format string filled with six values in order: two looked-up parts, the workbook path,
        /// a further looked-up part, the header setting and the IMEX setting.
        /// </summary>
        private static readonly string CONNECTIONSTRING = StringLookup.LoadString(1852177528);
        private static string m_szLastMessage;

        public static string LastErrorMessage { get { return m_szLastMessage; } set { m_szLastMessage = value; } }
        #region ToDataTable 메서드
        /// <summary>
        /// IncludeHeader adds "HDR=YES;" or "HDR=NO;"; a null or empty IMEX adds nothing, while "1"
        /// adds "IMEX=1". SheetName is placed inside square brackets as given, so it must be the
        /// name the driver lists. Returns the first table of the result, or null on failure.
        /// </summary>
        public static DataTable ToDataTable(string ExcelFile, string SheetName, bool IncludeHeader, string IMEX)
        {
            DataSet ds = null;
            DatabaseManager dMng = new DatabaseManager();
            dMng.DbType = DatabaseType.ODBC;
            dMng.UsePermanentConnection = false;

            dMng.ConnectionString =
                string.Format(CONNECTIONSTRING,
                    StringLookup.LoadString(1852178394),
                    StringLookup.LoadString(1852178388),
                    ExcelFile,
                    StringLookup.LoadString(1852178414),
                    IncludeHeader == true ? "HDR=YES;" : "HDR=NO;",
                    string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

            #region 연결확인
            // Only when the second connection string also fails its test does the call give up;
            // the file and options stay the same in both attempts.
            if (!dMng.TestConnection())
            {
                dMng.ConnectionString =
                    string.Format(CONNECTIONSTRING,
                        StringLookup.LoadString(1852178200),
                        StringLookup.LoadString(1852178194),
                        ExcelFile,
                        StringLookup.LoadString(1852178194),
                        IncludeHeader == true ? "HDR=YES;" : "HDR=NO;",
                        string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

                if (!dMng.TestConnection())
                {
                    m_szLastMessage = dMng.LastErrorMessage;
                    return null;
                }
            }
            #endregion

            // A negative return from ExecuteReader marks failure, and ds is not read in that case.
            if (dMng.ExecuteReader(string.Format(@"SELECT * FROM [{0}]", SheetName), out ds) < 0)
            {
                m_szLastMessage = dMng.LastErrorMessage;
                return null;
            }

            return ds.Tables[0];
        }

        public static DataTable ToDataTable(string ExcelFile, string SheetName, bool IncludeHeader)
        {
            // Passing an empty IMEX leaves the IMEX setting out of the connection string.
            return ToDataTable(ExcelFile, SheetName, IncludeHeader, string.Empty);
        }

        #endregion

        #region ToDataSet 메서드
        public static DataSet ToDataSet(string ExcelFile, bool IncludeHeader, string IMEX)
        {
            DataSet ds = null;
            DatabaseManager dMng = new DatabaseManager();
            dMng.DbType = DatabaseType.ODBC;
            dMng.UsePermanentConnection = false;

            dMng.ConnectionString =
                string.Format(CONNECTIONSTRING,
                    StringLookup.LoadString(1852178394),
                    StringLookup.LoadString(1852178388),
                    ExcelFile,
                    StringLookup.LoadString(1852178414),
                    IncludeHeader == true ? "HDR=YES;" : "HDR=NO;",
                    string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

            #region 연결확인
            if (!dMng.TestConnection())
            {
                dMng.ConnectionString =
                        string.Format(CONNECTIONSTRING,
                    StringLookup.LoadString(1852178200),
                    StringLookup.LoadString(1852178194),
                    ExcelFile,
                    StringLookup.LoadString(1852178194),
                    IncludeHeader == true ? "HDR=YES;" : "HDR=NO;",
                    string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

                if (!dMng.TestConnection())
                {
                    m_szLastMessage = dMng.LastErrorMessage;
                    return null;
                }
            }
            #endregion

            // One row per table the driver exposes; only its TABLE_NAME column is used below.
            DataTable sheetTable = dMng.GetSchemaTable();
            DataSet retDataSet = new DataSet();

            foreach (DataRow row in sheetTable.Rows)
            {
                string szSheetName = row["TABLE_NAME"].ToString();
                // Drops the last character of the listed name, e.g. "Sheet1$" becomes "Sheet1",
                // which becomes the DataTable name.
                szSheetName = szSheetName.Remove(szSheetName.Length - 1);

                // The query names the sheet as the driver lists it, with its '$' and any quotes.
                if (dMng.ExecuteReader(string.Format(@"SELECT * FROM [{0}]", row["TABLE_NAME"]), out ds) < 0)
                {
                    m_szLastMessage = dMng.LastErrorMessage;
                    // A failure on any sheet discards the sheets already read and returns null.
                    return null;
                }

                // Renaming before Merge gives each sheet its own table in retDataSet; two listed
                // names that trim to the same text are merged into one table.
                ds.Tables[0].TableName = szSheetName;
                retDataSet.Merge(ds.Tables[0]);
            }

            sheetTable.Dispose();
            return retDataSet;
        }

        public static DataSet ToDataSet(string ExcelFile, bool IncludeHeader)
        {
            return ToDataSet(ExcelFile, IncludeHeader, string.Empty);
        }
        #endregion

        #region GetSheetNames 메서드
        /// <summary>
        /// The header and IMEX settings are fixed here at HDR=NO and none, and the same two-attempt
        /// connection test is used.
        /// </summary>
        public static System.Collections.ArrayList GetSheetNames(string ExcelFile)
        {
            DatabaseManager dMng = new DatabaseManager();
            bool fHDR = false;
            string IMEX = string.Empty;
            dMng.DbType = DatabaseType.ODBC;
            dMng.UsePermanentConnection = false;

            dMng.ConnectionString =
                string.Format(CONNECTIONSTRING,
                    StringLookup.LoadString(1852178394),
                    StringLookup.LoadString(1852178388),
                    ExcelFile,
                    StringLookup.LoadString(1852178414),
                    fHDR == true ? "HDR=YES;" : "HDR=NO;",
                    string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

            #region 연결확인
            if (!dMng.TestConnection())
            {
                dMng.ConnectionString =
                        string.Format(CONNECTIONSTRING,
                    StringLookup.LoadString(1852178200),
                    StringLookup.LoadString(1852178194),
                    ExcelFile,
                    StringLookup.LoadString(1852178194),
                    fHDR == true ? "HDR=YES;" : "HDR=NO;",
                    string.IsNullOrEmpty(IMEX) ? string.Empty : "IMEX=" + IMEX);

                if (!dMng.TestConnection())
                {
                    m_szLastMessage = dMng.LastErrorMessage;
                    return null;
                }
            }
            #endregion

            DataTable sheetTable = dMng.GetSchemaTable();
            ArrayList retArrList = new ArrayList();

            foreach (DataRow row in sheetTable.Rows)
            {
                string szSheetName = row["TABLE_NAME"].ToString();
                // Removes surrounding single quotes, e.g. "'My Sheet$'" becomes "My Sheet$" and
                // then "My Sheet" after the '$' is dropped.
                if (szSheetName.Length >= 2 && szSheetName.StartsWith("'") && szSheetName.EndsWith("'"))
                    szSheetName = szSheetName.Substring(1, szSheetName.Length - 2);

                if (szSheetName.EndsWith("$"))//$로 끝나지 않는건 sheet가 아니므로 리스트에 추가하지 않는다. (MS Excel DB스펙이라서 그런거고 Excel시트에 '$'가 들어가는 것과는 별개다 )
                {
                    szSheetName = szSheetName.Remove(szSheetName.Length - 1);
                    retArrList.Add(szSheetName);
                }
            }

            sheetTable.Dispose();
            // An empty list means the connection worked but no listed name ended in '$'; null is
            // returned only when both connection attempts fail.
            return retArrList;
        }
        #endregion
    }
}
