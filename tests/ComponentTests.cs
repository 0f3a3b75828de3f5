/*
 * Drives the COM-facing DBGateway and FileImporter classes end to end. A gateway set to the test
 * DSN runs DDL and inserts, then loads its result table with ExecuteReader. That table is then
 * served through the RTable accessors and RTableToNexacroData. Other tests cover DSN details that
 * round-trip only in encrypted form, the interface options both classes report, and the negative
 * codes for a bad DSN and for files that cannot be imported.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;
using RENSANEX.Common.Utility;
using RENSANEX.Component;

namespace RENSANEX.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Builds the gateway through ObjectHelper.CreateComObject with the ProgID string and casts
        /// the result, then points it at the RENSANEX_PG DSN with the test user and password; the
        /// tests that need a live connection start here.
        /// </summary>
        static DBGateway Gateway()
        {
            // Created by ProgID as a page script does.
            DBGateway gw = (DBGateway)ObjectHelper.CreateComObject("RENSANEX.Component.DBGateway");
            gw.SetDSNInfo("RENSANEX_PG", "rensanex", "rensanex");
            return gw;
        }

        [Fact]
        public void DBGateway_RunsStatementsAndReadsTheResult()
        {
            DBGateway gw = Gateway();
            string t = DatabaseTests.Table("gw");
            Assert.True(gw.TestConnection());
            Assert.Equal(0, gw.ExecuteNonQuery("CREATE TABLE " + t + " (code varchar(10), memo varchar(40))"));
            // ExecuteNonQuery returns 0 even for this two-row insert, so its result is a status,
            // not a row count; ExecuteReader below instead returns the number of rows it loaded.
            Assert.Equal(0, gw.ExecuteNonQuery("INSERT INTO " + t + " VALUES ('A1', 'say \"hi\" <b>&</b>'), ('A2', 'plain')"));
            Assert.Equal(2, gw.ExecuteReader("SELECT * FROM " + t + " ORDER BY code"));
            Assert.Equal(2, gw.RTableRowCount());
            Assert.Equal(2, gw.RTableColCount());
            // Column names come back upper-cased although the table was created in lower case, and
            // row and column indexes are zero-based: row 1 under ORDER BY code is the A2 row,
            // whose MEMO is 'plain'.
            Assert.Equal("MEMO", gw.RTableColName(1));
            Assert.Equal("plain", gw.RTableData(1, "MEMO"));
            Assert.Equal("A2", gw.RTableData2(1, 0));

            // The JSON form is an object keyed by the dataset name; its array holds a header row
            // of column descriptors (title, and a width taken from the last argument, 10) followed
            // by one array per data row, so 2 rows give Count 3.
            JArray json = (JArray)JObject.Parse(gw.RTableToNexacroData("json", "ds", "string", 10))["ds"];
            Assert.Equal(3, json.Count);
            Assert.Equal("MEMO", json[0][1]["title"]);
            Assert.Equal(10, json[0][1]["width"]);
            // In JSON the memo keeps its quotes and markup as-is once parsed, while the XML form
            // escapes them as entities and closes with an element named after the dataset.
            Assert.Equal("say \"hi\" <b>&</b>", json[1][1]);
            string xml = gw.RTableToNexacroData("XML", "ds", "string", 10);
            Assert.Contains("<MEMO>say &quot;hi&quot; &lt;b&gt;&amp;&lt;/b&gt;</MEMO>", xml);
            Assert.EndsWith("</ds>", xml);
            // The csv format name yields an empty string rather than a negative code.
            Assert.Equal("", gw.RTableToNexacroData("csv", "ds", "string", 10));
        }

        [Fact]
        public void DBGateway_KeepsDsnInfoEncrypted()
        {
            // The encrypted DSN string must not contain the user or password text; SetEncDSNInfo
            // on a fresh instance restores the DSN and UID from it and returns 0.
            string enc = Gateway().GetEncDSNInfo();
            Assert.DoesNotContain("rensanex", enc);
            DBGateway other = new DBGateway();
            Assert.Equal(0, other.SetEncDSNInfo(enc));
            Assert.Equal("RENSANEX_PG", other.GetDSN());
            Assert.Equal("rensanex", other.GetUID());
            // A string that does not decrypt returns -1 and leaves the DSN empty, and the plain
            // semicolon-separated DSN;UID;PWD layout is refused with the same -1, so only the
            // encrypted form is accepted.
            Assert.Equal(-1, other.SetEncDSNInfo("plain-text"));
            Assert.Equal("", other.GetDSN());
            Assert.Equal(-1, other.SetEncDSNInfo("RENSANEX_PG;rensanex;rensanex;"));
        }

        [Fact]
        public void Components_AreNotMarkedSafeForUntrustedScripts()
        {
            Guid iid = Guid.Empty;
            // Both components implement IObjectSafety; GetInterfaceSafetyOptions succeeds with 0
            // but reports no enabled options, and a request to set options value 3 is refused with
            // a nonzero result.
            foreach (IObjectSafety control in new IObjectSafety[] { new DBGateway(), new FileImporter() })
            {
                int supported, enabled;
                Assert.Equal(0, control.GetInterfaceSafetyOptions(ref iid, out supported, out enabled));
                Assert.Equal(0, enabled);
                Assert.NotEqual(0, control.SetInterfaceSafetyOptions(ref iid, 3, 3));
            }
        }

        [Fact]
        public void DBGateway_ReportsAWrongDsn()
        {
            DBGateway gw = new DBGateway();
            gw.SetDSNInfo("NO_SUCH_DSN", "x", "y");
            // With an unreachable DSN the failure text is kept for GetLastErrorMessage,
            // ExecuteReader returns -1 instead of a row count, and RTableRowCount also gives -1
            // because no result table was loaded.
            Assert.False(gw.TestConnection());
            Assert.NotEqual("", gw.GetLastErrorMessage());
            Assert.Equal(-1, gw.ExecuteReader("SELECT 1"));
            Assert.Equal(-1, gw.RTableRowCount());
        }

        [Fact]
        public void FileImporter_RefusesMissingAndUnknownFiles()
        {
            FileImporter fi = (FileImporter)ObjectHelper.CreateComObject("RENSANEX.Component.FileImporter");
            // The missing path returns -1 while an existing .csv returns -100, so the existence
            // check comes before the file-type match; after a failed read both RTableRowCount and
            // GetSheetCount report -1.
            Assert.Equal(-1, fi.ReadToTable("/no/such/file.csv", true, ",", ""));
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(csv, "a,b\n1,2\n");
            // The file-type names are in the hidden string table, so no extension matches here.
            Assert.Equal(-100, fi.ReadToTable(csv, true, ",", ""));
            Assert.Equal(-1, fi.RTableRowCount());
            Assert.Equal(-1, fi.GetSheetCount());
        }

        [Fact]
        public void FileImporter_FallsBackToExcelProviderWhenTheGridCannotLoad()
        {
            // A name without extension takes the workbook branch; no ActiveX loads under Mono and
            // ExcelProvider's ODBC connection string is hidden, so the sheet list fails.
            string book = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(book, "x");
            FileImporter fi = new FileImporter();
            // The failed sheet listing surfaces as -11 from ReadToTable, with its reason left in
            // the static ExcelProvider.LastErrorMessage rather than on the importer.
            Assert.Equal(-11, fi.ReadToTable(book, true, "", ""));
            Assert.NotEmpty(ExcelProvider.LastErrorMessage);
        }
    }
}
