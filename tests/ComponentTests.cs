using System;
using System.IO;
using System.Text;
using GenericParsing;
using Xunit;
using RENSANEX.Common.Utility;
using RENSANEX.Component;

namespace RENSANEX.Tests
{
    public class ComponentTests
    {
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
            string t = "gw_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(gw.TestConnection());
            Assert.Equal(0, gw.ExecuteNonQuery("CREATE TABLE " + t + " (code varchar(10), memo varchar(40))"));
            Assert.Equal(0, gw.ExecuteNonQuery("INSERT INTO " + t + " VALUES ('A1', 'say \"hi\" <b>&</b>'), ('A2', 'plain')"));
            Assert.Equal(2, gw.ExecuteReader("SELECT * FROM " + t + " ORDER BY code"));
            Assert.Equal(2, gw.RTableRowCount());
            Assert.Equal(2, gw.RTableColCount());
            Assert.Equal("MEMO", gw.RTableColName(1));
            Assert.Equal("plain", gw.RTableData(1, "MEMO"));
            Assert.Equal("A2", gw.RTableData2(1, 0));

            string json = gw.RTableToNexacroData("json", "ds", "string", 10);
            Assert.StartsWith("\"ds\": [", json);
            Assert.Contains("title:'MEMO',fieldname:'string',width:10,", json);
            Assert.Contains("\"A1\",\"say hi <b>&</b>\"", json);
            string xml = gw.RTableToNexacroData("XML", "ds", "string", 10);
            Assert.Contains("<MEMO>say &quot;hi&quot; &lt;b&gt;&amp;&lt;/b&gt;</MEMO>", xml);
            Assert.EndsWith("</ds>", xml);
            Assert.Equal("", gw.RTableToNexacroData("csv", "ds", "string", 10));
        }

        [Fact]
        public void DBGateway_KeepsDsnInfoEncrypted()
        {
            string enc = Gateway().GetEncDSNInfo();
            Assert.DoesNotContain("rensanex", enc);
            DBGateway other = new DBGateway();
            Assert.Equal(0, other.SetEncDSNInfo(enc));
            Assert.Equal("RENSANEX_PG", other.GetDSN());
            Assert.Equal("rensanex", other.GetUID());
            Assert.True(other.TestConnection());
            Assert.Equal(-1, other.SetEncDSNInfo("plain-text"));
            Assert.Equal("", other.GetDSN());
        }

        [Fact]
        public void DBGateway_ReportsAWrongDsn()
        {
            DBGateway gw = new DBGateway();
            gw.SetDSNInfo("NO_SUCH_DSN", "x", "y");
            Assert.False(gw.TestConnection());
            Assert.NotEqual("", gw.GetLastErrorMessage());
            Assert.Equal(-1, gw.ExecuteReader("SELECT 1"));
            Assert.Equal(-1, gw.RTableRowCount());
        }

        [Fact]
        public void FileImporter_RefusesMissingAndUnknownFiles()
        {
            FileImporter fi = (FileImporter)ObjectHelper.CreateComObject("RENSANEX.Component.FileImporter");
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
            Assert.Equal(-11, fi.ReadToTable(book, true, "", ""));
            Assert.Null(ExcelProvider.GetSheetNames(book));
            Assert.NotEmpty(ExcelProvider.LastErrorMessage);
        }

        [Fact]
        public void GenericParserAdapter_ReadsQuotedFieldsAndHeaders()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "code,memo\r\nA1,\"x, \"\"y\"\"\"\r\n\r\nA2,\"two\nlines\"\r\n", Encoding.UTF8);
            using (GenericParserAdapter p = new GenericParserAdapter(file, Encoding.UTF8))
            {
                p.FirstRowHasHeader = true;
                var dt = p.GetDataTable();
                Assert.Equal("memo", dt.Columns[1].ColumnName);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("x, \"y\"", dt.Rows[0]["memo"]);
                Assert.Equal("two" + Environment.NewLine + "lines", dt.Rows[1]["memo"]);
            }
            File.WriteAllText(file, "1\t2\n3\t4\n");
            using (GenericParserAdapter p = new GenericParserAdapter(file, Encoding.UTF8))
            {
                p.ColumnDelimiter = '\t';
                var dt = p.GetDataTable();
                Assert.Equal("Column2", dt.Columns[1].ColumnName);
                Assert.Equal("4", dt.Rows[1][1]);
            }
        }
    }
}
