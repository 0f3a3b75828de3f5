namespace GenericParsing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Reads a delimited text file into a DataTable. A field may be enclosed in double quotes,
    /// and then holds delimiters, line breaks and doubled quotes ("") as text.
    /// </summary>
    [ComVisible(false)]
    public class GenericParserAdapter : IDisposable
    {
        private TextReader reader;
        private int fileRowNumber;

        public GenericParserAdapter(string strFileName, Encoding encoding)
        {
            this.reader = new StreamReader(strFileName, encoding, true);
            this.ColumnDelimiter = ',';
        }

        public char ColumnDelimiter { get; set; }

        /// <summary>
        /// When true the first row names the columns; otherwise they are named Column1, Column2, ...
        /// </summary>
        public bool FirstRowHasHeader { get; set; }

        /// <summary>
        /// Every field as a string; a row shorter than the table leaves DBNull, a longer one adds columns.
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable dt = new DataTable();
            List<string> fields;
            bool bHeader = this.FirstRowHasHeader;
            while ((fields = ReadRow()) != null)
            {
                for (int i = dt.Columns.Count; i < fields.Count; i++)
                {
                    string name = bHeader && fields[i].Trim().Length > 0 ? fields[i].Trim() : "Column" + (i + 1).ToString();
                    dt.Columns.Add(dt.Columns.Contains(name) ? "Column" + (i + 1).ToString() : name, typeof(string));
                }
                if (bHeader)
                {
                    bHeader = false;
                    continue;
                }
                DataRow dr = dt.NewRow();
                for (int i = 0; i < fields.Count; i++) dr[i] = fields[i];
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// The fields of the next row, or null at the end of the file; blank lines are skipped.
        /// </summary>
        private List<string> ReadRow()
        {
            string line = this.reader.ReadLine();
            while (line != null && line.Length == 0) line = this.reader.ReadLine();
            if (line == null) return null;
            this.fileRowNumber++;

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool bQuoted = false;
            int i = 0;
            while (true)
            {
                if (i >= line.Length)
                {
                    if (!bQuoted) break;
                    // A quoted field goes on past the line break.
                    line = this.reader.ReadLine();
                    if (line == null) throw new ParsingException("Unterminated quoted field.", this.fileRowNumber, fields.Count + 1);
                    this.fileRowNumber++;
                    field.Append(Environment.NewLine);
                    i = 0;
                    continue;
                }
                char c = line[i++];
                if (bQuoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i < line.Length && line[i] == '"') { field.Append('"'); i++; }
                    else bQuoted = false;
                }
                else if (c == '"') bQuoted = true;
                else if (c == this.ColumnDelimiter)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields;
        }

        public void Dispose()
        {
            if (this.reader != null)
            {
                this.reader.Dispose();
                this.reader = null;
            }
        }
    }
}
