/*
 * Exposes an ODBC database to COM callers by keeping a DSN, user, password and command timeout,
 * and forwarding work to one ODBCDatabaseManager created in the constructor. The stored settings
 * are pushed into the manager only by ExecuteReader, ExecuteNonQuery and TestConnection, so the
 * setters must run before those calls to take effect. The RTable* readers and the export method
 * read whatever result the manager holds from the last ExecuteReader, without reapplying settings.
 * The three connection values can be exported and imported as one encrypted string through
 * SettingsCipher.
 */
using System;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using System.Data;

namespace RENSANEX.Component
{
    [Guid("0F2FE08C-8FE9-4be7-8E3C-4CD2E5958140")]
    [ComSourceInterfaces(typeof(IDBGatewayEvents))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DBGateway : IDBGateway, IObjectSafety
    {
        int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            #region IObjectSafety Methods

            const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
            const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;

            // Neither option is offered: the control runs any SQL text with the stored credentials.
            pdwSupportedOptions = 0;
            pdwEnabledOptions = 0;

            #endregion
            // Returning 0 (S_OK) reports success, so the host reads the two zero masks as the
            // answer.
            return 0;
        }

        /// <summary>
        /// The result depends only on flags being switched on: mask 0x1 with enabled 0x0 gives 0x1
        /// &amp; 0x0 = 0 and returns 0, while mask 0x3 with enabled 0x1 gives 1 and returns
        /// 0x80004005.
        /// </summary>
        int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // E_FAIL when a host asks to turn on INTERFACESAFE_FOR_UNTRUSTED_CALLER or _DATA.
            return (dwOptionSetMask & dwEnabledOptions) == 0 ? 0 : unchecked((int)0x80004005);
        }

        #region Private Variables Methods
        private string m_szDSNName;
        private string m_szUidName;
        private string m_szPwdName;
        private int m_nCommandTimeout;
        /// <summary>
        /// Created once and reused, so a result read by ExecuteReader stays available to the
        /// RTable* calls until the next query replaces it.
        /// </summary>
        private ODBCDatabaseManager m_odbcDatabaseManager;

        private string GetDSNName()
        {
            return m_szDSNName;
        }

        private void SetDSNName(string szDSNName)
        {
            this.m_szDSNName = szDSNName;
        }

        private string GetUidName()
        {
            return m_szUidName;
        }

        private void SetUidName(string szUidName)
        {
            this.m_szUidName = szUidName;
        }

        private string GetPwdName()
        {
            return m_szPwdName;
        }

        private void SetPwdName(string szPwdName)
        {
            this.m_szPwdName = szPwdName;
        }

        private int GetCommandTimeout()
        {
            return m_nCommandTimeout;
        }

        private void SetCommandTimeoutValue(int nCommandTimeout)
        {
            this.m_nCommandTimeout = nCommandTimeout;
        }

        private ODBCDatabaseManager GetODBCDatabaseManager()
        {
            return m_odbcDatabaseManager;
        }

        private void SetODBCDatabaseManager(ODBCDatabaseManager odbcDatabaseManager)
        {
            this.m_odbcDatabaseManager = odbcDatabaseManager;
        }

        /// <summary>
        /// Runs before each executing call, so the connection string is rebuilt every time and
        /// later setter calls are picked up; values are inserted as given, e.g. DSN "Sales", UID
        /// "u", PWD "p" give "DSN=Sales;UID=u;PWD=p".
        /// </summary>
        private void ApplyDbManagerProperties()
        {
            GetODBCDatabaseManager().DbCommandTimeout = GetCommandTimeout();
            GetODBCDatabaseManager().ConnectionString = string.Format("DSN={0};UID={1};PWD={2}", GetDSNName(), GetUidName(), GetPwdName());
        }

        #endregion

        public DBGateway()
        {
            SetODBCDatabaseManager(new ODBCDatabaseManager());
        }

        #region IDBGateway 멤버

        public void SetDSNInfo(string Dsn, string Uid, string Pwd)
        {
            SetDSNName(Dsn);
            SetUidName(Uid);
            SetPwdName(Pwd);
        }

        /// <summary>
        /// The text before encryption is each value followed by ';', e.g. "Sales;u;p;", the layout
        /// SetEncDSNInfo splits back apart.
        /// </summary>
        public string GetEncDSNInfo()
        {
            SettingsCipher objCipher = new SettingsCipher();
            return objCipher.Encrypt(string.Format("{0};{1};{2};", GetDSNName(), GetUidName(), GetPwdName()));
        }

        /// <summary>
        /// Returns 0 on success and -1 when the decrypted text has fewer than three ';'-separated
        /// parts, in which case all three values are cleared rather than left as they were.
        /// </summary>
        public int SetEncDSNInfo(string encDsnInfo)
        {
            SettingsCipher objCipher = new SettingsCipher();
            string szDecDsnInfo = objCipher.Decrypt(encDsnInfo);
            string[] splitInfo = szDecDsnInfo.Split(';');

            // "Sales;u;p;" splits into four parts, the last one empty, so it passes and that empty
            // part is ignored; "Sales;u" gives two parts and fails.
            if (splitInfo.Length < 3)
            {
                this.SetDSNName(string.Empty);
                this.SetUidName(string.Empty);
                this.SetPwdName(string.Empty);
                return -1;
            }

            this.SetDSNName(splitInfo[0]);
            this.SetUidName(splitInfo[1]);
            this.SetPwdName(splitInfo[2]);
            return 0;
        }

        /// <summary>
        /// Only stored here; the manager receives it on the next call that applies the settings.
        /// </summary>
        public void SetCommandTimeout(int Second)
        {
            this.SetCommandTimeoutValue(Second);
        }


        public string GetDSN()
        {
            return GetDSNName();
        }

        public string GetUID()
        {
            return GetUidName();
        }

        public int ExecuteReader(string szQuery)
        {
            ApplyDbManagerProperties();
            return GetODBCDatabaseManager().ExecuteReader(szQuery);
        }

        /// <summary>
        /// Reads the manager's last query result; no settings are applied and no query is run.
        /// </summary>
        public int RTableRowCount()
        {
            return GetODBCDatabaseManager().RTableRowCount();
        }

        public int RTableColCount()
        {
            return GetODBCDatabaseManager().RTableColCount();
        }

        public string RTableColName(int nColIndex)
        {
            return GetODBCDatabaseManager().RTableColName(nColIndex);
        }

        public string RTableData(int nRow, string ColunmName)
        {
            return GetODBCDatabaseManager().RTableData(nRow, ColunmName);
        }

        public string RTableData2(int nRow, int nCol)
        {
            return GetODBCDatabaseManager().RTableData(nRow, nCol);
        }

        /// <summary>
        /// Passes the manager's current result table and the caller's format arguments to
        /// TableExporter and returns its text.
        /// </summary>
        public string RTableToNexacroData(string dataType, string id, string colType, int colSize)
        {
            DataTable originalTable = GetODBCDatabaseManager().RTable();
            return TableExporter.BuildExport(originalTable, dataType, id, colType, colSize);
        }

        public int ExecuteNonQuery(string szQuery)
        {
            ApplyDbManagerProperties();
            return GetODBCDatabaseManager().ExecuteNonQuery(szQuery);
        }

        public bool TestConnection()
        {
            ApplyDbManagerProperties();
            return GetODBCDatabaseManager().TestConnection();
        }

        public string GetQuerySeparator()
        {
            return GetODBCDatabaseManager().QUERY_SEP;
        }

        /// <summary>
        /// Reports the text the manager kept from its own last failing operation.
        /// </summary>
        public string GetLastErrorMessage()
        {
            return this.GetODBCDatabaseManager().LastErrorMessage;
        }

        #endregion

    }
}
