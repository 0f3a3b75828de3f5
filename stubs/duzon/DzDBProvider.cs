// Stand-in for the vendor's Duzon.DBMS.Provider.dll (the Duzon SMART A database provider), which
// can't be had here. It has only what DatabaseManager's DZ_SDB type and 더존SMARTA_DB경로조회 use:
// DzDBConnection hands its work on to an ODBC connection (its connection string is an ODBC one),
// DzDBDataAdapter fills through that connection's commands, and DzDBServerInfo answers a server's
// database root folder from the setting DZDB_SERVERS ("ip:port=folder" entries joined by ';').
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace Duzon.DBMS.Provider
{
    public class DzDBConnection : DbConnection
    {
        private readonly OdbcConnection inner = new OdbcConnection();

        public DzDBConnection()
        {
            inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }

        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand() { return inner.CreateCommand(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public class DzDBDataAdapter : DbDataAdapter
    {
    }

    public class DzDBServerInfo
    {
        /// <summary>
        /// The database root folder of the server at ip:port, or "" for a server the setting does not name.
        /// </summary>
        public string GetServerDbRootDir(string ip, int port)
        {
            string servers = Environment.GetEnvironmentVariable("DZDB_SERVERS") ?? "";
            foreach (string entry in servers.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0 && entry.Substring(0, eq).Trim() == ip + ":" + port) return entry.Substring(eq + 1).Trim();
            }
            return string.Empty;
        }
    }
}
