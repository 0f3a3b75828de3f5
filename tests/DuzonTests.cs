/*
 * Runs DatabaseManager with DbType DZ_SDB over the PostgreSQL ODBC string, covering connect, batch
 * and single statements and upper-cased column names. It also checks that the static
 * 더존SMARTA_DB경로조회 resolves a server address and port to a database file path from the DZDB_SERVERS
 * environment variable.
 */
using System;
using System.Data;
using System.IO;
using Xunit;
using RENSANEX.Database.Management;

namespace RENSANEX.Tests
{
    /// <summary>
    /// DbType DZ_SDB with the provider's stand-in (stubs/duzon) beside the test runner.
    /// </summary>
    public class DuzonTests
    {
        [Fact]
        public void DzSdb_ConnectsQueriesAndRunsStatements()
        {
            DatabaseManager dm = new DatabaseManager { DbType = DatabaseType.DZ_SDB, ConnectionString = DatabaseTests.OdbcPg, DbColumnNameType = ColumnNameType.UPPER };
            Assert.True(dm.TestConnection(), dm.LastErrorMessage);
            string t = DatabaseTests.Table("dz");
            int n;
            Assert.Equal(0, dm.ExecuteNonQuery(new[] { "CREATE TABLE " + t + " (cd varchar(5))", "INSERT INTO " + t + " VALUES ('A'), ('B')" }));
            Assert.Equal(0, dm.ExecuteNonQuery("DELETE FROM " + t + " WHERE cd = 'A'", out n));
            Assert.Equal(1, n);
            DataSet ds;
            Assert.Equal(0, dm.ExecuteReader("SELECT cd FROM " + t, out ds));
            Assert.Equal("B", ds.Tables[0].Rows[0]["CD"]);
        }

        [Fact]
        public void SmartADbPath_AnswersTheConfiguredServerOnly()
        {
            // Entries are ip:port=folder pairs separated by semicolons; a matching address and
            // port yields the folder joined with FUZZYCMS.DDF, and an unlisted port yields an
            // empty string.
            Environment.SetEnvironmentVariable("DZDB_SERVERS", "127.0.0.1:1433=/data/smarta;127.0.0.2:1433=/other");
            Assert.Equal(Path.Combine("/data/smarta", "FUZZYCMS.DDF"), DatabaseManager.더존SMARTA_DB경로조회("127.0.0.1", 1433));
            Assert.Equal("", DatabaseManager.더존SMARTA_DB경로조회("127.0.0.1", 1500));
        }
    }
}
