/*
 * Runs DatabaseManager in SAP mode against the SAP.Functions library loaded into this process. The
 * static constructor writes a 30,000-row tab-separated KNA1 file and sets SAP_STANDIN_TABLES to
 * its folder before any test runs. The tests cover a paged table read, a function call that sends
 * and returns tables and exports, and a failed connect with no user.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using RENSANEX.Common.Data;
using RENSANEX.Database.Management;

namespace RENSANEX.Tests
{
    /// <summary>
    /// DbType SAP against the RFC control's stand-in (stubs/sap), loaded into this process.
    /// </summary>
    public class SapTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "rensanex_sap_" + Guid.NewGuid().ToString("N"));

        static SapTests()
        {
            // Touching the type loads its assembly into this process; the string is discarded.
            typeof(SAP.Functions.StandIn.Functions).ToString();
            Directory.CreateDirectory(Folder);
            StringBuilder sb = new StringBuilder("MANDT\tKUNNR\tLAND1\n");
            // Row i gets KUNNR padded to ten digits and LAND1 KR when i is divisible by 3, else
            // US; i = 30000 gives "0000030000", which the read test checks on the last row.
            for (int i = 1; i <= 30000; i++) sb.Append("100\t" + i.ToString("D10") + "\t" + (i % 3 == 0 ? "KR" : "US") + "\n");
            File.WriteAllText(Path.Combine(Folder, "KNA1.txt"), sb.ToString());
            Environment.SetEnvironmentVariable("SAP_STANDIN_TABLES", Folder);
        }

        /// <summary>
        /// The default user lets calls succeed; passing "" drives the connect-failure test.
        /// </summary>
        static DatabaseManager Sap(string user = "rfcuser")
        {
            return new DatabaseManager
            {
                DbType = DatabaseType.SAP, SAPApplicationServer = "127.0.0.1", SAPClient = "100", SAPUser = user,
                SAPPassword = "secret", SAPSystem = "DEV", SAPSystemNumber = 0, SAPLanguage = "KO"
            };
        }

        [Fact]
        public void SAPReadTable_ReadsAllPages()
        {
            DataSet ds;
            DatabaseManager dm = Sap();
            Assert.Equal(0, dm.SAPReadTable("KNA1", "", out ds));
            DataTable t = ds.Tables["KNA1"];
            Assert.Equal(30000, t.Rows.Count);
            // Column names come back lower-cased, in file order.
            Assert.Equal(new[] { "mandt", "kunnr", "land1" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("0000030000", t.Rows[29999]["kunnr"]);
            // An unknown table yields -90 on an otherwise good connection.
            Assert.Equal(-90, dm.SAPReadTable("NO_TABLE", "", out ds));
        }

        [Fact]
        public void SAPExecute_SendsTablesAndExportsAndReturnsThem()
        {
            DataSet dsIn = new DataSet();
            DataTable items = dsIn.Tables.Add("ITEMS");
            items.Columns.Add("MATNR");
            items.Columns.Add("MENGE");
            // The trailing space is expected to be trimmed, since the returned column is read as
            // "MEINS".
            items.Columns.Add("MEINS ");   // RFC field names can come back padded
            items.Rows.Add("M-01", "5", "EA");
            items.Rows.Add("M-02", DBNull.Value, "BOX");
            GeneralDictionary exports = new GeneralDictionary();
            // The padded value comes back trimmed, the number as a string, and the null entry is
            // left out of the imports table.
            exports["BUKRS"] = " 1000 ";
            exports["GJAHR"] = 2024;
            exports["SKIPPED"] = null;

            DataSet ds;
            Assert.Equal(0, Sap().SAPExecute("z_post_items", dsIn, exports, out ds));
            DataRow imports = ds.Tables["@SAP_IMPORTS"].Rows[0];
            Assert.Equal("1000", imports["BUKRS"]);
            Assert.Equal("2024", imports["GJAHR"]);
            Assert.False(ds.Tables["@SAP_IMPORTS"].Columns.Contains("SKIPPED"));
            Assert.Equal(2, ds.Tables["ITEMS"].Rows.Count);
            Assert.Equal("M-02", ds.Tables["ITEMS"].Rows[1]["MATNR"]);
            // DBNull sent in a row returns as an empty string.
            Assert.Equal("", ds.Tables["ITEMS"].Rows[1]["MENGE"]);
            Assert.Equal("BOX", ds.Tables["ITEMS"].Rows[1]["MEINS"]);
        }

        [Fact]
        public void Connect_WithoutUserFails()
        {
            DatabaseManager dm = Sap("");
            Assert.Equal(-91, dm.Connect());
            Assert.Contains("User", dm.LastErrorMessage);
            DataSet ds;
            // With the failed connection, a read of a table that exists returns -1 rather than
            // -90.
            Assert.Equal(-1, dm.SAPReadTable("KNA1", "", out ds));
        }
    }
}
