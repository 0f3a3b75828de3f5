/*
 * Contract for a database manager covering connection and SQL settings, a callback-driven progress
 * display, connection and transaction control, and query methods that return an int and hand
 * results back through out parameters. It also holds SAP settings with RFC and table-read calls.
 */
using RENSANEX.Common.Data;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;

namespace RENSANEX.Database.Management.Interface
{
    /// <summary>
    /// Callback registered through setProgressWindowFunc, which receives a string and an int
    /// position.
    /// </summary>
    public delegate void ProgressWindow(string sGbn, int nPosition);

    public interface IDatabaseManager
    {
        bool ServerMode { get; set; }
        DatabaseType DbType { get; set; }
        DatabasePlatform DbPlatform { get; set; }
        string DbLibraryDirectory { get; set; }
        ColumnNameType DbColumnNameType { get; set; }

        string ConnectionString { get; set; }
        bool UsePermanentConnection { get; set; }
        int DbCommandTimeout { get; set; }
        string LastErrorMessage { get; set; }

        void setProgressWindowFunc(ProgressWindow func);
        void setSendTypeProgressWindow(string sType);
        void showProgressWindow();
        void closeProgressWindow();
        void setMaxProgressWindow(int nMax);
        void setPosProgressWindow(int nPos);
        void setAddProgressWindow();

        int Connect();
        void Close();
        bool TestConnection();
        void BeginTransaction();
        void EndTransaction();
        void Commit();
        void Rollback();

        /// <summary>
        /// Results come back only through the out parameter, and the int return is separate from
        /// them.
        /// </summary>
        int ExecuteReader(string szQuery, out DbDataReader dbReader);
        int ExecuteReader(string szQuery, string szDataSetName, out DataSet dataSet);
        int ExecuteReader(string szQuery, out DataSet dataSet);

        int ExecuteNonQuery(string szQuery, out int nRows);
        /// <summary>
        /// These batch overloads take the queries as an array or an untyped ArrayList and report no
        /// row count.
        /// </summary>
        int ExecuteNonQuery(string[] arQuery);
        int ExecuteNonQuery(ArrayList alQuery);

        event StateChangeEventHandler OnStateChange;
        bool ChangePassword(string NewPassword);
        DataTable GetSchemaTable();

        // SAP Related Interface
        string SAPApplicationName { get; set; }
        string SAPApplicationServer { get; set; }
        string SAPClient { get; set; }
        string SAPUser { get; set; }

        /// <summary>
        /// DataType.Password is descriptive metadata only and does not change how the value is
        /// stored.
        /// </summary>
        [DataType(DataType.Password)]
        string SAPPassword { get; set; }

        string SAPSystem { get; set; }
        int SAPSystemNumber { get; set; }
        string SAPLanguage { get; set; }
        string SAPMessageServer { get; set; }
        string SAPGroupName { get; set; }

        /// <summary>
        /// Takes input tables in dsIn and export parameters in gdExportParams, and returns output
        /// tables through dataSet.
        /// </summary>
        int SAPExecute(string szRFCName, DataSet dsIn, GeneralDictionary gdExportParams, out DataSet dataSet);
        int SAPReadTable(string szTableName, string szWhereClause, out DataSet dataSet);
    }
}
