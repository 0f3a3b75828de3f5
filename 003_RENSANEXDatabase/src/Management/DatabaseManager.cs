/*
 * Holds the settings and the live connection for one database provider, together with an SAP RFC
 * manager, an Amaranth 10 manager and an optional progress callback for batch work. Connect closes
 * any earlier connection and creates the provider connection. The ADO.NET providers are created
 * directly; MySQL, SQLite and Duzon are created by reflection from assemblies on disk. For
 * PostgreSQL and SQL Server, Connect builds the connection string from the static server fields,
 * then opens it. The query methods in the other part of the class rely on it. _SyncExecute
 * serialises connecting and execution, and the shared state includes _DbCon, _AsmDB,
 * _dbTransaction and the static credentials and error text. With UsePermanentConnection the
 * connection stays open and reopens when it closes; without it, each call connects and then
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;

using RENSANEX.Crypto;
using RENSANEX.Common.Data;
using RENSANEX.Common.Utility;
using RENSANEX.Database;
using RENSANEX.Database.SAP;
using RENSANEX.Database.Amaranth;
using Npgsql;
using RENSANEX.Database.Management.Interface;

namespace RENSANEX.Database.Management
{
    [Serializable]
    public partial class DatabaseManager : MarshalByRefObject, IDatabaseManager
    {
        /// <summary>
        /// Callback that receives a command word and an integer; while it is null, every progress
        /// method below does nothing.
        /// </summary>
        private ProgressWindow progressWindowFunc = null;
        
        /// <summary>
        /// A null argument is ignored rather than clearing the callback, so only
        /// closeProgressWindow removes it.
        /// </summary>
        public void setProgressWindowFunc(ProgressWindow func)
        {
            if (func == null) return;
            progressWindowFunc = func;
        }


        /// <summary>
        /// Maps a send-type label to the code 1 to 4, and the last literal to 0, and sends it as
        /// SENDTYPE; any other label sends nothing.
        /// </summary>
        public void setSendTypeProgressWindow(string sType)
        {
            if (string.IsNullOrEmpty(sType)) return;
            if (sType.Equals("ODBC"))
                progressWindowFunc?.Invoke("SENDTYPE", 1);
            else if (sType.Equals("SAP_RFC"))
                progressWindowFunc?.Invoke("SENDTYPE", 2);
            else if (sType.Equals("DUZON"))
                progressWindowFunc?.Invoke("SENDTYPE", 3);
            else if (sType.Equals("AMARANTH"))
                progressWindowFunc?.Invoke("SENDTYPE", 4);
            else if (sType.Equals("수신"))
                progressWindowFunc?.Invoke("SENDTYPE", 0);
        }

        public void showProgressWindow()
        {
            progressWindowFunc?.Invoke("SHOW", 0);
        }

        /// <summary>
        /// Besides sending CLOSE, drops the callback and resets both counters, so the next batch
        /// must call setProgressWindowFunc and setMaxProgressWindow again.
        /// </summary>
        public void closeProgressWindow()
        {
            progressWindowFunc?.Invoke("CLOSE", 0);
            progressWindowFunc = null;

            _nMax = 0;
            _nPos = 0;
        }

        /// <summary>
        /// Counters for setAddProgressWindow: _nMax is the expected step count, _nPos the steps
        /// done so far.
        /// </summary>
        int _nMax = 0;
        int _nPos = 0;

        /// <summary>
        /// Starting a new maximum also rewinds the position, so the percentage restarts at 0.
        /// </summary>
        public void setMaxProgressWindow(int nMax)
        {
            _nMax = nMax;
            _nPos = 0;
        }

        /// <summary>
        /// Computes the percentage from the caller's position in integer arithmetic and leaves
        /// _nPos unchanged; with _nMax 8, nPos 3 gives 300 / 8 = 37. When a callback is set,
        /// setMaxProgressWindow must have stored a nonzero maximum first.
        /// </summary>
        public void setPosProgressWindow(int nPos)
        {
            progressWindowFunc?.Invoke("POSITION", 100 * nPos / _nMax);
        }

        /// <summary>
        /// Each call advances one step; with _nMax 5 the fourth call reports 80. The
        /// null-conditional call skips evaluating its arguments when no callback is set, so the
        /// division happens only while a callback exists.
        /// </summary>
        public void setAddProgressWindow()
        {
            _nPos++;
            progressWindowFunc?.Invoke("POSITION", 100 * _nPos / _nMax);
        }

        /// <summary>
        /// 개발-운영 (테스트DB 조회, 실데이터 -> 보조DB에 입력하기 위해)
        /// 연결 문자열에 추가로 보조DB 연결 문자열(개발-운영)
        /// </summary>
        public string SubConnectionString = String.Empty;
        /// <summary>
        /// Per-instance error text, read and written by LastErrorMessage only when ServerMode is
        /// false.
        /// </summary>
        private string _szLastErrorMessage = String.Empty;

        /// <summary>
        /// Secondary ODBC connection, created only by Connect_Sub and released by Close_Sub.
        /// </summary>
        protected DbConnection _dbSubCon = null;  // 개발-운영 개발DB (실제 운영 DB)
        /// <summary>
        /// Separate from the UsePermanentConnection property; only this field decides whether
        /// OnSubStateChange reopens the secondary connection.
        /// </summary>
        protected bool _bUsePermanentConnection = false;
        /// <summary>
        /// Raised for the duration of Close so that OnStateChangeInternal does not treat a
        /// deliberate close as a drop and reconnect.
        /// </summary>
        protected bool _DbClosing = false;


        /// <summary>
        /// Lock for connection and execution. Monitor locks are reentrant, so Connect can lock it
        /// again while a query method already holds it.
        /// </summary>
        private readonly object _SyncExecute = new object();

        #region  AMARANTH 관련 파라미터
        
        protected string _szAmaranthDomain = null;
        protected string _szAmaranthID = null;
        protected string _szAmaranthPW = null;
        protected string _szAmaranthGroup = null;

        public string AmaranthDomain
        {
            get { return this._szAmaranthDomain; }
            set { this._szAmaranthDomain = value; }
        }

        public string AmaranthID
        {
            get { return this._szAmaranthID; }
            set { this._szAmaranthID = value; }
        }
        public string AmaranthPW
        {
            get { return this._szAmaranthPW; }
            set { this._szAmaranthPW = value; }
        }
        
        public string AmaranthGroup
        {
            get { return this._szAmaranthGroup; }
            set { this._szAmaranthGroup = value; }
        }
        #endregion

        /// <summary>
        /// 서버 모드 사용 여부
        /// </summary>
        public bool ServerMode { get; set; }

        /// <summary>
        /// 연결타입
        /// </summary>
        public DatabaseType DbType { get; set; }

        /// <summary>
        /// 실행가능 파일 수준: ANY / x86 / x64
        /// </summary>
        public DatabasePlatform DbPlatform { get; set; }

        /// <summary>
        /// 라이브러리 경로
        /// </summary>
        public string DbLibraryDirectory { get; set; }

        /// <summary>
        /// 컬럼명 변환 방식
        /// </summary>
        public ColumnNameType DbColumnNameType { get; set; }

        /// <summary>
        /// 연결문자열
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// DB 서버 IP
        /// </summary>
        public static string DbServerIP { get; set; }

        /// <summary>
        /// DB 서버 포트
        /// </summary>
        public static string DbServerPort { get; set; }

        /// <summary>
        /// DB 명
        /// </summary>
        public static string DbName { get; set; }
        /// <summary>
        /// DB 접속 아이디
        /// </summary>
        public static string DbUserID { get; set; }

        /// <summary>
        /// DB 접속 패스워드
        /// </summary>
        [DataType(DataType.Password)]
        public static string DbUserPassword { get; set; }

        /// <summary>
        /// 영구적 연결 사용 여부, Default : false
        /// </summary>
        public bool UsePermanentConnection { get; set; }

        /// <summary>
        /// 쿼리 타임아웃, default : 60
        /// </summary>
        public Int32 DbCommandTimeout { get; set; }

        // SAP 접속 정보
        /// <summary>
        /// SAP 응용 프로그램 이름
        /// </summary>
        public string SAPApplicationName { get; set; }
        /// <summary>
        /// SAP 응용 서버 IP
        /// </summary>
        public string SAPApplicationServer { get; set; }

        /// <summary>
        /// SAP Client 정보
        /// </summary>
        public string SAPClient { get; set; }

        /// <summary>
        /// SAP 접속할 User ID
        /// </summary>
        public string SAPUser { get; set; }

        /// <summary>
        /// SAP 접속할 User Password
        /// </summary>
        [DataType(DataType.Password)]
        public string SAPPassword { get; set; }

        /// <summary>
        /// SAP System 번호
        /// </summary>
        public string SAPSystem { get; set; }

        /// <summary>
        /// SAP System Number
        /// </summary>
        public Int32 SAPSystemNumber { get; set; }
        /// <summary>
        /// SAP 접속용 언어
        /// </summary>
        public string SAPLanguage { get; set; }

        /// <summary>
        /// SAP 메시지 서버
        /// </summary>
        public string SAPMessageServer { get; set; }

        /// <summary>
        /// SAP 그룹이름
        /// </summary>
        public string SAPGroupName { get; set; }
               
        /// <summary>
        /// 마지막 Error 메시지
        /// </summary>
        public string LastErrorMessage
        {
            // In ServerMode the message lives in the static ServerLastErrorMessage, shared by
            // every instance under a static lock; otherwise it is per instance.
            get
            {

                if (ServerMode)
                {
                    lock (_lockServerLastErrorMessage)
                    {
                        return ServerLastErrorMessage;
                    }
                }
                else
                {
                    return this._szLastErrorMessage;
                }
            }
            set
            {
                if (ServerMode)
                {
                    lock (_lockServerLastErrorMessage)
                    {
                        ServerLastErrorMessage = value;
                    }
                }
                else
                {
                    this._szLastErrorMessage = value;
                }
            }
        }

        /// <summary>
        /// Shared by all instances. Many methods here assign it directly as well as through
        /// LastErrorMessage, so it is updated whatever ServerMode is.
        /// </summary>
        public static string ServerLastErrorMessage { get; set; }
        private static readonly object _lockServerLastErrorMessage = new object();


        /// <summary>
        /// Null while closed and for DatabaseType.SAP, which uses _sapMgr instead.
        /// </summary>
        protected DbConnection _DbCon;
        /// <summary>
        /// Assembly loaded by Connect for MySQL, SQLite or Duzon; ExecuteReader creates its data
        /// adapter from this same assembly.
        /// </summary>
        private Assembly _AsmDB;

        /// <summary>
        /// SAP 관리자
        /// </summary>
        protected RENSANEX.Database.SAP.SAPManager _sapMgr = null;

        /// <summary>
        /// Transaction shared across calls, opened by BeginTransaction. While it is set, the
        /// execute methods attach it to their commands and leave commit or rollback to Commit and
        /// Rollback.
        /// </summary>
        protected DbTransaction _dbTransaction;

        /// <summary>
        /// 아마란스10 관리자
        /// </summary>
        //  protected 사용시 RENSANEX.Database.Amaranth 라이브러리 참조 제거하면 오류 발생.
        public AmaranthManager _amrMgr = null;


        /// <summary>
        /// Subscribers are added and removed only under _lockOnStateChangeEventHandler through the
        /// public OnStateChange accessors.
        /// </summary>
        protected event StateChangeEventHandler OnStateChangeEventHandler = null;
        protected object _lockOnStateChangeEventHandler = new object();

        /// <summary>
        /// Database Manager 생성자
        /// </summary>
        public DatabaseManager()
        {
            this.ServerMode = false;
            this.DbType = DatabaseType.POSTGRESQL;
            this.DbPlatform = DatabasePlatform.Any;
            string codebase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codebase);
            string path = Uri.UnescapeDataString(uri.Path);
            this.DbLibraryDirectory = Path.Combine(Path.GetDirectoryName(path), "Lib");

            this.DbColumnNameType = ColumnNameType.NONE;
            this.ConnectionString = String.Empty;
            this.UsePermanentConnection = false;
            this.DbCommandTimeout = 60;

            // Static, so every construction refreshes it; Connect reads it only to pick the SQLite
            // build when DbPlatform is Any.
            Is64BitOS = SystemHelper.Is64BitOSVersion();

            // SAP 정보 초기화
            this.SAPApplicationName = String.Empty;
            this.SAPApplicationServer = String.Empty;
            this.SAPClient = String.Empty;
            this.SAPUser = String.Empty;
            this.SAPPassword = String.Empty;
            this.SAPSystem = String.Empty;
            this.SAPSystemNumber = 0;
            this.SAPLanguage = String.Empty;

            this.SAPMessageServer = String.Empty;
            this.SAPGroupName = String.Empty;
        } // End of DatabaseManager Method


        private static bool Is64BitOS { get; set; }


        /// <summary>
        /// Database에 Connection을 생성
        /// </summary>
        /// <returns></returns>
        public Int32 Connect()
        {
            try
            {
                Trace.WriteLine("Connect()");
                // Database를 생성
                lock (_SyncExecute)
                {
                    // Any earlier connection and SAP session is closed first, so every Connect
                    // starts from a fresh connection object.
                    Close();
                }

                switch (this.DbType)
                {
                    case DatabaseType.ODBC:
                        this._DbCon = new OdbcConnection();
                        break;

                    case DatabaseType.OLEDB:
                        this._DbCon = new OleDbConnection();
                        break;

                    case DatabaseType.SQLSERVER:
                        this._DbCon = new SqlConnection();
                        break;

                    case DatabaseType.MYSQL:
                        // MySQL is loaded from DbLibraryDirectory by path. If the type name is not
                        // found, CreateInstance yields null, and the later ConnectionString
                        // assignment throws and ends as -91.
                        this._AsmDB = Assembly.LoadFile(String.Format(@"{0}\MySql.Data.dll", this.DbLibraryDirectory));
                        this._DbCon = (DbConnection)this._AsmDB.CreateInstance("MySql.Data.MySqlClient.MySqlConnection");
                        break;

                    case DatabaseType.SQLITE:
                        
                        // Makes sure System.Data.SQLite.dll holds the 32- or 64-bit build before
                        // loading it. x86 and x64 force the choice, and Any follows the operating
                        // system.
                        FileInfo fiSystemData;
                        string src = String.Format(@"{0}\{1}", this.DbLibraryDirectory, "System.Data.SQLite.dll"); //실행경로에 위치해 있는 임시파일
                        string dest; //실제 사용할 시스템 환경에 맞는 라이브러리 경로
                        long srclen = 0;

                        if (File.Exists(src))
                        {
                            fiSystemData = new FileInfo(src);
                            srclen = fiSystemData.Length;
                        }

                        if (this.DbPlatform == DatabasePlatform.x86)
                        {
                            dest = String.Format(@"{0}\{1}", this.DbLibraryDirectory, "System.Data.SQLite32.dll");
                        }
                        else if (this.DbPlatform == DatabasePlatform.x64)
                        {
                            dest = String.Format(@"{0}\{1}", this.DbLibraryDirectory, "System.Data.SQLite64.dll");
                        }
                        else
                        {
                        if (Is64BitOS)
                            dest = String.Format(@"{0}\{1}", this.DbLibraryDirectory, "System.Data.SQLite64.dll");
                        else
                            dest = String.Format(@"{0}\{1}", this.DbLibraryDirectory, "System.Data.SQLite32.dll");
                        }

                        // FileInfo.Length throws when the chosen build is missing, which Connect
                        // reports as -91.
                        fiSystemData = new FileInfo(dest);
                        long destlen = fiSystemData.Length;
                        // Builds are told apart by byte length only. If the loaded name is
                        // missing, srclen stays 0, so the chosen build is copied over whenever its
                        // length is nonzero.
                        if (!(srclen == destlen))
                        {
                            File.Copy(dest, src, true);
                        }

                        this._AsmDB = Assembly.LoadFile(String.Format(@"{0}\System.Data.SQLite.dll", this.DbLibraryDirectory));
                        this._DbCon = (DbConnection)this._AsmDB.CreateInstance("System.Data.SQLite.SQLiteConnection");

                        break;

                    case DatabaseType.ORACLE:
                        this._DbCon = new OracleConnection();
                        break;

                    case DatabaseType.POSTGRESQL:
                        this._DbCon = new NpgsqlConnection();
                        break;

                    case DatabaseType.DZ_SDB:
                        // The Duzon provider is read from the executable's folder, not from
                        // DbLibraryDirectory.
                        this._AsmDB = Assembly.LoadFile(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\Duzon.DBMS.Provider.dll");
                        this._DbCon = (DbConnection)this._AsmDB.CreateInstance("Duzon.DBMS.Provider.DzDBConnection");
                        break;

                    // No ADO.NET connection is created for SAP; the SAP branch below connects
                    // through SAPManager.
                    case DatabaseType.SAP:
                        break;

                   
                    // An unknown type returns -1 without setting LastErrorMessage.
                    default:                        
                        return -1;

                } // End of switch(this.DbType)

                // A fresh SAPManager is filled from the SAP properties on each Connect; a nonzero
                // result from its Connect becomes an exception so it ends as -91 with the
                // manager's message.
                if (this.DbType == DatabaseType.SAP)
                {
                    _sapMgr = new SAPManager();

                    _sapMgr.ApplicationServer = this.SAPApplicationServer;
                    _sapMgr.ApplicationName = this.SAPApplicationName;
                    _sapMgr.Client = this.SAPClient;
                    _sapMgr.System = this.SAPSystem;
                    _sapMgr.SystemNumber = this.SAPSystemNumber;
                    _sapMgr.Language = this.SAPLanguage;

                    _sapMgr.User = this.SAPUser;
                    _sapMgr.Password = this.SAPPassword;
                    _sapMgr.MessageServer = this.SAPMessageServer;
                    _sapMgr.GroupName = this.SAPGroupName;                   
                   
                    if (this._sapMgr.Connect() != 0) throw new Exception(this._sapMgr.LastErrorMessage);
                }
                else
                {
                    // For PostgreSQL and SQL Server, the static server fields replace any
                    // caller-set ConnectionString. The SQL Server string joins server and port
                    // with a comma and uses DbConnectTimeout (5 seconds unless changed). Other
                    // types use ConnectionString exactly as assigned.
                    if (this.DbType == DatabaseType.POSTGRESQL)
                    {
                        this.ConnectionString = String.Format("Host={0};Port={1};Database={2};User ID={3};Password={4}",
                            DbServerIP, DbServerPort, DbName, DbUserID, DbUserPassword);
                    }
                    else if (this.DbType == DatabaseType.SQLSERVER)
                    {
                        this.ConnectionString = "server=" + DbServerIP + "," + DbServerPort + ";database=" + DbName + ";user id=" + DbUserID + ";password=" + DbUserPassword + ";Connect Timeout=" + DbConnectTimeout + ";";
                    }

                    this._DbCon.ConnectionString = this.ConnectionString;
                    // The handler is attached before Open so the opening transition is also seen;
                    // the same handler drives the reconnection on Closed.
                    this._DbCon.StateChange += OnStateChangeInternal;
                    this._DbCon.Open();
                }
            }
            catch (Exception e)
            {
                // The error text, including the exception, is stored in both the static and the
                // instance message before -91 is returned.
                string str = "데이터베이스 연결 중 오류가 발생했습니다.\n\n" + e;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }

            return 0;
        }



        #region STJ 가능한지 테스트후, 아닌경우 사용함. 사내망 DB 조회시 타임아웃 5초.

        /// <summary>
        /// Static and shared; used only in the SQL Server connection strings of Connect and
        /// ConnectTest. The PostgreSQL strings carry no timeout.
        /// </summary>
        public static int DbConnectTimeout = 5; // 기본값

        /// <summary>
        /// Opens and then closes a throwaway connection from explicit arguments without touching
        /// _DbCon. For PostgreSQL and SQL Server codes it overwrites this.ConnectionString with the
        /// tested string, which stays behind after the test.
        /// </summary>
        public int ConnectTest(int dbType, string ip, string port, string dbName, string id, string pw)
        {
            DbConnection connTest = null;

            if (dbType == (int)DatabaseType.POSTGRESQL)
            {
                connTest = new NpgsqlConnection();
                this.ConnectionString = String.Format("Host={0};Port={1};Database={2};User ID={3};Password={4}",
                    ip, port, dbName, id, pw);
            }
            else if (dbType == (int)DatabaseType.SQLSERVER)
            {
                connTest = new SqlConnection();
                this.ConnectionString = "server=" + ip + "," + port + ";database=" + dbName + ";user id=" + id + ";password=" + pw + ";Connect Timeout=" + DbConnectTimeout +";" ;
            }
            else
            {
                // With any other type code, connTest stays null. Using it in the try throws, which
                // is caught and returned as -91, and ConnectionString keeps its old value.
                connTest = null;
            }

            try
            {
                connTest.ConnectionString = this.ConnectionString;
                connTest.Open();
            }
            catch (Exception e)
            {
                string str = "데이터베이스 연결 중 오류가 발생했습니다.\n\n" + e;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }
            finally
            {
                // Runs on both success and failure, so the test connection is closed and disposed
                // before the result is returned.
                if (connTest != null)
                {
                    if (connTest.State == ConnectionState.Open) connTest.Close();
                    connTest.Dispose();
                    connTest = null;
                }
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// 보조 Database에 Connection을 생성 ODBC 타입 전용
        /// </summary>
        /// <returns></returns>
        public Int32 Connect_Sub()
        {
            // Returns 0 without connecting when the type is not ODBC or no secondary string is
            // set, so a 0 does not show that a connection exists.
            if (this.DbType != DatabaseType.ODBC || String.IsNullOrEmpty(SubConnectionString)) return 0;

            try
            {
                // Database를 생성
                this.Close_Sub();

                _dbSubCon = new OdbcConnection();

                _dbSubCon.ConnectionString = SubConnectionString;
                // OnSubStateChange only logs, unless _bUsePermanentConnection is set, in which
                // case it also reconnects.
                _dbSubCon.StateChange += OnSubStateChange;
                _dbSubCon.Open();
            }
            catch (Exception e)
            {
                LastErrorMessage = "서브 데이터베이스 연결 중 오류가 발생했습니다.\n\n" + e;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }

            return 0;
        } // End of Connect_Sub Method

        public void Close()
        {
            if (_DbCon != null)
            {
                // The flag brackets Close so the Closed event raised here skips the reconnection
                // in OnStateChangeInternal.
                _DbClosing = true;
                if (this._DbCon.State == ConnectionState.Open) this._DbCon.Close();
                this._DbCon.Dispose();
                this._DbCon = null;
                _DbClosing = false;
            }

            // SAP RFC에 연결한 경우
            if (_sapMgr != null) _sapMgr.Close();
        }


        /// <summary>
        /// 보조 Database Connection을 종료
        /// </summary>
        public void Close_Sub()
        {
            // No closing flag is raised here; whether OnSubStateChange reopens after this depends
            // only on _bUsePermanentConnection.
            if (_dbSubCon != null)
            {
                if (this._dbSubCon.State == ConnectionState.Open) this._dbSubCon.Close();
                this._dbSubCon.Dispose();
                this._dbSubCon = null;
            }
        }


        /// <summary>
        /// Database에 Connection을 테스트
        /// </summary>
        /// <returns></returns>
        public bool TestConnection()
        {
            // Converts Connect's code to a bool. The finally closes the connection even when
            // UsePermanentConnection is set, so a permanent connection must be reopened after a
            // test.
            try
            {
                return (this.Connect() == 0 ? true : false);
            }
            finally
            {
                Close();
            }
        }

        public void BeginTransaction()
        {
            lock (_SyncExecute)
            {
                // The statements that follow run in this transaction until Commit or Rollback.
                if (this.UsePermanentConnection == false || this._DbCon == null) return;
                // Works only with a permanent, existing connection; a second call while a
                // transaction is pending keeps the existing one.
                if (this._dbTransaction == null) this._dbTransaction = this._DbCon.BeginTransaction();
            }
        }

        public void EndTransaction()
        {
        }

        /// <summary>
        /// 트랜잭션 커밋
        /// </summary>
        public void Commit()
        {
            lock (_SyncExecute)
            {
                // Without a permanent connection this is a no-op, matching BeginTransaction, which
                // never opens a transaction in that case.
                if (this.UsePermanentConnection == false || this._DbCon == null) return;

                if (this._dbTransaction != null)
                {
                    // After commit the transaction is disposed and cleared, so the execute methods
                    // go back to opening their own transactions.
                    this._dbTransaction.Commit();
                    _dbTransaction.Dispose();
                    this._dbTransaction = null;
                }
            }
        }
        

        /// <summary>
        /// 트랜잭션 롤백
        /// </summary>
        public void Rollback()
        {
            lock (_SyncExecute)
            {
                if (this.UsePermanentConnection == false || this._DbCon == null) return;

                if (this._dbTransaction != null)
                {
                    // Rolls back every statement run under the shared transaction since
                    // BeginTransaction, then clears it like Commit.
                    this._dbTransaction.Rollback();
                    _dbTransaction.Dispose();
                    this._dbTransaction = null;
                }
            }
        }


        #region [기타 static 함수]
        /// <summary>
        /// Loads the Duzon provider beside the executable and calls GetServerDbRootDir(ip, port) by
        /// reflection on a fresh instance of each type named DzDBServerInfo. If several matches
        /// exist, the last result is kept. Nothing here is caught, so load or invoke errors reach
        /// the caller.
        /// </summary>
        public static string 더존SMARTA_DB경로조회(string ip, int port)
        {
            string path = string.Empty;

            Assembly im = Assembly.LoadFile(Path.GetDirectoryName(Application.ExecutablePath) + @"\\Duzon.DBMS.Provider.dll");

            Type[] tp = im.GetTypes();

            BindingFlags flags = BindingFlags.DeclaredOnly |
                BindingFlags.Instance |
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.NonPublic;

            foreach (Type t in tp)
            {
                if (t.Name != "DzDBServerInfo")
                    continue;

                MethodInfo[] info = t.GetMethods(flags);

                object obj = Activator.CreateInstance(t);

                foreach (MethodInfo method in info)
                {
                    if (method.Name == "GetServerDbRootDir")
                    {
                        var r = method.Invoke(obj, new object[] { ip, port });
                        path = r.ToString();
                    }
                }
            }

            // The file name is appended only when a root folder was returned; otherwise the empty
            // string comes back.
            if (!string.IsNullOrEmpty(path))
            {
                path = Path.Combine(path, "FUZZYCMS.DDF");
            }

            return path;
        }


        /// <summary>
        /// Runs one statement without a result and returns 0, -1 or -91. Unlike ExecuteNonQuery, it
        /// sets no CommandTimeout and does not join _dbTransaction.
        /// </summary>
        public int ExecuteSystem(string szQuery)
        {
            DbCommand dbCmd = null;

            try
            {
                System.Threading.Monitor.Enter(_SyncExecute);

                // A non-permanent connection is always re-established. The second check covers a
                // permanent connection that was never opened or was closed.
                if (this.UsePermanentConnection == false)
                {
                    if (this.Connect() != 0)
                    {
                        this.LastErrorMessage = "데이터베이스에 연결할 수 없습니다.";
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }

                if (this._DbCon == null)
                {
                    if (this.Connect() != 0)
                    {
                        this.LastErrorMessage = "데이터베이스에 연결할 수 없습니다.";
                        Trace.WriteLine(LastErrorMessage);
                        return -1;
                    }
                }


                dbCmd = this._DbCon.CreateCommand();
                dbCmd.CommandText = szQuery;
                dbCmd.ExecuteNonQuery();

                return 0; //Success
            }
            catch (Exception ex)
            {
                this.LastErrorMessage = "데이터베이스 처리 중 오류가 발생했습니다.\n\n" + ex;
                Trace.WriteLine(LastErrorMessage);
                return -91;
            }
            finally
            {
                try
                {
                    if (dbCmd != null) dbCmd.Dispose();
                    // A non-permanent connection is closed even after an error. Any failure while
                    // cleaning up is only traced, so the lock is still released below.
                    if (this.UsePermanentConnection == false) this.Close();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }

                System.Threading.Monitor.Exit(_SyncExecute);
            }
        }
        #endregion



        #region 아마란스10 관련함수


        /// <summary>
        /// Amaranth 로그인, 토큰 생성.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="groupSeq"></param>
        /// <param name="id"></param>
        /// <param name="pwd"></param>
        /// <param name="log"></param>
        public void CreateAmaranthToken(string domain, string groupSeq, string id, string pwd, out AmaranthLog log)
        {
            // Each call replaces the previous manager and its token. The Amaranth query methods
            // below use whichever manager was created last and need one to exist.
            _amrMgr = new AmaranthManager(domain, groupSeq, id, pwd);
            _amrMgr.CreateHashNToken(out log);
        }

        public void CreateAmaranthToken(string domain, string groupSeq, string id, string pwd)
        {
            RENSANEX.Database.Amaranth.AmaranthLog logData = null;
            CreateAmaranthToken(domain, groupSeq, id, pwd, out logData);
        }

        /// <summary>
        /// GET 방식 데이터조회(Amaranth10 웹 데이터조회와 같은 방식)
        /// </summary>
        /// <param name="service"></param>
        /// <param name="gdCondition"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public DataTable AmaranthSelect(string service, GeneralDictionary gdCondition, out AmaranthLog log)
        {
            string szCondition = string.Empty;
            try
            {
                // URL Condition
                Dictionary<string, string> dicConditions = new Dictionary<string, string>();
                // Condition values are turned into strings with ToString, so a null value throws a
                // NullReferenceException, which this method does not catch.
                foreach (string key in gdCondition.Keys)
                {
                    dicConditions[key] = gdCondition[key].ToString();
                }

                DataTable dt = _amrMgr.Select(service, dicConditions, out log);


                return dt;
            }
            catch (AmaranthException ae)
            {
                // Only AmaranthException is wrapped, and its text is put in the new message; other
                // exceptions pass through unchanged.
                throw new Exception("더존아마란스10 데이터 조회 중 오류가 발생하였습니다." + "\n" + ae);
            }
        }

        /// <summary>
        /// DELETE 데이터 삭제
        /// </summary>
        /// <param name="service"></param>
        /// <param name="dt"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public DataTable AmaranthDelete(string service, DataTable dt, out AmaranthLog log)
        {
            DataTable dtSchema = _amrMgr.Delete(service, dt, out log);

            // A missing result, or one without columns, is returned as null so callers test only
            // for null. Insert and Update below follow the same rule.
            if (dtSchema == null || dtSchema.Columns.Count == 0)
            {
                return null;
            }

            return dtSchema;
        }
        /// <summary>
        /// INSERT 데이터 추가
        /// </summary>
        /// <param name="service"></param>
        /// <param name="dt"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public DataTable AmaranthInsert(string service, DataTable dt, out AmaranthLog log)
        {
            DataTable dtSchema = _amrMgr.Insert(service, dt, out log);

            if (dtSchema == null || dtSchema.Columns.Count == 0)
            {
                return null;
            }

            return dtSchema;
        }

        /// <summary>
        /// PATCH 데이터수정
        /// </summary>
        /// <param name="service"></param>
        /// <param name="dt"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public DataTable AmaranthUpdate(string service, DataTable dt, out AmaranthLog log)
        {
            DataTable dtSchema = _amrMgr.Update(service, dt, out log);

            if (dtSchema == null || dtSchema.Columns.Count == 0)
            {
                return null;
            }

            return dtSchema;
        }



        #endregion




        /// <summary>
        /// 데이터베이스 상태 변경시 동작
        /// </summary>
        public event StateChangeEventHandler OnStateChange
        {
            // Custom accessors let subscribers be added and removed under a lock;
            // OnStateChangeInternal raises the stored delegate.
            add
            {
                lock (_lockOnStateChangeEventHandler)
                {
                    OnStateChangeEventHandler += value;
                }
            }
            remove
            {
                lock (_lockOnStateChangeEventHandler)
                {
                    OnStateChangeEventHandler -= value;
                }
            }
        }

        public void OnSubStateChange(Object sender, StateChangeEventArgs e)
        {
            if (e.CurrentState == ConnectionState.Open)
            {
                Trace.WriteLine("SubDBM : 연결되었습니다.");
            }
            else if (e.CurrentState == ConnectionState.Closed)
            {
                Trace.WriteLine("SubDBM : 연결이 종료되었습니다.");

                // Reopens the secondary connection after any close, including one from Close_Sub,
                // when _bUsePermanentConnection is set and the connection object still exists.
                if (this._bUsePermanentConnection == true && this._dbSubCon != null && !string.IsNullOrEmpty(SubConnectionString))
                {
                    this.Connect_Sub();
                }
            }
        }

        /// <summary>
        /// 데이터베이스가 닫힌 상태일 경우 심각한 오류 발생시 return됨. 즉, Close되지 않고 생성 되었다고 return되는 경우가 발생함. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnStateChangeInternal(Object sender, StateChangeEventArgs e)
        {
            if (e.CurrentState == ConnectionState.Open)
            {
                Trace.WriteLine("DBM : 연결되었습니다.");
            }
            else if (e.CurrentState == ConnectionState.Closed)
            {
                Trace.WriteLine("DBM : 연결이 종료되었습니다.");

                // Reconnects only after a close that happened outside Close, with a permanent
                // connection and a known connection string. Connect replaces _DbCon with a new
                // object, so the one that raised this event is discarded.
                if (!this._DbClosing && this.UsePermanentConnection == true && this._DbCon != null && !String.IsNullOrEmpty(ConnectionString))
                {
                    this.Connect();
                }
            }

            // Subscribers are told after any reconnection attempt, and they receive this manager
            // as sender, not the provider connection.
            if (OnStateChangeEventHandler != null) OnStateChangeEventHandler(this, e);
        }

        /// <summary>
        /// 지정된 Dataset 이하 모든 Table, Column Name을 대문자로 변환
        /// </summary>
        /// <param name="ds"></param>
        private static void ColumnNameToUpper(DataSet ds)
        {
            // Renames columns in place for every table in the set; a null set is ignored.
            // ColumnNameToLower below works the same way.
            if (ds == null) return;

            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataColumn cm in dt.Columns)
                {
                    cm.ColumnName = cm.ColumnName.ToUpper();
                }
            }
        }


        /// <summary>
        /// 지정된 Dataset 이하 모든 Table, Column Name을 소문자로 변환
        /// </summary>
        /// <param name="ds"></param>
        public static void ColumnNameToLower(DataSet ds)
        {
            if (ds == null) return;

            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataColumn cm in dt.Columns)
                {
                    cm.ColumnName = cm.ColumnName.ToLower();
                }
            }
        }


        /// <summary>
        /// Only SQLite is handled, through a ChangePassword(string) method found by reflection on
        /// the connection. With a permanent connection, the existing _DbCon is used as it is, so it
        /// must already be open.
        /// </summary>
        public bool ChangePassword(string NewPassword)
        {
            try
            {
                if (this.DbType == DatabaseType.SQLITE)
                {
                    if (this.UsePermanentConnection == false)
                    {
                        if (this.Connect() != 0)
                        {
                            string str = "데이터베이스에 연결할 수 없습니다.";
                            ServerLastErrorMessage = str;
                            LastErrorMessage = str;
                            Trace.WriteLine(LastErrorMessage);
                            return false;
                        }
                    }

                    MethodInfo method = this._DbCon.GetType().GetMethod("ChangePassword", new Type[] { Type.GetType("System.String") });
                    method.Invoke(this._DbCon, new object[] { NewPassword });
                    return true;
                }
                else
                {
                    string str = "데이터베이스 비밀번호 변경은 SQLite 엔진만 지원합니다.";
                    ServerLastErrorMessage = str;
                    LastErrorMessage = str;
                    return false;
                }
            }
            catch (Exception ex)
            {
                string str = "데이터베이스 비밀번호 변경 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return false;
            }
            finally
            {
                // Runs after the return value is chosen, so a non-permanent connection is closed
                // on success, on refusal and on error.
                if (this.UsePermanentConnection == false) this.Close();
            }
        }


        public DataTable GetSchemaTable()
        {
            try
            {
                // The type is checked before connecting, so other providers get null and a message
                // without any connection being made.
                if (this.DbType != DatabaseType.OLEDB)
                {
                    string msg = "데이터베이스 테이블스키마는 OLEDB만 지원합니다.";
                    ServerLastErrorMessage = msg;
                    LastErrorMessage = msg;
                    return null;
                }

                if (this.UsePermanentConnection == false)
                {
                    if (this.Connect() != 0)
                    {
                        string str = "데이터베이스에 연결할 수 없습니다.";
                        ServerLastErrorMessage = str;
                        LastErrorMessage = str;
                        Trace.WriteLine(LastErrorMessage);
                        return null;
                    }
                }

                MethodInfo method = this._DbCon.GetType().GetMethod("GetOleDbSchemaTable", new Type[] { Type.GetType("System.Guid"), Type.GetType("System.Object[]") });
                // The four restrictions are catalog, schema, table name and table type, so only
                // entries of type TABLE come back and views and system tables are left out.
                DataTable dataTable = (DataTable)method.Invoke(this._DbCon, new object[] { OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" } });

                return dataTable; //Success
            }
            catch (Exception ex)
            {
                string str = "데이터베이스 테이블스키마 조회 중 오류가 발생했습니다.\n\n" + ex;
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return null;
            }
            finally
            {
                if (this.UsePermanentConnection == false) this.Close();
            }
        }

    }
}
