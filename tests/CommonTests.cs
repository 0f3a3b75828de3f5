/*
 * Exercises RENSANEX.Common helpers directly. Command lines run through CommandProcessor on a
 * small accounts table, and DataHelper builds SQL scripts, joins and converts text. Other tests
 * cover settings and ini stores, culture switching, GZip/Base64 compression, JSON paths, key
 * generation, file logging and caller lookup. Several tests touch process-wide state:
 * ControlConfig and Localizer are static, and LogWrite's test writes an AppDirectory value into
 * the current user's registry. The settings, ini and log tests also leave files under the temp
 * folder or the app folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Xunit;
using RENSANEX.Common.Command;
using RENSANEX.Common.Data;
using RENSANEX.Common.IO;
using RENSANEX.Common.Localization;
using RENSANEX.Common.MultiResources;
using RENSANEX.Common.Utility;

namespace RENSANEX.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// AcceptChanges marks the three rows as Unchanged, so rows that a test adds afterwards are
        /// the only ones in the Added state.
        /// </summary>
        static DataTable Accounts()
        {
            DataTable dt = new DataTable("ACCT");
            dt.Columns.Add("CODE");
            dt.Columns.Add("AMOUNT");
            dt.Rows.Add("A1", " 1,200 ");
            dt.Rows.Add("A2", "abc");
            dt.Rows.Add("A3", "50");
            dt.AcceptChanges();
            return dt;
        }

        [Fact]
        public void CommandProcessor_RunsColumnAndFilterCommands()
        {
            CommandProcessor cp = new CommandProcessor();
            DataTable dt = Accounts();
            object result;
            // The quotes keep "KB Bank" together as a single argument, and every row gets that
            // value.
            Assert.Equal(0, cp.ExecuteCommadLine("addcol BANK \"KB Bank\"", dt, out result));
            Assert.Equal("KB Bank", dt.Rows[0]["BANK"]);
            // The row holding "abc" is dropped, and " 1,200 " is trimmed and loses its group
            // separator to become "1200", leaving A1 and A3.
            Assert.Equal(0, cp.ExecuteCommadLine("chknumcol AMOUNT", dt, out result));
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("1200", dt.Rows[0]["AMOUNT"]);
            // The command name is matched regardless of case; the quoted argument is a row filter,
            // and matching rows are deleted.
            Assert.Equal(0, cp.ExecuteCommadLine("SELNDEL \"CODE = 'A3'\"", dt, out result));
            Assert.Single(dt.Rows);
            dt.Rows[0]["CODE"] = "1234567890";
            Assert.Equal(0, cp.ExecuteCommadLine("formatcol CODE CompanyRegNumber", dt, out result));
            // Ten digits are formatted into 3-2-5 groups.
            Assert.Equal("123-45-67890", dt.Rows[0]["CODE"]);
        }

        [Fact]
        public void CommandProcessor_ReportsCommentsUnknownAndFailingCommands()
        {
            CommandProcessor cp = new CommandProcessor();
            DataTable dt = Accounts();
            object result;
            Assert.Equal(1, cp.ExecuteCommadLine("   ", dt, out result));
            Assert.Equal(2, cp.ExecuteCommadLine("# addcol X", dt, out result));
            Assert.Equal(-2, cp.ExecuteCommadLine("nosuch AMOUNT", dt, out result));
            Assert.Contains("nosuch", cp.LastErrorMessage);
            Assert.Equal(-3, cp.ExecuteCommadLine("formatcol AMOUNT NoFormat", dt, out result));
            Assert.Equal(-91, cp.ExecuteCommadLine("selndel \"CODE ==\"", dt, out result));
            Assert.Equal(-91, cp.ExecuteCommadLine("chkdtcol CODE", dt, out result));
            Assert.Equal(-91, cp.ExecuteCommadLine("repvalcol CODE", dt, out result));
            // None of the failing commands changed the table: all three rows remain, in their
            // original order.
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal("A1", dt.Rows[0]["CODE"]);
        }

        [Fact]
        public void CommandProcessor_ChecksRowsNotYetAcceptedAndEncodesByCodePage()
        {
            CommandProcessor cp = new CommandProcessor();
            DataTable dt = Accounts();
            dt.Rows.Add("A4", "x");
            object result;
            // A4 "x" is still in the Added state and is removed together with A2 "abc", so the
            // rows not yet accepted are checked as well.
            Assert.Equal(0, cp.ExecuteCommadLine("chknumcol AMOUNT", dt, out result));
            Assert.Equal(2, dt.Rows.Count);
            dt.Rows.Add("A5", "2024-01-05");
            dt.Rows.Add("A6", "2024-1");
            // Only "2024-01-05" survives, stored as "20240105"; "1200", "50" and "2024-1" are all
            // dropped.
            Assert.Equal(0, cp.ExecuteCommadLine("chkdtcol AMOUNT 8 8", dt, out result));
            Assert.Single(dt.Rows);
            Assert.Equal("20240105", dt.Rows[0]["AMOUNT"]);
            dt.Rows[0]["CODE"] = "é";
            // The UTF-8 bytes of "é" (C3 A9) are read back as ISO-8859-1 (code page 28591), giving
            // the two characters "Ã©".
            Assert.Equal(0, cp.ExecuteCommadLine("encodevalcol 65001 28591 CODE", dt, out result));
            Assert.Equal("Ã©", dt.Rows[0]["CODE"]);
        }

        [Fact]
        public void DataHelper_GeneratesUpsertScriptsInBothStyles()
        {
            GeneralDictionary map = new GeneralDictionary();
            map["CODE"] = "acct_cd";
            map["AMOUNT"] = "amt";
            string sql;
            DataTable dt = Accounts();
            dt.Rows[0]["CODE"] = "O'K";
            // The map renames CODE and AMOUNT to acct_cd and amt, and the key is named by its
            // mapped name. The MSSQL style wraps each row in IF EXISTS and doubles the quote in
            // "O'K".
            Assert.Equal(0, DataHelper.DataTable_GenerateSqlInsertUpdates(dt, "[acct]", map, new[] { "acct_cd" }, "MSSQL", out sql));
            Assert.Contains("IF EXISTS ( SELECT 1 FROM [acct] WHERE [acct_cd] = 'O''K' )", sql);
            Assert.Contains("INSERT INTO [acct] ([acct_cd], [amt]) \tVALUES('O''K', ' 1,200 ');", sql);

            dt = Accounts();
            // The POSTGRESQL style builds a WITH UPSERT statement whose INSERT ... SELECT carries
            // the row's values.
            Assert.Equal(0, DataHelper.DataTable_GenerateSqlInsertUpdates(dt, "acct", map, new[] { "acct_cd" }, "POSTGRESQL", out sql));
            Assert.Contains("WITH UPSERT AS ( UPDATE acct SET acct_cd = 'A2', amt = 'abc' WHERE acct_cd = 'A2'", sql);
            Assert.Contains("INSERT INTO acct ( acct_cd, amt ) SELECT 'A2', 'abc'", sql);
            // The key NOKEY is not a column of the table, and the result is -3.
            Assert.Equal(-3, DataHelper.DataTable_GenerateSqlInsertUpdates(Accounts(), "acct", null, new[] { "NOKEY" }, "MSSQL", out sql));

            // Brackets in values stay; only the identifiers lose theirs.
            dt = Accounts();
            dt.Rows[1]["AMOUNT"] = "[x]";
            ArrayList cols = new ArrayList { "CODE", "AMOUNT" }, key = new ArrayList { "CODE" };
            Assert.Contains("VALUES('A2', '[x]');", DataHelper.GenerateSqlInserts(cols, dt, "acct"));
            Assert.Contains("UPDATE acct SET CODE = 'A2', AMOUNT = '[x]' WHERE CODE = 'A2';", DataHelper.GenerateSqlUpdates(cols, key, dt, "acct"));
            Assert.Contains("DELETE FROM acct WHERE AMOUNT = '[x]';", DataHelper.GenerateSqlDeletes(new ArrayList { "AMOUNT" }, dt, "acct"));
            Assert.Contains("AMOUNT = '[x]' WHERE CODE = 'A2'", DataHelper.GenerateSqlInsertUpdates(cols, key, dt, "acct"));
            GeneralDictionary update = new GeneralDictionary();
            update["AMOUNT"] = "AMOUNT";
            string[] arSql;
            // With this overload, only the columns named in update appear in the SET clause; the
            // key column is used only in WHERE.
            Assert.Equal(0, DataHelper.DataTable_GenerateSqlInsertUpdates(dt, "acct", null, update, new[] { "CODE" }, 10, "POSTGRESQL", out arSql));
            Assert.Contains("UPDATE acct SET AMOUNT = '[x]' WHERE CODE = 'A2'", arSql[0]);
        }

        [Fact]
        public void DataHelper_JoinsTablesOfTheSameName()
        {
            DataTable left = new DataTable("Table");
            left.Columns.Add("K");
            left.Columns.Add("V");
            left.Rows.Add("1", "a");
            DataTable right = left.Clone();
            right.Rows.Add("1", "y");
            // Both tables are named "Table" and share their column names; the right-hand V comes
            // out as V_2.
            DataTable joined = DataHelper.DataTableJoin(left, right, new[] { left.Columns["K"] }, new[] { right.Columns["K"] }, false, false);
            Assert.Equal("y", joined.Rows[0]["V_2"]);
        }

        [Fact]
        public void DataHelper_ConvertsTextAndTables()
        {
            // With true, the first line supplies the column names, so two data rows remain, and
            // their AMOUNT texts sum to 30.
            DataTable dt = DataHelper.StringToDataTable("CODE\tAMOUNT\nA1\t10\nA2\t20", true);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("20", dt.Rows[1]["AMOUNT"]);
            Assert.Equal(30.0, DataHelper.DataTableSUM(dt, "AMOUNT"));
            // Without a header the single column is named col_0, and 1234567 gets thousands
            // separators.
            Assert.Equal("1,234,567", DataHelper.GetTableValueCurrency(DataHelper.StringToDataTable("1234567"), 0, "col_0"));
            Assert.Contains("A2\t20", DataHelper.DataTableToString(dt, true));
        }

        [Fact]
        public void ConfigUtility_WritesAndReadsAppSettings()
        {
            ConfigUtility cu = new ConfigUtility();
            // A fresh temporary folder keeps this test's settings apart from every other run.
            cu.SystemDirectory = Path.Combine(Path.GetTempPath(), "rensanex_cfg_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cu.SystemDirectory);
            cu.SetSystemValue("app.exe", "Server", "db01");
            // The second write to Server replaces db01. The int default makes Port read back as
            // 5432, and a missing key returns the default.
            cu.SetSystemValue("app.exe", "Port", 5432);
            cu.SetSystemValue("app.exe", "Server", "db02");
            Assert.Equal("db02", cu.GetSystemValue("app.exe", "Server", "none"));
            Assert.Equal(5432, cu.GetSystemValue("app.exe", "Port", 0));
            Assert.Equal("none", cu.GetSystemValue("app.exe", "Missing", "none"));
        }

        [Fact]
        public void ControlConfig_KeepsValuesInTheIniFile()
        {
            // The settings are stored per user; here the user id is u01.
            Assert.Equal(0, ControlConfig.Initialize("u01"));
            ControlConfig.SetValue("Grid", "Width", "120");
            ControlConfig.SetValue("Grid", "Height", "80");
            ControlConfig.SetValue("Grid", "Width", "140");
            // false is stored as CLOSE under a key made of the user id, form name and panel name,
            // as the ini check below shows.
            ControlConfig.SetValueFoldingPanel("Main", "pnl", false);
            Assert.Equal("140", ControlConfig.GetValue("Grid", "Width", "0"));
            Assert.Equal("80", ControlConfig.GetValue("Grid", "Height", "0"));
            Assert.Equal("none", ControlConfig.GetValue("Grid", "Depth", "none"));
            Assert.Equal("CLOSE", ControlConfig.GetValueFoldingPanel("Main", "pnl"));
            string ini = File.ReadAllText(Path.Combine(SystemHelper.GetAppDirectory(), "User", "ControlConfig.ini"));
            Assert.Contains("u01_Main_pnl=CLOSE", ini);
        }

        [Fact]
        public void Localizer_ChangesRegisteredCultureAndRaisesEvent()
        {
            Type resLib = typeof(LocalizerHelper).Assembly.GetType("RENSANEX.Common.MultiResources.ResLib");
            // ResLib.Culture is internal and static, so it is read by reflection.
            Func<object> culture = () => resLib.GetProperty("Culture", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            Assert.True(LocalizerHelper.Register());
            string raised = null;
            CultureInfoChangedEventHandler handler = e => raised = e.cultureInfo.Name;
            Localizer.OnCultureInfoChangedEventHandler += handler;
            try
            {
                Localizer.ChangeCulture(Localizer.CultureCode.English);
                Assert.Equal("en-US", raised);
                Assert.Equal("en-US", culture().ToString());
                // After a culture the test does not expect to be supported, ResLib ends up at
                // ko-KR rather than fr-FR.
                Localizer.ChangeCulture("fr-FR");
                Assert.Equal("ko-KR", culture().ToString());
            }
            finally
            {
                // Localizer's event is static, so the handler is removed even when an assertion
                // fails; otherwise it would outlive this test.
                Localizer.OnCultureInfoChangedEventHandler -= handler;
            }
        }

        [Fact]
        public void Compression_RoundTripsGZipBase64()
        {
            // The 500 repeated characters make the packed form shorter than the input even after
            // Base64, and the Korean text checks that non-ASCII characters survive the round trip.
            string text = "가나다 RENSANEX " + new string('x', 500);
            string packed = Compression.CompressGZipToBase64String(text);
            Assert.True(packed.Length < text.Length);
            Assert.Equal(text, Compression.UncompressGZipFromBase64String(packed));
        }

        [Fact]
        public void JsonHelper_ReadsPathsAndBuildsJson()
        {
            string json = "{\"data\":{\"items\":[{\"name\":\"kim\"}]}}";
            // Paths use dots and [n] indexes. A missing path gives "", empty JSON gives a null
            // token, and makeJson writes compact JSON with no spaces.
            Assert.Equal("kim", JsonHelper.getString(json, "data.items[0].name"));
            Assert.Equal("", JsonHelper.getString(json, "data.none"));
            Assert.Null(JsonHelper.getJToken("", "data"));
            Assert.Equal("{\"a\":1,\"b\":\"x\"}", JsonHelper.makeJson(new Dictionary<string, object> { { "a", 1 }, { "b", "x" } }));
        }

        [Fact]
        public void KeyGenerator_MakesEightDigitKeysAndBoundedNumbers()
        {
            string key = KeyGenerator.New();
            Assert.Matches("^[0-9]{8}$", key);
            // Fifty draws only sample the range; each must fall between 1 and 4 for an argument of
            // 5.
            for (int i = 0; i < 50; i++)
            {
                int n = KeyGenerator.New(5, false);
                Assert.InRange(n, 1, 4);
            }
        }

        [Fact]
        public void LogWrite_AppendsUnderTheRegisteredAppDirectory()
        {
            string root = Path.Combine(Path.GetTempPath(), "rensanex_log_" + Guid.NewGuid().ToString("N"));
            // AppDirectory points at root\Client, yet the log is expected at root\Config\Log, one
            // level above Client.
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PelmeNo\InsideBankNew"))
                rk.SetValue("AppDirectory", root + @"\Client");
            LogWrite log = new LogWrite();
            log.fn_LogWrite("first");
            log.fn_LogWrite("second");
            string[] lines = File.ReadAllLines(Path.Combine(root, "Config", "Log", "Config_Log.log"));
            Assert.Equal(2, lines.Length);
            // Each call appends one line, which ends with "==> " followed by the message and a
            // space.
            Assert.EndsWith("==> second ", lines[1]);
        }

        [Fact]
        public void LogHelper_NamesTheCaller()
        {
            Assert.Equal(typeof(CommonTests).FullName, CallerOfCaller());
            Assert.Equal("LogHelper_NamesTheCaller", MethodOfCaller());
        }

        /// <summary>
        /// NoInlining keeps this helper as its own stack frame. GetCallMethodName then names the
        /// frame two levels up, the test method, as the assertion expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static string CallerOfCaller() { return LogHelper.GetCallClassName(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static string MethodOfCaller() { return LogHelper.GetCallMethodName(); }
    }
}
