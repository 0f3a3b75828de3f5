/*
 * Converts a DataTable into a JSON or XML string, with the format picked by a case-insensitive
 * match on strType; a null table or any other format name yields an empty string. In JSON, the
 * output is one object whose single key is tableName. Its value is an array that begins with an
 * array of column header objects, followed by one array of string values per row, all joined
 * through JoinRow and JoinValues. In XML, a DATA section holds the column headers and a RESULT
 * section holds one Row element per data row. EscapeJson and EscapeMarkup escape the text placed
 * into each format.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;
using Newtonsoft.Json;

/// <summary>
/// Data영역을 문자열로 변환 리턴 하는 클래스
/// 형식 : Json /XML
/// </summary>
internal sealed class TableExporter
{
    public static string BuildExport(DataTable dt, string strType, string tableName, string ColumnMark, int iColSize)
    {   
        if (dt == null)
            return string.Empty;

        if (strType.ToLower().Equals("json"))
        {
            System.Text.StringBuilder OutputData = new System.Text.StringBuilder();
            // ColumnInfo is reused: first it holds the header objects, then it is cleared for each
            // row and holds that row's quoted cell values.
            ArrayList ColumnInfo = new ArrayList(); //Column
            // { "id": [ [헤더 객체들], [행 값들], ... ] }
            OutputData.AppendLine(string.Format("{{\t\"{0}\": [ ", EscapeJson(tableName)));

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Every column gets the same fieldname and width, e.g. columns A and B with
                // ColumnMark "f" and size 80 give
                // {"title":"A","fieldname":"f","width":80},{"title":"B","fieldname":"f","width":80}.
                ColumnInfo.Add(string.Format("{{\"title\":\"{0}\",\"fieldname\":\"{1}\",\"width\":{2}}}", EscapeJson(dt.Columns[i].ColumnName), EscapeJson(ColumnMark), iColSize));
            }

            OutputData.Append("[" + JoinRow(ColumnInfo) + "]");
            foreach (DataRow dr in dt.Rows)
            {
                ColumnInfo.Clear();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    ColumnInfo.Add(string.Format("\"{0}\"", EscapeJson(dr[i].ToString())));
                }

                // Writing the comma before each row keeps the header array and the row arrays a
                // comma-separated list with no trailing comma.
                OutputData.AppendLine(",");
                OutputData.Append("[" + JoinRow(ColumnInfo) + "]");
            }
            OutputData.AppendLine();
            OutputData.Append("] }");

            return OutputData.ToString().Trim();
        }

        if (strType.ToLower().Equals("xml"))
        {
            System.Text.StringBuilder OutputData = new System.Text.StringBuilder();
            System.Collections.ArrayList ColumnInfo = new System.Collections.ArrayList(); //Column
            OutputData.AppendLine(string.Format("<{0}>", tableName));
            OutputData.AppendLine("\t<DATA>");

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                OutputData.AppendLine(string.Format("\t\t<Column title= \"{0}\" fieldname=\"{1}\"  width=\"{2}\" > </Column>", EscapeMarkup(dt.Columns[i].ColumnName), ColumnMark, iColSize));
            }

            OutputData.AppendLine("\t</DATA>");
            OutputData.AppendLine("\t<RESULT>");


            foreach (DataRow dr in dt.Rows)
            {
                OutputData.AppendLine("\t\t<Row>");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // EncodeLocalName turns column names that are not valid XML names into valid
                    // ones, e.g. "Unit Price" becomes "Unit_x0020_Price". The cell text is escaped
                    // separately.
                    OutputData.AppendLine(string.Format("\t\t<{0}>{1}</{0}>", XmlConvert.EncodeLocalName(dt.Columns[i].ColumnName), EscapeMarkup(dr[i].ToString())));
                }
                OutputData.AppendLine("\t\t</Row>");
            }
            OutputData.AppendLine("\t</RESULT>");
            OutputData.Append(string.Format("</{0}>", tableName));
        
            return OutputData.ToString().Trim();
        }
        return string.Empty;
    }

    /// <summary>
    /// ArrayList 정보를 문자열로 변환 리턴 구분자로 분리하여 출력
    /// </summary>
    public static string JoinValues(ArrayList ListInfo, string Delim)
    {
        if (ListInfo == null || ListInfo.Count <= 0)
            return string.Empty;

        if (string.IsNullOrEmpty(Delim))
            Delim = string.Empty;

        System.Text.StringBuilder RtnVal = new System.Text.StringBuilder();
        if (ListInfo.Count == 1)
        {
            RtnVal.Append(ListInfo[0]);
            return RtnVal.ToString();
        }

        // A delimiter follows every item but the last, so ["a","b","c"] with "," gives "a,b,c".
        for (int i = 0; i < ListInfo.Count - 1; i++)
        {
            RtnVal.Append(ListInfo[i]);
            RtnVal.Append(Delim);
        }
        RtnVal.Append(ListInfo[ListInfo.Count - 1]);

        return RtnVal.ToString();
    }

    /// <summary>
    /// ArrayList 정보를 문자열로 변환 리턴 (,)로 분리하여 출력
    /// </summary>
    public static string JoinRow(ArrayList ListInfo)
    {
        return JoinValues (ListInfo, ",");
    }

    /// <summary>
    /// JSON 문자열 값으로 이스케이프한다. (", \, 제어문자)
    /// </summary>
    public static string EscapeJson(string Value)
    {
        if (string.IsNullOrEmpty(Value))
            return string.Empty;
        string quoted = JsonConvert.ToString(Value);
        // JsonConvert.ToString returns a quoted, escaped JSON literal, and the first and last
        // characters are its quotes, so a"b becomes "a\"b" and then a\"b.
        return quoted.Substring(1, quoted.Length - 2);
    }

    /// <summary>
    /// XML 문자열
    /// </summary>
    public static string EscapeMarkup(String strValue)
    {
        // The ampersand is replaced first so the entities added by the later replacements are not
        // escaped again, e.g. "<" ends as "&lt;" rather than "&amp;lt;".
        strValue = strValue.Replace("&", "&amp;");
        strValue = strValue.Replace("<", "&lt;");
        strValue = strValue.Replace(">", "&gt;");
        strValue = strValue.Replace("\"", "&quot;");
        strValue = strValue.Replace("'", "&apos;");
        return strValue;
    }
}
