/*
 * Runs DatabaseManager against ODBC, PostgreSQL, MySQL and SQLite. The tests create uniquely named
 * tables, run single, parameterised and batch statements, and read results as DataSets or live
 * DbDataReaders. They also check transactions, mirroring to a second DSN, progress callbacks and
 * error codes. The static constructor fills DatabaseManager's static server defaults, which a
 * POSTGRESQL manager without a ConnectionString relies on. Codes seen here are 0 for success, 1
 * for an empty query and -91 for a failing connection or statement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Xunit;
using RENSANEX.Database.Management;

namespace RENSANEX.Tests
{
    /// <summary>
    /// Runs against the servers and DSNs that .ci/services starts and registers.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// ODBC strings for the two registered DSNs; Odbc() defaults to the first, and the second
        /// is the mirror target in SubConnection_MirrorsBatches.
        /// </summary>
        public const string OdbcPg = "DSN=RENSANEX_PG;UID=rensanex;PWD=rensanex";
        public const string OdbcPg2 = "DSN=RENSANEX_PG2;UID=rensanex;PWD=rensanex";

        /// <summary>
        /// C# runs this before the first static method call or instance of DatabaseTests, so Table
        /// called from other test classes also triggers it; reading the const fields alone does
        /// not.
        /// </summary>
        static DatabaseTests()
        {
            DatabaseManager.DbServerIP = "127.0.0.1";
            DatabaseManager.DbServerPort = "5432";
            DatabaseManager.DbName = "rensanex";
            DatabaseManager.DbUserID = "rensanex";
            DatabaseManager.DbUserPassword = "rensanex";
        }

        public static DatabaseManager Odbc(string connectionString = OdbcPg)
        {
            return new DatabaseManager { DbType = DatabaseType.ODBC, ConnectionString = connectionString };
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, so "gw" becomes something like
        /// "gw_3f9a1c2b" and repeated runs get distinct tables.
        /// </summary>
        internal static string Table(string prefix)
        {
            return prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Reads COUNT(*) through the DataSet overload; Convert.ToInt32 accepts whichever numeric
        /// type the provider boxes for the count.
        /// </summary>
        static int Count(DatabaseManager dm, string table)
        {
            DataSet ds;
            Assert.Equal(0, dm.ExecuteReader("SELECT COUNT(*) AS N FROM " + table, out ds));
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }

        [Fact]
        public void Connect_WorksForEachServedType()
        {
            Assert.True(Odbc().TestConnection());
            // No ConnectionString is given, so this relies on the static defaults set in the
            // static constructor.
            Assert.True(new DatabaseManager { DbType = DatabaseType.POSTGRESQL }.TestConnection());
            DatabaseManager my = new DatabaseManager { DbType = DatabaseType.MYSQL, ConnectionString = "Server=127.0.0.1;Port=3306;Database=rensanex;Uid=rensanex;Pwd=rensanex;SslMode=None" };
            Assert.True(my.TestConnection(), my.LastErrorMessage);
            DatabaseManager lite = new DatabaseManager { DbType = DatabaseType.SQLITE, ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Table("lite") + ".db") };
            int n;
            // The SQLite database file is created under the temp path. ExecuteNonQuery reports
            // affected rows through n, giving 2 for the two-row insert, and ChangePassword still
            // returns false for this connection.
            Assert.True(0 == lite.Connect(), lite.LastErrorMessage);
            Assert.Equal(0, lite.ExecuteNonQuery("CREATE TABLE t (id INTEGER, name TEXT)", out n));
            Assert.Equal(0, lite.ExecuteNonQuery("INSERT INTO t VALUES (1, 'kim'), (2, 'lee')", out n));
            Assert.Equal(2, n);
            DataSet ds;
            Assert.Equal(0, lite.ExecuteReader("SELECT name FROM t ORDER BY id", out ds));
            Assert.Equal("lee", ds.Tables[0].Rows[1]["name"]);
            Assert.False(lite.ChangePassword("secret"));
        }

        [Fact]
        public void Connect_WrongPasswordFails()
        {
            DatabaseManager dm = Odbc("DSN=RENSANEX_PG;UID=rensanex;PWD=wrong");
            Assert.False(dm.TestConnection());
            Assert.Contains("데이터베이스 연결 중 오류", dm.LastErrorMessage);
            // ConnectTest takes the type as an int plus host, port, database, user and password.
            // The wrong password gives -91, and so does the ODBC type given these parts. The
            // correct PostgreSQL parts give 0.
            Assert.Equal(-91, dm.ConnectTest((int)DatabaseType.POSTGRESQL, "127.0.0.1", "5432", "rensanex", "rensanex", "wrong"));
            Assert.Equal(0, dm.ConnectTest((int)DatabaseType.POSTGRESQL, "127.0.0.1", "5432", "rensanex", "rensanex", "rensanex"));
            Assert.Equal(-91, dm.ConnectTest((int)DatabaseType.ODBC, "127.0.0.1", "5432", "rensanex", "rensanex", "rensanex"));
        }

        [Fact]
        public void ExecuteReader_ConvertsColumnNamesAndReadsOnEitherConnection()
        {
            // ColumnNameType.UPPER rewrites the alias MixedCase to MIXEDCASE, and the overload
            // with a name sets DataSet.DataSetName to "RESULT".
            DatabaseManager dm = new DatabaseManager { DbType = DatabaseType.POSTGRESQL, DbColumnNameType = ColumnNameType.UPPER };
            DataSet ds;
            Assert.Equal(0, dm.ExecuteReader("SELECT 1 AS MixedCase, 'x' AS other", "RESULT", out ds));
            Assert.Equal("RESULT", ds.DataSetName);
            Assert.Equal("MIXEDCASE", ds.Tables[0].Columns[0].ColumnName);
            dm = Odbc();
            dm.DbColumnNameType = ColumnNameType.LOWER;
            // LOWER applies even to a quoted mixed-case alias, and a failing query returns -91 and
            // sets ds to null.
            Assert.Equal(0, dm.ExecuteReader("SELECT 1 AS \"MixedCase\"", out ds));
            Assert.Equal("mixedcase", ds.Tables[0].Columns[0].ColumnName);
            Assert.Equal(-91, dm.ExecuteReader("SELECT * FROM no_such_table", out ds));
            Assert.Null(ds);

            // The reader overload is tried without and then with a permanent connection, which
            // needs Connect first. Each reader is closed before the next query, and
            // generate_series 1..3 must sum to 6. Close at the end releases the permanent
            // connection.
            foreach (bool permanent in new[] { false, true })
            {
                dm.UsePermanentConnection = permanent;
                if (permanent) Assert.Equal(0, dm.Connect());
                DbDataReader reader;
                Assert.Equal(0, dm.ExecuteReader("SELECT generate_series(1,3) AS n", out reader));
                int sum = 0;
                while (reader.Read()) sum += Convert.ToInt32(reader[0]);
                reader.Close();
                Assert.Equal(6, sum);
            }
            dm.Close();
        }

        [Fact]
        public void ExecuteNonQuery_TakesParametersOfEachProvider()
        {
            string t = Table("param");
            DatabaseManager odbc = Odbc();
            int n;
            Assert.Equal(0, odbc.ExecuteNonQuery("CREATE TABLE " + t + " (id int, name varchar(20))", out n));
            // ODBC takes positional ? markers filled from the dictionary, while POSTGRESQL takes
            // @name markers; the null value is stored as SQL NULL and reads back as DBNull.Value.
            Assert.Equal(0, odbc.ExecuteNonQuery("INSERT INTO " + t + " VALUES (?, ?)", new Dictionary<string, Object> { { "id", 1 }, { "name", null } }, out n));
            Assert.Equal(1, n);
            DatabaseManager pg = new DatabaseManager { DbType = DatabaseType.POSTGRESQL };
            Assert.Equal(0, pg.ExecuteNonQuery("INSERT INTO " + t + " VALUES (@id, @name)", new Dictionary<string, Object> { { "id", 2 }, { "name", "lee" } }, out n));
            Assert.Equal(1, n);
            DataSet ds;
            Assert.Equal(0, odbc.ExecuteReader("SELECT name FROM " + t + " ORDER BY id", out ds));
            Assert.Equal(DBNull.Value, ds.Tables[0].Rows[0]["name"]);
            Assert.Equal("lee", ds.Tables[0].Rows[1]["name"]);
        }

        [Fact]
        public void ExecuteNonQuery_CountsRowsAndRollsBackFailingBatch()
        {
            string t = Table("batch");
            DatabaseManager dm = Odbc();
            int n;
            Assert.Equal(0, dm.ExecuteNonQuery("CREATE TABLE " + t + " (id int, name varchar(20))", out n));
            // A whitespace-only query returns 1 instead of -91. The ArrayList and string-array
            // batch overloads return only a status, while the single-statement overload puts the
            // UPDATE's 2 affected rows in n.
            Assert.Equal(1, dm.ExecuteNonQuery("   ", out n));
            Assert.Equal(0, dm.ExecuteNonQuery(new ArrayList { "INSERT INTO " + t + " VALUES (1, 'a')", "INSERT INTO " + t + " VALUES (2, 'b')" }));
            Assert.Equal(0, dm.ExecuteNonQuery("UPDATE " + t + " SET name = 'z'", out n));
            Assert.Equal(2, n);

            List<string> progress = new List<string>();
            // The callback gets a label and a position. With the maximum set to 2, the two
            // non-empty statements report 1/2 and 2/2 as 50 and 100, so the empty middle entry
            // does not count.
            dm.setProgressWindowFunc((gbn, pos) => progress.Add(gbn + pos));
            dm.setMaxProgressWindow(2);
            Assert.Equal(0, dm.ExecuteNonQuery(new[] { "INSERT INTO " + t + " VALUES (3, 'c')", "", "INSERT INTO " + t + " VALUES (4, 'd')" }));
            Assert.Equal(new[] { "POSITION50", "POSITION100" }, progress);
            dm.setMaxProgressWindow(3);
            // The second statement fails, so the batch returns -91 and the first insert is rolled
            // back; the table keeps only rows 1 to 4.
            Assert.Equal(-91, dm.ExecuteNonQuery(new[] { "INSERT INTO " + t + " VALUES (5, 'e')", "INSERT INTO no_such_table VALUES (1)" }));
            Assert.Equal(4, Count(dm, t));
            // ExecuteSystem returns 0 for the drop and -91 once the table is already gone.
            Assert.Equal(0, dm.ExecuteSystem("DROP TABLE " + t));
            Assert.Equal(-91, dm.ExecuteSystem("DROP TABLE " + t));
        }

        [Fact]
        public void Transaction_OnPermanentConnectionCommitsOrRollsBack()
        {
            string t = Table("tx");
            DatabaseManager dm = Odbc();
            int n;
            Assert.Equal(0, dm.ExecuteNonQuery("CREATE TABLE " + t + " (id int)", out n));
            // The table is created before switching to a permanent connection. After Connect,
            // BeginTransaction covers both single and batch statements, and Count on the same
            // manager sees the 2 uncommitted rows.
            dm.UsePermanentConnection = true;
            Assert.Equal(0, dm.Connect());
            dm.BeginTransaction();
            Assert.Equal(0, dm.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1)", out n));
            Assert.Equal(0, dm.ExecuteNonQuery(new[] { "INSERT INTO " + t + " VALUES (2)" }));
            Assert.Equal(2, Count(dm, t));
            DbDataReader reader;
            Assert.Equal(0, dm.ExecuteReader("SELECT id FROM " + t, out reader));
            Assert.True(reader.Read());
            reader.Close();
            // Rollback comes after the reader is closed, and the same manager then counts 0 rows.
            dm.Rollback();
            Assert.Equal(0, Count(dm, t));
            dm.BeginTransaction();
            Assert.Equal(0, dm.ExecuteNonQuery(new ArrayList { "INSERT INTO " + t + " VALUES (3)" }));
            // After Commit and Close, a separate manager on its own connection sees the one
            // committed row.
            dm.Commit();
            dm.Close();
            Assert.Equal(1, Count(Odbc(), t));
        }

        [Fact]
        public void SubConnection_MirrorsBatches()
        {
            string t = Table("sub");
            DatabaseManager dm = Odbc();
            // With SubConnectionString set, batches and the parameterised statement also run on
            // the second DSN, and the failing batch is rolled back on both, so each database ends
            // with rows 7 and 9 only.
            dm.SubConnectionString = OdbcPg2;
            Assert.Equal(0, dm.ExecuteNonQuery(new[] { "CREATE TABLE " + t + " (id int)", "INSERT INTO " + t + " VALUES (7)" }));
            Assert.Equal(-91, dm.ExecuteNonQuery(new[] { "INSERT INTO " + t + " VALUES (8)", "INSERT INTO no_such_table VALUES (1)" }));
            int n;
            Assert.Equal(0, dm.ExecuteNonQuery("INSERT INTO " + t + " VALUES (?)", new Dictionary<string, Object> { { "id", 9 } }, out n));
            Assert.Equal(2, Count(Odbc(OdbcPg2), t));
            Assert.Equal(2, Count(Odbc(), t));
        }

        [Fact]
        public void ServerMode_SetsTheSharedMessageBeforeAnyError()
        {
            // ServerLastErrorMessage is static and shared by all managers, so it is cleared first;
            // in ServerMode the empty-query message is written there and the call returns 1.
            DatabaseManager.ServerLastErrorMessage = null;
            DatabaseManager dm = Odbc();
            dm.ServerMode = true;
            int n;
            Assert.Equal(1, dm.ExecuteNonQuery(" ", new Dictionary<string, Object>(), out n));
            Assert.Equal("쿼리문이 지정되지 않았습니다.", DatabaseManager.ServerLastErrorMessage);
        }

        [Fact]
        public void ChangePasswordAndSchemaTable_RefuseOtherTypes()
        {
            DatabaseManager dm = Odbc();
            // ChangePassword and GetSchemaTable are each limited to one database type, named in
            // the error text, and they refuse ODBC with false and null.
            Assert.False(dm.ChangePassword("x"));
            Assert.Contains("SQLite", dm.LastErrorMessage);
            Assert.Null(dm.GetSchemaTable());
            Assert.Contains("OLEDB", dm.LastErrorMessage);
        }

        [Fact]
        public void DatabaseController_HandsOutManagersInTurn()
        {
            // GetDatabaseManager hands out QueueSize managers in turn; with QueueSize 3, calls 2
            // and 3 return other managers and call 4 returns the first again.
            DatabaseController dc = new DatabaseController();
            DatabaseManager first = dc.GetDatabaseManager();
            for (int i = 1; i < dc.QueueSize; i++) Assert.NotSame(first, dc.GetDatabaseManager());
            Assert.Same(first, dc.GetDatabaseManager());
        }
    }
}
