/*
 * Runs SQL through the connection that Connect opens. It can return rows as a DbDataReader or a
 * filled DataSet, or run statements without results one at a time, as a string array or ArrayList,
 * or with named parameters. Each call holds _SyncExecute and connects first unless
 * UsePermanentConnection is set. A non-permanent connection is closed afterwards, except when a
 * reader is handed back. A command joins the shared transaction from BeginTransaction when one
 * exists; otherwise it can open and commit its own. The results are 0, 1 for a blank query, -1 for
 * no connection and -91 for a database error, with the text in LastErrorMessage. After success,
 * the string-array and parameter forms repeat the work on the ODBC secondary database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Diagnostics;

using RENSANEX.Common.Data;
using RENSANEX.Database.SAP;


namespace RENSANEX.Database.Management
{
    public partial class DatabaseManager
    {
        /// <summary>
        /// QUERY문을 실행하여 DbDataReader를 반환
        /// </summary>
        /// <param name="szQuery">실행할 QUERY문</param>
        /// <param name="dbReader">결과 DbDataReader</param>
        /// <returns></returns>
        public int ExecuteReader(string szQuery, out DbDataReader dbReader)
        {
            // Returns an open reader that the caller must close. Every non-permanent call begins
            // with Connect, which closes and disposes the same _DbCon, so the reader must be
            // finished before the next call on this manager.
            DbCommand dbCmd = null;  // DbCommand
            dbReader = null;

            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Parameter Check >
                dbReader = null;

                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();
                // A pending shared transaction is attached so the read sees its uncommitted
                // changes.
                if (_dbTransaction != null) dbCmd.Transaction = _dbTransaction;
                dbCmd.CommandTimeout = DbCommandTimeout;
                dbCmd.CommandText = szQuery;
                
                // After this returns, the finally block still disposes the command. When the
                // connection is not permanent, the reader owns it and closes it when it is closed.
                dbReader = UsePermanentConnection ? dbCmd.ExecuteReader() : dbCmd.ExecuteReader(CommandBehavior.CloseConnection);
                return 0; //Success
            }
            catch (Exception ex)
            {
                string str = "데이터베이스 조회 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                dbReader = null;
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null) dbCmd.Dispose();
                    // A non-permanent connection is closed here only when no reader was produced;
                    // otherwise closing is left to the reader.
                    if (UsePermanentConnection == false && dbReader == null) Close();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }

                // The lock is released before the caller reads, so reading happens outside
                // _SyncExecute.
                System.Threading.Monitor.Exit(_SyncExecute);
            }
        }

        /// <summary>
        /// QUERY문을 실행하여 DataSet을 구성
        /// </summary>
        /// <param name="szQuery">실행할 QUERY</param>
        /// <param name="szDataSetName">구성할 DataSet이름(Table이름)</param>
        /// <param name="dataSet">결과 DataSet</param>
        /// <returns></returns>
        public int ExecuteReader(string szQuery, string szDataSetName, out DataSet dataSet)
        {
            // Fills a DataSet with every result set of the query, then renames the columns
            // according to DbColumnNameType.
            DbCommand       dbCmd  = null;  // DbCommand
            DbDataAdapter   dbAdr  = null;  // DbDataAdapter

            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);
                dataSet = null;

                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();
                if (_dbTransaction != null) dbCmd.Transaction = _dbTransaction;
                dbCmd.CommandTimeout = DbCommandTimeout;
                dbCmd.CommandText = szQuery;

                // Types without a case here, such as SAP, leave dbAdr null. The assignment below
                // then throws, which is reported as -91.
                switch (DbType)
                {
                    case DatabaseType.ODBC:
                        dbAdr = new OdbcDataAdapter();
                        break;
                    case DatabaseType.OLEDB:
                        dbAdr = new OleDbDataAdapter();
                        break;
                    case DatabaseType.SQLSERVER:
                        dbAdr = new SqlDataAdapter();
                        break;
                    case DatabaseType.ORACLE:
                        dbAdr = new System.Data.OracleClient.OracleDataAdapter();
                        break;
                    case DatabaseType.MYSQL:
                        // Assemblies loaded at run time supply their own adapter from the _AsmDB
                        // that Connect loaded, so the adapter matches the connection's provider.
                        dbAdr = (DbDataAdapter)_AsmDB.CreateInstance("MySql.Data.MySqlClient.MySqlDataAdapter");
                        break;
                    case DatabaseType.SQLITE:
                        dbAdr = (DbDataAdapter)_AsmDB.CreateInstance("System.Data.SQLite.SQLiteDataAdapter");
                        break;
                    case DatabaseType.POSTGRESQL:
                        dbAdr = new Npgsql.NpgsqlDataAdapter();
                        break;
                    case DatabaseType.DZ_SDB:
                        dbAdr = (DbDataAdapter)_AsmDB.CreateInstance("Duzon.DBMS.Provider.DzDBDataAdapter");
                        break;
                }

                dbAdr.SelectCommand = dbCmd;
                // A null name throws here and ends as -91. An empty name gives an unnamed set, and
                // Fill names the tables Table, Table1 and so on.
                if (szDataSetName.Length > 0)
                    dataSet = new DataSet(szDataSetName);
                else
                    dataSet = new DataSet();
                dbAdr.Fill(dataSet);
                // NONE and any other value keep the names the provider returned.
                switch (DbColumnNameType)
                {
                    case ColumnNameType.UPPER:
                        ColumnNameToUpper(dataSet);
                        break;
                    case ColumnNameType.LOWER:
                        ColumnNameToLower(dataSet);
                        break;
                }

                return 0; //Success
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept here, unlike the other methods, which keep the whole
                // exception text.
                string str = "데이터베이스 조회 중 오류가 발생했습니다." + ex.Message;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                dataSet = null;
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null) dbCmd.Dispose();
                    if (dbAdr != null) dbAdr.Dispose();
                    if (UsePermanentConnection == false) Close();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }

                System.Threading.Monitor.Exit(_SyncExecute);
            }
        }


        /// <summary>
        /// QUERY문을 실행하여 DataSet을 구성
        /// </summary>
        /// <param name="szQuery">실행할 QUERY</param>
        /// <param name="dataSet">결과 DataSet</param>
        /// <returns></returns>
        public int ExecuteReader(string szQuery, out DataSet dataSet)
        {
            // Same as the named form with an empty DataSet name.
            return ExecuteReader(szQuery, string.Empty, out dataSet);
        }

        
        /// <summary>
        /// QUERY문을 실행하고, 영향받은 ROWS수를 반환
        /// </summary>
        /// <param name="szQuery">실행할 QUERY</param>
        /// <param name="nRows">영향받은 ROWS</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string szQuery, out int nRows)
        {
            // Defaults to running the statement in its own transaction when no shared one is
            // pending; the three wrappers below do the same.
            return ExecuteNonQuery(szQuery, out nRows, true);
        }
        

        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="arQuery">Query 라인</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string[] arQuery)
        {
            return ExecuteNonQuery(arQuery, true);
        }
        

        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="alQuery">Query 라인</param>
        /// <returns></returns>
        public int ExecuteNonQuery(ArrayList alQuery)
        {
            return ExecuteNonQuery(alQuery, true);
        }


        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="szQuery">실행할 QUERY문</param>
        /// <param name="dicParam">실행할 QUERY안에 파라미터 목록</param>
        /// <param name="nRows">영향받은 ROWS</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string szQuery, Dictionary<string, Object> dicParam, out int nRows)
        {
            return ExecuteNonQuery(szQuery, dicParam, out nRows, true);
        }
        

        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="szQuery">실행할 QUERY문</param>
        /// <param name="nRows">영향받은 ROWS</param>
        /// <param name="UseTransaction">Transaction 사용여부</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string szQuery, out int nRows, bool UseTransaction)
        {
            // Runs one statement and returns the affected row count in nRows: 0 for success, 1 for
            // a blank query, -1 when no connection was made and -91 on error, with nRows also set
            // to -91.
            DbCommand dbCmd = null;

            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Parameter Check >
                nRows = 0;

                // A whitespace-only query returns 1 before any connection is made. A null query
                // throws at Trim and ends as -91.
                if (String.IsNullOrEmpty(szQuery.Trim()))
                {
                    string str = "쿼리문이 지정되지 않았습니다.";
                    ServerLastErrorMessage = str;
                    LastErrorMessage = str;
                    return 1;
                }

                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();
                
                // A shared transaction takes priority; a local one is opened only when none is
                // pending and UseTransaction is true.
                if (_dbTransaction == null)
                {
                    if (UseTransaction) dbCmd.Transaction = _DbCon.BeginTransaction();
                }
                else dbCmd.Transaction = _dbTransaction;

                dbCmd.CommandTimeout = DbCommandTimeout;
                dbCmd.CommandText = szQuery;

                nRows = dbCmd.ExecuteNonQuery();
                // Only a transaction opened by this call is committed; a shared one waits for
                // Commit.
                if (_dbTransaction == null)
                {
                    if (UseTransaction) dbCmd.Transaction.Commit();
                }
                return 0; //Success
            }
            catch (Exception ex)
            {
                // The rollback is limited to a local transaction. A shared one stays open for the
                // caller to decide through Rollback.
                if (_dbTransaction == null)
                {
                    if (UseTransaction && dbCmd != null && dbCmd.Transaction != null) dbCmd.Transaction.Rollback();
                }


                string str = "데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                nRows = -91;
                return -91;
            }
            finally
            {
                try
                {
                    // While a shared transaction is pending, the connection is left open for the
                    // calls that follow.
                    if (dbCmd != null) dbCmd.Dispose();
                    if (_dbTransaction == null)
                    {
                        if (UsePermanentConnection == false) Close();
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(_SyncExecute);
                }

            }
        }
        
        
        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="arQuery">Query 라인</param>
        /// <param name="UseTransaction">Transaction 사용여부</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string[] arQuery, bool UseTransaction)
        {
            // Runs each line in order on one command and one transaction, so a failure on any line
            // rolls back all earlier lines of a local transaction. Each executed line advances the
            // progress callback.
            DbCommand dbCmd = null;
            // Set only after the whole batch and its commit succeed; the finally block uses it to
            // decide on mirroring.
            bool bSuccess = false;
            try {
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();
                
                if (_dbTransaction == null)
                {
                    //< Transaction Start >
                    if (UseTransaction) dbCmd.Transaction = _DbCon.BeginTransaction();
                }
                else dbCmd.Transaction = _dbTransaction;
                string s;
                foreach (string line in arQuery)
                {
                    //< Parameter Check >
                    s = line.Trim();
                    // Blank lines are skipped, but they leave the blank-query message in
                    // LastErrorMessage even when the batch later returns 0.
                    if (String.IsNullOrEmpty(s))
                    {
                        string str = "쿼리문이 지정되지 않았습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        continue;
                    }

                    //< Excute >
                    dbCmd.CommandTimeout = DbCommandTimeout;
                    dbCmd.CommandText = s;
                    dbCmd.ExecuteNonQuery();
                    // One step per executed line, so blank lines do not count. With
                    // setMaxProgressWindow(5) and one blank line among five, the bar stops at 80.
                    // A progress callback with a zero maximum throws here, and that ends the batch
                    // as -91.
                    setAddProgressWindow();
                }

                if (_dbTransaction == null)
                {
                    //< Transaction End >
                    if (UseTransaction) dbCmd.Transaction.Commit();
                }
                bSuccess = true;
                return 0; //Success
            }
            catch (Exception ex)
            {
                if (_dbTransaction == null)
                {
                    if (UseTransaction && dbCmd != null && dbCmd.Transaction != null) dbCmd.Transaction.Rollback();
                }
                string str = "데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null) dbCmd.Dispose();
                    // Unlike the single-statement form, this closes a non-permanent connection
                    // even while a shared transaction is pending.
                    if (UsePermanentConnection == false) Close();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(_SyncExecute);
                    // Mirroring to the secondary database runs after the lock is released, and only
                    // when the primary batch succeeded. Each line goes in its own transaction.
                    // Blank lines return 1 there, and every result is ignored.
                    if (bSuccess && !String.IsNullOrEmpty(SubConnectionString))
                    {
                        int nRows;
                        foreach (string line in arQuery)
                        {
                            //< Parameter Check >
                            string query = line.Trim();
                            ExecuteNonQuery_Sub(query, out nRows);
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="alQuery">Query 라인</param>
        /// <param name="UseTransaction">Transaction 사용여부</param>
        /// <returns></returns>
        public int ExecuteNonQuery(ArrayList alQuery, bool UseTransaction)
        {
            // Same batch rules as the string-array form, but without progress steps or mirroring.
            // An element that is not a string throws an InvalidCastException in the loop, which
            // ends as -91.
            DbCommand dbCmd = null;
            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();


                if (_dbTransaction == null)
                {
                    //< Transaction Start >
                    if (UseTransaction) dbCmd.Transaction = _DbCon.BeginTransaction();
                }
                else dbCmd.Transaction = _dbTransaction;

                // Every statement shares one command and one transaction, so a local transaction
                // commits all lines together or none.
                foreach (string line in alQuery)
                {
                    //< Parameter Check >
                    string s = line.Trim();
                    if (String.IsNullOrEmpty(s))
                    {
                        string str = "쿼리문이 지정되지 않았습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        continue;
                    }

                    //< Excute >
                    dbCmd.CommandTimeout = DbCommandTimeout;
                    dbCmd.CommandText = s;
                    dbCmd.ExecuteNonQuery();
                }

                if (_dbTransaction == null)
                {
                    //< Transaction End >
                    if (UseTransaction) dbCmd.Transaction.Commit();
                }
                return 0;//Success
            }
            catch (Exception ex)
            {
                if (_dbTransaction == null)
                {
                    if (UseTransaction && dbCmd != null && dbCmd.Transaction != null) dbCmd.Transaction.Rollback();
                }
                string str = "데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null)
                    {
                        dbCmd.Dispose();
                    }
                    if (UsePermanentConnection == false) {
                        Close();
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(_SyncExecute);
                }
            }
        }
        

        /// <summary>
        /// QUERY LIST를 실행함.
        /// </summary>
        /// <param name="szQuery">실행할 QUERY문</param>
        /// <param name="dicParam">실행할 QUERY안에 파라미터 목록</param>
        /// <param name="nRows">영향받은 ROWS</param>
        /// <param name="UseTransaction">Transaction 사용여부</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string szQuery, Dictionary<string, Object> dicParam, out int nRows, bool UseTransaction)
        {
            DbCommand dbCmd = null;
            bool bSuccess = false;

            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Parameter Check >
                nRows = 0;

                // Unlike the other overloads, failures here set only LastErrorMessage, which
                // reaches the static message only in ServerMode.
                if (String.IsNullOrEmpty(szQuery.Trim()))
                {
                    LastErrorMessage = "쿼리문이 지정되지 않았습니다.";
                    return 1;
                }
                //< Excute >
                if (UsePermanentConnection == false)
                {
                    if (Connect() != 0)
                    {
                        LastErrorMessage = "데이터베이스에 연결할 수 없습니다.";
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _DbCon.CreateCommand();
                if (_dbTransaction == null)
                {
                    if (UseTransaction) dbCmd.Transaction = _DbCon.BeginTransaction();
                }
                else dbCmd.Transaction = _dbTransaction;

                // Each pair becomes a parameter of the provider's own type. A null dicParam
                // throws here and ends as -91, after the transaction is rolled back.
                AddParameters(dbCmd, dicParam);
                dbCmd.CommandTimeout = DbCommandTimeout;
                dbCmd.CommandText = szQuery;
                nRows = dbCmd.ExecuteNonQuery();

                if (_dbTransaction == null)
                {
                    if (UseTransaction) dbCmd.Transaction.Commit();
                }
                // The flag is raised only after the commit, so a rolled-back call is never
                // mirrored.
                bSuccess = true;
                return 0; //Success
            }
            catch (Exception ex)
            {
                if (_dbTransaction == null)
                {
                    if (UseTransaction && dbCmd != null && dbCmd.Transaction != null) dbCmd.Transaction.Rollback();
                }

                LastErrorMessage = "데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                Trace.WriteLine(LastErrorMessage);
                nRows = -91;
                return -91;
            }
            finally
            {
                // Closing and releasing the lock happen outside a nested try, so an exception from
                // Close skips the Exit below.
                if (dbCmd != null) dbCmd.Dispose();
                if (UsePermanentConnection == false) Close();
                System.Threading.Monitor.Exit(_SyncExecute);
                int nRows_Sub;
                // The mirror receives the query text with the parameters in dicParam, and runs
                // only when the primary call succeeded.
                if (bSuccess) ExecuteNonQuery_Sub(szQuery, out nRows_Sub, dicParam);
            }
        }
        
        
        /// <summary>
        /// QUERY문을 실행하고, 서브DB에 영향받은 ROWS수를 반환
        /// </summary>
        /// <param name="szQuery">실행할 QUERY</param>
        /// <param name="nRows">영향받은 ROWS</param>
        /// <returns></returns>
        public int ExecuteNonQuery_Sub(string szQuery, out int nRows, Dictionary<string, Object> dicParam = null)
        {
            // Runs one statement on the secondary ODBC connection in its own transaction and
            // returns the same codes as ExecuteNonQuery. It returns 0 without doing anything when
            // the type is not ODBC or no secondary string is set.
            DbCommand dbCmd = null;  // DbCommand
            //< Parameter Check >
            nRows = 0;

            //< Excute >
            if (DbType != DatabaseType.ODBC || String.IsNullOrEmpty(SubConnectionString))
                return 0;
            try
            {
                // Callers in this file release the lock before calling here, and the reentrant
                // Monitor would allow nesting anyway.
                System.Threading.Monitor.Enter(_SyncExecute);
                //< Parameter Check >
                if (String.IsNullOrEmpty(szQuery.Trim()))
                {
                    LastErrorMessage = "쿼리문이 지정되지 않았습니다.";
                    return 1;
                }

                //< Excute >
                if (UsePermanentConnection == false)
                {
                    // With a permanent connection no connect is attempted, so Connect_Sub must
                    // already have opened _dbSubCon; otherwise CreateCommand fails and the call
                    // returns -91.
                    if (Connect_Sub() != 0)
                    {
                        LastErrorMessage = "보조 데이터베이스에 연결할 수 없습니다.";
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                dbCmd = _dbSubCon.CreateCommand();
                // The secondary side always opens a fresh transaction and ignores both
                // _dbTransaction and the caller's UseTransaction choice.
                dbCmd.Transaction = _dbSubCon.BeginTransaction();
                // Parameters are added only when given, so the string-array mirror sends plain
                // text.
                if (dicParam != null) AddParameters(dbCmd, dicParam);

                dbCmd.CommandTimeout = DbCommandTimeout;
                dbCmd.CommandText = szQuery;
                nRows = dbCmd.ExecuteNonQuery();

                dbCmd.Transaction.Commit();
                return 0; //Success
            }
            catch (Exception ex)
            {
                if (dbCmd != null && dbCmd.Transaction != null) dbCmd.Transaction.Rollback();
                LastErrorMessage = "보조 데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                Trace.WriteLine(LastErrorMessage);
                nRows = -91;
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null) dbCmd.Dispose();
                    // Only the secondary connection is closed here; the primary connection is not
                    // touched.
                    if (UsePermanentConnection == false) Close_Sub();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }

                System.Threading.Monitor.Exit(_SyncExecute);
            }
        }

        /// <summary>
        /// 파라미터 목록을 Command의 Provider 고유 파라미터로 추가 (null은 DBNull)
        /// </summary>
        private static void AddParameters(DbCommand dbCmd, Dictionary<string, Object> dicParam)
        {
            // The provider creates each parameter, so it gets that provider's own parameter type.
            // The key becomes the name, and a null value is sent as DBNull so the database stores
            // NULL. A null dictionary throws here.
            foreach (KeyValuePair<string, Object> pair in dicParam)
            {
                DbParameter param = dbCmd.CreateParameter();
                param.ParameterName = pair.Key;
                param.Value = pair.Value ?? DBNull.Value;
                dbCmd.Parameters.Add(param);
            }
        }
    }
}
