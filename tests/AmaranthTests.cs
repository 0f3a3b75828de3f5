using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using RENSANEX.Common.Data;
using RENSANEX.Database.Amaranth;
using RENSANEX.Database.Management;

namespace RENSANEX.Tests
{
    /// <summary>
    /// Starts the Amaranth10 API stand-in (stubs/amaranth) on a free loopback port.
    /// </summary>
    public sealed class AmaranthServer : IDisposable
    {
        readonly Process process;
        public readonly string Domain;

        public AmaranthServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Amaranth.StandIn.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " erpuser erppass") { UseShellExecute = false, RedirectStandardOutput = true });
            process.StandardOutput.ReadLine();
            Domain = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit(5000);
        }
    }

    public class AmaranthTests : IClassFixture<AmaranthServer>
    {
        readonly string domain;
        public AmaranthTests(AmaranthServer server) { domain = server.Domain; }

        static DataTable Rows(params string[][] rows)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("acctTrSeq");
            dt.Columns.Add("trAmt");
            foreach (string[] r in rows) dt.Rows.Add(r);
            return dt;
        }

        [Fact]
        public void Amaranth_InsertsSelectsUpdatesAndDeletes()
        {
            DatabaseManager dm = new DatabaseManager();
            AmaranthLog log;
            dm.CreateAmaranthToken(domain, "gs1", "erpuser", "erppass", out log);
            Assert.Contains("password=****", log.RequestMessage);
            string service = AmaranthManager.ApiService.계좌거래내역;
            DataTable done = dm.AmaranthInsert(service, Rows(new[] { "1", "1000" }, new[] { "2", "2000" }), out log);
            Assert.Equal("S", done.Rows[1]["RESULT"]);

            GeneralDictionary all = new GeneralDictionary();
            all["page"] = 1;
            all["pageRowCount"] = 50;
            DataTable dt = dm.AmaranthSelect(service, all, out log);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("2000", dt.Rows[1]["trAmt"]);

            // The update merges trAmt 2500 into the stored item with key "2". The delete removes
            // key "1", whose empty amount is never compared. That leaves a single row at 2500.
            dm.AmaranthUpdate(service, Rows(new[] { "2", "2500" }), out log);
            dm.AmaranthDelete(service, Rows(new[] { "1", "" }), out log);
            dt = dm.AmaranthSelect(service, all, out log);
            Assert.Single(dt.Rows);
            Assert.Equal("2500", dt.Rows[0]["trAmt"]);
            // Each service has its own store, so a service nothing was inserted into returns no
            // rows.
            Assert.Empty(dm.AmaranthSelect(AmaranthManager.ApiService.카드승인내역, all, out log).Rows);
            Exception unknown = Assert.Throws<Exception>(() => dm.AmaranthSelect("NO_SUCH_SERVICE", all, out log));
            Assert.Contains("NO_SUCH_SERVICE", unknown.Message);
        }

        [Fact]
        public void Amaranth_WrongPasswordThrowsTheServersMessage()
        {
            DatabaseManager dm = new DatabaseManager();
            Exception ex = Assert.Throws<Exception>(() => dm.CreateAmaranthToken(domain, "gs1", "erpuser", "wrong"));
            Assert.Equal("아이디 또는 비밀번호가 일치하지 않습니다.", ex.Message);
        }
    }
}
