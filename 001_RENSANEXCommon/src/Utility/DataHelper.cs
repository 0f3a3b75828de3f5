/*
 * Static helpers for System.Data tables. They cover an in-memory join, adding, renaming and
 * deleting columns, distinct and count queries, cell readers, delimited-text conversion and combo
 * box data sources. The rest are generators that turn each DataRow into literal SQL text. The
 * generators all use one per-type value formatting to build INSERT, UPDATE, DELETE,
 * insert-if-absent and update-or-insert scripts; some split the output into arrays of nMaxCount
 * rows, and some switch to a WITH-based form when dbType is POSTGRESQL. The DataTable_Generate
 * wrappers run first: they rename mapped columns in the caller's table, check key columns, return
 * int codes (0 success, negatives for bad input, -91 for a caught exception) and then call a
 * generator.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using RENSANEX.Common.Data;

namespace RENSANEX.Common.Utility
{
    /// <summary>
    /// Every member is static and there are no fields, so calls share nothing except the DataTable
    /// arguments passed in. Several methods change those arguments in place: they rename columns,
    /// add columns, delete rows or set DefaultView.Sort.
    /// </summary>
    public class DataHelper
    {
        #region  DataTable Join
        /// <summary>
        /// DataTable Join
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="leftCols"></param>
        /// <param name="rightCols"></param>
        /// <param name="includeLeftJoin">Left Outer Join 포함여부</param>
        /// <param name="includeRightJoin">RIGHT Outer Join 포함여부</param>
        /// <returns></returns>
        public static DataTable DataTableJoin(DataTable left, DataTable right, // Inputs
                                                        DataColumn[] leftCols, DataColumn[] rightCols,
                                                        bool includeLeftJoin, bool includeRightJoin)
        {
            // Outputs
            DataTable outTable = new DataTable("JoinTable");

            // The join works on copies inside a throwaway DataSet, so the relations added below
            // never attach to the caller's tables. The using block disposes that DataSet, but
            // outTable is built outside it and is what the method returns.
            using (DataSet pDs = new DataSet())
            {
                // Copy into Ds. The right copy gets its own name, as a DataSet cannot hold two
                // tables of one name.
                DataTable rightCopy = right.Copy();
                rightCopy.TableName = left.TableName + "_right";
                pDs.Tables.AddRange(new DataTable[] { left.Copy(), rightCopy });

                // Define relation fields LEFT
                DataColumn[] leftFields = new DataColumn[leftCols.Length];
                for (int i = 0; i < leftCols.Length; i++)
                {
                    // Key columns are looked up by name in the copies, so leftCols may come from
                    // left itself or from any table with the same column names. A name the copy
                    // lacks gives null from the Columns indexer.
                    leftFields[i] = pDs.Tables[0].Columns[leftCols[i].ColumnName];
                }

                // Define relation fields RIGHT
                DataColumn[] rightFields = new DataColumn[rightCols.Length];
                for (int i = 0; i < rightCols.Length; i++)
                {
                    rightFields[i] = pDs.Tables[1].Columns[rightCols[i].ColumnName];
                }

                // Create the output table structure
                for (int i = 0; i < left.Columns.Count; i++)
                {
                    // The output schema is every left column in order, then every right column. A
                    // joined row is therefore the left ItemArray followed by the right ItemArray,
                    // and the Array.Copy offsets below depend on this layout.
                    outTable.Columns.Add(left.Columns[i].ColumnName, left.Columns[i].DataType);
                }
                for (int i = 0; i < right.Columns.Count; i++)
                {
                    string szColName = right.Columns[i].ColumnName;

                    // When names clash, only the right-side name changes. If both tables have ID,
                    // the right one becomes ID_2; if left also has an ID_2, it becomes ID_2_2.
                    // Data types are kept.
                    while (outTable.Columns.Contains(szColName))
                        szColName += "_2";

                    outTable.Columns.Add(szColName, right.Columns[i].DataType);
                }

                // Inner join
                DataRelation relation = new DataRelation("rLeft", leftFields, rightFields, false);

                // The left copy is the parent and the right copy the child, so GetChildRows below
                // returns the right rows whose key columns equal the left row's. createConstraints
                // is false, so no unique constraint is required on the left keys and duplicates
                // are allowed on both sides. The two column arrays must be the same length with
                // matching data types, as DataRelation requires.
                pDs.Relations.Add(relation);

                // BeginLoadData turns off notifications, index maintenance and constraint checks
                // while rows are loaded. EndLoadData after both loops turns them back on.
                outTable.BeginLoadData();

                // Loop thru and insert data into TempTable
                foreach (DataRow pDrLeft in pDs.Tables[0].Rows)
                {
                    // A left row with three matching right rows gives three output rows, each
                    // repeating the left values. A left row with no match goes to the else branch.
                    DataRow[] pChildRows = pDrLeft.GetChildRows(relation);

                    if (pChildRows != null && pChildRows.Length > 0)
                    {
                        // Join Table's Left Table
                        object[] objLeftDataArray = pDrLeft.ItemArray;

                        // Write One
                        foreach (DataRow pDrRight in pChildRows)
                        {
                            // Join Table's Right Table
                            object[] objRightDataArray = pDrRight.ItemArray;

                            // The array size is the left column count plus the right column count.
                            // This equals outTable's column count because the output schema was
                            // built from the same two tables.
                            object[] pDataArray = new object[objLeftDataArray.Length + objRightDataArray.Length];

                            Array.Copy(objLeftDataArray, 0, pDataArray, 0, objLeftDataArray.Length);
                            Array.Copy(objRightDataArray, 0, pDataArray, objLeftDataArray.Length, objRightDataArray.Length);

                            // outTable has no primary key, so LoadDataRow always appends a new row
                            // and never updates one. With fAcceptChanges true, each loaded row has
                            // state Unchanged rather than Added.
                            outTable.LoadDataRow(pDataArray, true);
                        }
                    }
                    else
                    {
                        if (includeLeftJoin)
                        {
                            // Join Table's Left Table
                            object[] objLeftDataArray = pDrLeft.ItemArray;
                            // Only the left values are supplied. LoadDataRow fills the remaining
                            // right-side columns with their default, DBNull, which gives the left
                            // outer join rows.
                            object[] pDataArray = new object[objLeftDataArray.Length];
                            Array.Copy(objLeftDataArray, 0, pDataArray, 0, objLeftDataArray.Length);
                            outTable.LoadDataRow(pDataArray, true);
                        }
                    }
                }

                // Right-only rows are collected in a second pass and appended after all
                // left-driven rows. The output order is therefore matched and left-only rows in
                // left table order, then unmatched right rows in right table order.
                if (includeRightJoin)
                {
                    // The second relation swaps parent and child, so an empty GetChildRows result
                    // means no left row shares this right row's key. It is needed because relation
                    // rLeft only navigates from left to right.
                    DataRelation relations = new DataRelation("rRight", rightFields, leftFields, false);
                    pDs.Relations.Add(relations);

                    // Loop thru and insert data into TempTable
                    foreach (DataRow pDrRight in pDs.Tables[1].Rows)
                    {
                        DataRow[] pChildRows = pDrRight.GetChildRows(relations);

                        if (pChildRows == null || pChildRows.Length == 0)
                        {
                            // Join Table's Left Table
                            object[] objRightDataArray = pDrRight.ItemArray;
                            // The array has the full output width and the right values are copied
                            // to its end. With 3 left and 2 right columns, the right values land
                            // at indexes 3 and 4, and the null slots 0 to 2 become DBNull in the
                            // loaded row.
                            object[] pDataArray = new object[outTable.Columns.Count];
                            Array.Copy(objRightDataArray, 0, pDataArray, pDataArray.Length - objRightDataArray.Length, objRightDataArray.Length);
                            outTable.LoadDataRow(pDataArray, true);
                        }
                    }
                }

                // Turns notifications and index maintenance back on and re-checks constraints.
                // outTable defines no constraints, so no loaded row is rejected at this point.
                outTable.EndLoadData();
            }

            // Flag combinations: both false gives an inner join, left only gives a left outer
            // join, right only adds unmatched right rows, and both true gives a full outer join.
            return outTable;

        }
        #endregion
        #region DataTableSum
        /// <summary>
        /// Each cell's text is parsed with double.TryParse under the current culture, and cells
        /// that do not parse are skipped, including DBNull, whose text is empty. For example, cells
        /// 1.5, abc, DBNull and 2 give 3.5. A null table, an empty table, an empty column name or a
        /// missing column gives 0.
        /// </summary>
        public static double DataTableSUM(DataTable dt, string szCol)
        {
            double fValue = 0;
            double fReturn = 0;

            if (dt != null && dt.Rows.Count > 0
                && !string.IsNullOrEmpty(szCol) && dt.Columns.Contains(szCol))
            {
                foreach (DataRow dr in dt.Rows)
                    if (double.TryParse(dr[szCol].ToString(), out fValue))
                        fReturn += fValue;
            }
            else
                return 0;

            return fReturn;
        }
        #endregion

        /// <summary>
        /// ReadXml infers both the table layout and typed column types from the XML content. Any
        /// parse error is written to Trace and the method returns null, so callers must check for
        /// null rather than catch an exception.
        /// </summary>
        public static DataSet ReadXMLString(string szXML)
        {
            try
            {
                System.IO.StringReader tr = new System.IO.StringReader(szXML);
                DataSet ds = new DataSet();
                ds.ReadXml(tr, XmlReadMode.InferTypedSchema);
                return ds;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Add DataTable Columns
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arCols"></param>
        /// <returns></returns>
        public static int DataTable_AddColumns(DataTable dt, string[] arCols)
        {
            // Return codes used by this and the other column helpers: 0 done, -1 null table, -91
            // an exception was caught and traced. A null arCols throws inside the try and also
            // returns -91.
            try
            {
                DataColumn dColumn = null;

                if (dt == null) return -1;

                Type dataType = Type.GetType("System.String");

                foreach (string s in arCols)
                {
                    // An existing column is left exactly as it is, including its data type and
                    // values, so calling again with the same names changes nothing.
                    if (dt.Columns.Contains(s))
                    {
                        //이미 존재하는 경우
                        continue;
                    }

                    dColumn = new DataColumn();
                    dColumn.DataType = dataType;
                    dColumn.ColumnName = s;
                    // New columns are String typed with no default value, so rows already in the
                    // table hold DBNull in them.
                    dt.Columns.Add(dColumn);
                }

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// DataTable Column추가(기본값 설정)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="szCol"></param>
        /// <param name="szDefaultValue"></param>
        /// <returns></returns>
        public static int DataTable_AddColumn(DataTable dt, string szCol, string szDefaultValue)
        {
            // For an existing column, every current row is overwritten with szDefaultValue but the
            // column's DefaultValue is not changed. For a new column, DefaultValue is set and the
            // table fills existing rows with it when the column is added. Either way, the current
            // rows end up holding szDefaultValue.
            try
            {
                DataColumn dColumn = null;

                if (dt == null) return -1;

                Type dataType = Type.GetType("System.String");

                if (dt.Columns.Contains(szCol))
                {
                    //이미 존재하는 경우
                    foreach (DataRow dr in dt.Rows)
                    {
                        // If the existing column is not a string column, the text is converted to
                        // that column's type. Text that cannot be converted throws on the first
                        // row and the method returns -91.
                        dr[szCol] = szDefaultValue;
                    }

                    return 0;
                }


                dColumn = new DataColumn();
                dColumn.DataType = dataType;
                dColumn.ColumnName = szCol;
                dColumn.DefaultValue = szDefaultValue;
                dt.Columns.Add(dColumn);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// DataTable Column Rename
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="szCol"></param>
        /// <param name="szNewCol"></param>
        /// <returns></returns>
        public static int DataTable_RenameColumn(DataTable dt, string szCol, string szNewCol)
        {
            // Returns -1 when the table is null or has no column szCol, and -2 when szNewCol
            // already exists, so a rename never produces two columns with one name. Other failures
            // return -91. The DataTable_Generate wrappers below call this without checking the
            // result.
            try
            {
                if (dt == null) return -1;

                if (!dt.Columns.Contains(szCol)) return -1;

                if (dt.Columns.Contains(szNewCol)) return -2;

                // The column is renamed in place, so its values, type and position are kept, and
                // later lookups must use the new name.
                dt.Columns[szCol].ColumnName = szNewCol;

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// DataTable Column 삭제
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static int DataTable_DeleteColumn(DataTable dt, string szCol)
        {
            try
            {
                if (dt == null) return -1;

                if (!dt.Columns.Contains(szCol)) return -1;

                // Remove throws when the table cannot drop the column, for example when a relation
                // or constraint uses it; that exception is caught and returns -91.
                dt.Columns.Remove(szCol);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// Data Table을 SQL Insert Script로 변경
        /// </summary>
        /// <param name="aryColumns"></param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlInserts(ArrayList aryColumns, DataTable dtTable, string sTargetTableName)
        {
            // Builds one INSERT statement per row, all with the same column list in aryColumns
            // order. Each statement is INSERT INTO [T]([a], [b]), a newline, a tab, VALUES(...);
            // and a blank line. An empty table gives an empty string. Every name in aryColumns
            // must be a column of dtTable.
            string sTemp = string.Empty;

            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            // The header is built once: aryColumns a, b gives [a], [b]. The emptiness check puts a
            // comma before every name except the first.
            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            // The loop variable is named DataRow, which hides the type name inside the loop, so
            // DataRow[sColName] below reads this row.
            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryColumns)
                {
                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        // The branch is chosen by the runtime type of the cell value, not the
                        // column's declared type, compared as a lower-case full type name. DBNull
                        // has type System.DBNull, so it goes to the default branch, which writes
                        // NULL.
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                // A Boolean is written without quotes as 1 for true and 0 for
                                // false.
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                // Strings go inside single quotes with each apostrophe doubled, so
                                // O'Brien becomes 'O''Brien'. An empty string becomes ''.
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                // The DateTime text comes from ToString under the current culture.
                                // If Validation.IsDateTime accepts it, it is parsed back with the
                                // same culture and rewritten as yyyy-MM-dd HH:mm:ss on a 24-hour
                                // clock with no fraction of a second; otherwise '' is written.
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                // A byte array is written as its Base64 text inside single quotes,
                                // not as a binary literal.
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                // Any other type, such as a number, is written without quotes
                                // using Convert.ToString under the current culture. For example,
                                // 12.5 appears as 12.5 when the culture uses a dot as the decimal
                                // separator.
                                if (DataRow[sColName] == DBNull.Value)
                                    sbDataBuilder.Append("NULL");
                                else
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        // If formatting throws, the value is written as a quoted string instead.
                        // If the column name itself is missing, this lookup throws again and the
                        // exception leaves the method.
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }
                }

                // Every statement repeats the full header. With aryColumns a, b and a row holding
                // 1 and x, the text is INSERT INTO [T]([a], [b]), a newline and tab, then
                // VALUES(1, 'x');.
                sTemp = string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString());
                sbSqlBuilder.Append(sTemp);
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append('\t');

                sTemp = string.Format("VALUES({0});", sbDataBuilder.ToString());
                sbSqlBuilder.Append(sTemp);
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();
            }

            // Square brackets are removed from the whole script except inside quoted values, so
            // the example above ends as INSERT INTO T(a, b). A table name passed as [dbo].[T] is
            // wrapped to [[dbo].[T]] and ends up as dbo.T.
            sTemp = RemoveIdentifierBrackets(sbSqlBuilder.ToString());

            return sTemp;
        }

        /// <summary>
        /// Data Table을 SQL Update Script로 변경
        /// </summary>
        /// <param name="aryColumns"></param>
        /// <param name="aryWhereColumns"></param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlUpdates(ArrayList aryColumns,
                                                ArrayList aryWhereColumns,
                                                DataTable dtTable,
                                                string sTargetTableName)
        {
            // Builds one UPDATE per row, with SET pairs from aryColumns and a WHERE clause of
            // equality tests on aryWhereColumns, using the same per-type value formatting as
            // GenerateSqlInserts. A key column that is also listed in aryColumns is set to the
            // same value it is matched on.
            string sTemp = string.Empty;

            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);
                foreach (string sColName in aryColumns)
                {
                    // Each pair is built on its own as [col] = value and then appended, so commas
                    // go between pairs, never between a name and its value.
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                    sbTemp.Append("NULL");
                                else
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbDataBuilder.Append(sbTemp.ToString());
                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                // Key values are read from the same row. With columns a, b, key k and a row
                // holding 1, x and 7, the result is UPDATE [T] SET [a] = 1, [b] = 'x' WHERE [k] =
                // 7; before brackets are removed.
                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    // The key tests are joined with AND, so a row is matched only when every key
                    // column is equal.
                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                    sbTemp.Append("NULL");
                                else
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                sTemp = string.Format("UPDATE [{0}] SET {1} WHERE {2};", sTargetTableName, sbDataBuilder.ToString(), sbWhereBuilder.ToString());
                sbSqlBuilder.Append(sTemp);
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();
            }

            // The same bracket removal as GenerateSqlInserts turns the example into UPDATE T SET a
            // = 1, b = 'x' WHERE k = 7; while brackets inside quoted values are kept.
            sTemp = RemoveIdentifierBrackets(sbSqlBuilder.ToString());

            return sTemp;


        }
        /// <summary>
        /// Builds one DELETE per row whose WHERE clause tests every column in aryColumns for
        /// equality with that row's value, joined by AND, so aryColumns acts as the key list here.
        /// Values use the same formatting as GenerateSqlInserts and brackets are removed at the
        /// end: key k with row value 7 gives DELETE FROM T WHERE k = 7;
        /// </summary>
        public static string GenerateSqlDeletes(ArrayList aryColumns,
                                    DataTable dtTable,
                                    string sTargetTableName)
        {
            string sTemp = string.Empty;

            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);
                foreach (string sColName in aryColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                    sbTemp.Append("NULL");
                                else
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbDataBuilder.Append(sbTemp.ToString());
                }

                sTemp = string.Format("DELETE FROM [{0}] WHERE {1};", sTargetTableName, sbDataBuilder.ToString());
                sbSqlBuilder.Append(sTemp);
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();
            }

            sTemp = RemoveIdentifierBrackets(sbSqlBuilder.ToString());

            return sTemp;


        }

        /// <summary>
        /// Data Table을 Insert-Update 조건 Script로 변경
        /// </summary>
        /// <param name="aryColumns"></param>
        /// <param name="aryWhereColumns"></param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlInsertUpdates(ArrayList aryColumns,
                                                      ArrayList aryWhereColumns,
                                                      DataTable dtTable,
                                                      string sTargetTableName)
        {
            // For each row, emits IF EXISTS (SELECT 1 FROM [T] WHERE keys), then UPDATE ... ;,
            // then ELSE, then INSERT ... VALUES(...);. The database chooses update or insert for
            // each key when the script runs. Both the insert list and the SET list come from
            // aryColumns, and the WHERE clause from aryWhereColumns.
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);


                // sbDataBuilder collects the plain VALUES list and sbDataBuilder2pre the [col] =
                // value SET list. Both are filled in one pass over aryColumns, so the two lists
                // always hold identically formatted values.
                StringBuilder sbDataBuilder2pre = new StringBuilder(string.Empty);


                foreach (string sColName in aryColumns)
                {
                    // Holds one column name; its value is appended in the switch, and the whole
                    // pair is then added to sbDataBuilder2pre.
                    StringBuilder sbDataBuilder2 = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");
                    if (sbDataBuilder2pre.ToString() != string.Empty)
                        sbDataBuilder2pre.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                sbDataBuilder2.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                sbDataBuilder2.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                sbDataBuilder2.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbDataBuilder.Append("NULL");
                                    sbDataBuilder2.Append("NULL");

                                }
                                else
                                {
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                    sbDataBuilder2.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                        sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));

                    }

                    sbDataBuilder2pre.Append(sbDataBuilder2.ToString());

                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                // With columns a, b, key a and a row holding 1 and x, the lines after bracket
                // removal are IF EXISTS ( SELECT 1 FROM T WHERE a = 1 ), UPDATE T SET a = 1, b =
                // 'x' WHERE a = 1;, ELSE, and INSERT INTO T(a, b) followed by a tab and VALUES(1,
                // 'x');.
                sbSqlBuilder.Append(string.Format("IF EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append(string.Format("UPDATE [{0}] SET {1} WHERE {2};", sTargetTableName, sbDataBuilder2pre.ToString(), sbWhereBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append("ELSE");
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                sbSqlBuilder.Append('\t');
                sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();

            }

            return RemoveIdentifierBrackets(sbSqlBuilder.ToString());
        }

        /// <summary>
        /// Chunked upsert with sequence columns. arySeqColumns are added to the INSERT only, each
        /// filled by a subquery giving the column's maximum plus one over the target table, and
        /// rows are grouped nMaxCount to an array element. A dbType of POSTGRESQL switches to a
        /// WITH ... UPDATE ... RETURNING and INSERT ... SELECT ... WHERE NOT EXISTS form without
        /// brackets. arySeqColumns must not be null; pass an empty array for none. The wrapper that
        /// calls this checks that nMaxCount is positive and the table has rows.
        /// </summary>
        public static string[] GenerateSqlInsertUpdates(ArrayList aryColumns,
                                                      ArrayList aryWhereColumns,
                                                      DataTable dtTable,
                                                      string sTargetTableName,
                                                      string[] arySeqColumns, int nMaxCount, string dbType)
        {
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);
            string[] arSQL = null;
            int nIndex = 0;
            int nFullIndex = 0;
            double nFullCount;
            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }


            // Sequence column names follow the regular columns in the header, in the same order as
            // their subqueries are appended to sbDataBuilder after the regular values.
            foreach (string sColName in arySeqColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }
            // The chunk count is rounded up: 25 rows with nMaxCount 10 gives 2.5, so 3 elements.
            // The division is done in double so the remainder is not lost. Zero rows gives an
            // empty array; nMaxCount 0 makes the quotient infinite or NaN, and Convert.ToInt32
            // throws.
            nFullCount = Math.Ceiling(System.Convert.ToDouble(dtTable.Rows.Count) / nMaxCount);
            arSQL = new string[System.Convert.ToInt32(nFullCount)];
            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);


                StringBuilder sbDataBuilder2pre = new StringBuilder(string.Empty);


                // SET pairs and insert values are built in this one pass. The sequence columns are
                // added later and only to sbDataBuilder, so an update never changes a sequence
                // column.
                foreach (string sColName in aryColumns)
                {
                    StringBuilder sbDataBuilder2 = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");
                    if (sbDataBuilder2pre.ToString() != string.Empty)
                        sbDataBuilder2pre.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                sbDataBuilder2.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                sbDataBuilder2.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                sbDataBuilder2.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbDataBuilder.Append("NULL");
                                    sbDataBuilder2.Append("NULL");

                                }
                                else
                                {
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                    sbDataBuilder2.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                        sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));

                    }

                    sbDataBuilder2pre.Append(sbDataBuilder2.ToString());

                }



                foreach (string sColName in arySeqColumns)
                {

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    // Each sequence value is the column's current maximum converted to an integer,
                    // plus one, or 1 when the table is empty. The POSTGRESQL form converts with
                    // CAST(... AS INTEGER) and the other with CONVERT(INT, ...). Both forms use
                    // ISNULL, which IsNullToCoalesce and ToPostgresqlFunction below rewrite when
                    // applied. Column and table names are written without quoting.
                    if(dbType == "POSTGRESQL")
                    {
                        sbDataBuilder.Append("(SELECT ISNULL(MAX(CAST("+ sColName +" AS INTEGER)), 0) + 1 FROM " + sTargetTableName + ")");
                    }
                    else
                    {
                        sbDataBuilder.Append("(SELECT ISNULL(MAX(CONVERT(INT, " + sColName + ")), 0) + 1 FROM " + sTargetTableName + ")");
                    }

                }


                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                if(dbType == "POSTGRESQL")
                {
                    // The UPDATE runs inside a WITH clause with RETURNING *, and the INSERT after
                    // it is guarded by NOT EXISTS on the key columns, so an existing key is only
                    // updated and a new key is only inserted. The table name and header have all
                    // brackets removed with Replace. SET, WHERE and value text go through
                    // RemoveIdentifierBrackets, so brackets inside quoted values are kept.
                    sbSqlBuilder.Append(string.Format("WITH UPSERT AS ( UPDATE {0} SET {1} WHERE {2} {3} )", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder2pre.ToString()), RemoveIdentifierBrackets(sbWhereBuilder.ToString()), " returning * "));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO {0} ( {1} ) SELECT {2} ", sTargetTableName.Replace("[", "").Replace("]", ""), sbHeaderBuilder.ToString().Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder.ToString())));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("WHERE NOT EXISTS( SELECT * FROM {0} WHERE {1});", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbWhereBuilder.ToString())));
                }
                else
                {
                    // The non-POSTGRESQL form keeps bracketed names and builds the same IF EXISTS,
                    // UPDATE, ELSE, INSERT sequence as the string-returning overload.
                    sbSqlBuilder.Append(string.Format("IF EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("UPDATE [{0}] SET {1} WHERE {2}", sTargetTableName, sbDataBuilder2pre.ToString(), sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append("ELSE");
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                    sbSqlBuilder.Append('\t');
                }

                // Appends the row's value list whichever branch ran. It is SELECT values ; when
                // sequence columns exist, because their subqueries are select-list expressions,
                // and VALUES(values); when there are none. In the non-POSTGRESQL branch this
                // completes the INSERT INTO line written above.
                if (arySeqColumns != null && arySeqColumns.Length > 0)
                {
                    sbSqlBuilder.Append(string.Format("SELECT {0} ;", sbDataBuilder.ToString()));
                }
                else
                {
                    sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                }
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();

                // A chunk is written to the array when nMaxCount rows have been added, or, in the
                // last chunk, when its row count reaches Rows.Count % nMaxCount. With 25 rows and
                // 10 per chunk, rows 10 and 20 write elements 0 and 1 by the first test, and row
                // 25 writes element 2 by the second, since 25 % 10 is 5. With 20 rows the
                // remainder is 0 and both chunks are written by the first test.
                nIndex++;
                if (nIndex == nMaxCount || ((nFullCount - 1) == nFullIndex && nIndex == (dtTable.Rows.Count % nMaxCount)))
                {
                    arSQL[nFullIndex] = sbSqlBuilder.ToString();
                    // A new builder starts the next chunk, so each element holds only its own
                    // rows.
                    sbSqlBuilder = new StringBuilder(string.Empty);
                    nFullIndex++;
                    nIndex = 0;
                }
            }

            return arSQL;
        }
        /// <summary>
        /// Chunked form of the string-returning upsert generator. Each row gives the same IF
        /// EXISTS, UPDATE, ELSE, INSERT sequence, grouped nMaxCount rows per array element using
        /// the chunking rule traced in the sequence-column overload. Unlike the string form,
        /// brackets are kept in the output.
        /// </summary>
        public static string[] GenerateSqlInsertUpdates(ArrayList aryColumns,
                                                      ArrayList aryWhereColumns,
                                                      DataTable dtTable,
                                                      string sTargetTableName, int nMaxCount)
        {
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);
            string[] arSQL = null;
            int nIndex = 0;
            int nFullIndex = 0;
            double nFullCount;
            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            // The rounding is the same as the other chunked overloads: 7 rows with nMaxCount 3
            // give 3 elements holding 3, 3 and 1 rows.
            nFullCount = Math.Ceiling(System.Convert.ToDouble(dtTable.Rows.Count) / nMaxCount);
            arSQL = new string[System.Convert.ToInt32(nFullCount)];
            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);


                StringBuilder sbDataBuilder2pre = new StringBuilder(string.Empty);


                foreach (string sColName in aryColumns)
                {
                    StringBuilder sbDataBuilder2 = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");
                    if (sbDataBuilder2pre.ToString() != string.Empty)
                        sbDataBuilder2pre.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                sbDataBuilder2.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                sbDataBuilder2.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                sbDataBuilder2.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbDataBuilder.Append("NULL");
                                    sbDataBuilder2.Append("NULL");

                                }
                                else
                                {
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                    sbDataBuilder2.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                        sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));

                    }

                    sbDataBuilder2pre.Append(sbDataBuilder2.ToString());

                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                // Each row's text matches the string-returning overload, with brackets kept around
                // table and column names because no removal pass runs here.
                sbSqlBuilder.Append(string.Format("IF EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append(string.Format("UPDATE [{0}] SET {1} WHERE {2};", sTargetTableName, sbDataBuilder2pre.ToString(), sbWhereBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append("ELSE");
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                sbSqlBuilder.Append('\t');
                sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();

                nIndex++;
                // The chunking rule is the same as the sequence-column overload. The last partial
                // chunk is written when its row count reaches the remainder, so every array
                // element is filled when the loop ends.
                if (nIndex == nMaxCount || ((nFullCount - 1) == nFullIndex && nIndex == (dtTable.Rows.Count % nMaxCount)))
                {
                    arSQL[nFullIndex] = sbSqlBuilder.ToString();
                    sbSqlBuilder = new StringBuilder(string.Empty);
                    nFullIndex++;
                    nIndex = 0;
                }

                
            }

            return arSQL;
        }
        
        /// <summary>
        /// Select Insert문 생성
        /// </summary>
        /// <param name="aryColumns"></param>
        /// <param name="aryWhereColumns"></param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlSelectInserts(ArrayList aryColumns,
                                                      ArrayList aryWhereColumns,
                                                      DataTable dtTable,
                                                      string sTargetTableName)
        {
            // Insert-only counterpart. Each row becomes IF NOT EXISTS (SELECT 1 FROM [T] WHERE
            // keys), then INSERT INTO [T](cols) VALUES(...);, so rows whose key is already present
            // are left unchanged. Brackets are kept because no removal pass runs.
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);
                foreach (string sColName in aryColumns)
                {
                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                    sbDataBuilder.Append("NULL");
                                else
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }
                }

                // The key test reads its values from the same row, formatted the same way as the
                // inserted values, so a key column can appear in both lists.
                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }


                sbSqlBuilder.Append(string.Format("IF NOT EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                sbSqlBuilder.Append('\t');
                sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                sbSqlBuilder.AppendLine();
                sbSqlBuilder.AppendLine();

            }

            return sbSqlBuilder.ToString();
        }

        /// <summary>
        /// ' 완료
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string QuoteSQLString(string str)
        {
            // Doubles each apostrophe so the text can go inside a single-quoted SQL literal; the
            // caller adds the surrounding quotes. Null and empty both give an empty string, and
            // it's becomes it''s.
            if (string.IsNullOrEmpty(str)) return string.Empty;

            return str.Replace("'", "''");
        }

        /// <summary>
        /// ' 완료
        /// </summary>
        /// <param name="ostr"></param>
        /// <returns></returns>
        public static string QuoteSQLString(object ostr)
        {
            // Object form used by the generators. Null gives an empty string, DBNull.Value gives
            // its empty ToString text, and anything else gives its ToString text under the current
            // culture with apostrophes doubled.
            if (ostr == null) return string.Empty;

            return ostr.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 식별자를 감싼 [ ] 를 제거한다. 작은따옴표로 묶인 값 안의 [ ] 는 그대로 둔다.
        /// </summary>
        private static string RemoveIdentifierBrackets(string szSql)
        {
            // A single pass that flips bInLiteral at every apostrophe and drops [ and ] only
            // outside a literal; apostrophes are always copied. A doubled apostrophe flips twice,
            // so in 'O''Brien [x]' the brackets stay inside the literal and are kept. [Name] =
            // 'a[b]' becomes Name = 'a[b]'.
            StringBuilder sb = new StringBuilder(szSql.Length);
            bool bInLiteral = false;
            foreach (char c in szSql)
            {
                if (c == '\'') bInLiteral = !bInLiteral;
                if (bInLiteral || (c != '[' && c != ']')) sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// Update 중에서도 복합키에 해당하는 데이터도 저장해야 할 경우 GenerateSqlInsertUpdates 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odInsertColMap">컬럼중 INSERT시 사용하는 Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="odUpdateColMap">컬럼중 UPDATE시 사용하는 Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="nMaxCount">쿼리 한 묶음의 최대 행 수</param>
        /// <param name="dbType">DB 종류</param>
        /// <param name="arSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName
                                                                ,GeneralDictionary odInsertColMap, GeneralDictionary odUpdateColMap
                                                                , string[] arKeyCols
                                                                , int nMaxCount, string dbType
                                                                , out string[] arSQL)
        {
            // arSQL is set to null first so every early return leaves the out value defined.
            arSQL = null;

            // Return codes: 0 success, -1 null table, -2 no key columns, -3 nMaxCount not
            // positive, -4 no rows, -5 a key column missing from the table after renaming, -91 any
            // exception, which is traced. Mapped columns are renamed in the caller's DataTable and
            // stay renamed after the method returns.
            try
            {
                ArrayList aryInsertCols = new ArrayList();
                ArrayList aryUpdateCols = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();

                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;
                if (!(nMaxCount > 0))
                {
                    return -3;
                }
                if (dt == null || dt.Rows.Count <= 0)
                {
                    return -4;
                }

                string szColName;

                if (odInsertColMap != null)
                {
                    foreach (string szKey in odInsertColMap.Keys)
                    {
                        // The target name is read through GeneralDictionary's two-argument
                        // indexer, with the key passed as both arguments, and the column is
                        // renamed to it. The rename result is not checked. If the target name
                        // already exists, the table keeps both columns and that existing column is
                        // read under the mapped name. If the source column is missing, the row
                        // lookup for the mapped name during generation throws and the method
                        // returns -91.
                        szColName = odInsertColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryInsertCols.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // With no insert map, every current column is inserted under its current
                        // name, in table order.
                        aryInsertCols.Add(dc.ColumnName);
                    }
                }

                if (odUpdateColMap != null)
                {
                    foreach (string szKey in odUpdateColMap.Keys)
                    {
                        szColName = odUpdateColMap[szKey, szKey].ToString();
                        // A key that is also in the insert map was renamed above, so it is not
                        // renamed again, though the mapped name still goes into the update list.
                        // With no update map, every column is updated, key columns included.
                        if (odInsertColMap == null || !odInsertColMap.ContainsKey(szKey)) DataTable_RenameColumn(dt, szKey, szColName);
                        aryUpdateCols.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryUpdateCols.Add(dc.ColumnName);
                    }
                }

                // Key names are checked after all renames, so they must be given as target names,
                // not source names.
                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -5;

                    aryKeyCols.Add(szKey);
                }

                // Calls the overload that takes separate insert and update lists, so the inserted
                // and updated columns can differ.
                arSQL = GenerateSqlInsertUpdates(aryInsertCols, aryUpdateCols, aryKeyCols, dt, szTableName, nMaxCount, dbType);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="dbType">DB 종류</param>
        /// <param name="szSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName,
                                                                GeneralDictionary odColMap,
                                                                string[] arKeyCols,
                                                                string dbType,
                                                                out string szSQL)
        {
            // Single-string form of the wrapper: it renames and checks keys the same way, but does
            // no chunking and no row-count check, and returns -3, not -5, when a key column is
            // missing. szSQL stays empty on every failure.
            szSQL = string.Empty;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        // One map drives both the rename and the column list, so the same columns
                        // are used for INSERT and SET.
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -3;

                    aryKeyCols.Add(szKey);
                }

                // Calls the dbType overload of the string-returning upsert generator.
                szSQL = GenerateSqlInsertUpdates(aryColMap, aryKeyCols, dt, szTableName, dbType);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// Array로 받은 컬럼명 정보를 바탕으로 UPDATE - INSERT쿼리 생성
        /// </summary>
        /// <param name="aryInsertCols">INSERT할 컬럼명 ArrayList</param>
        /// <param name="aryUpdateCols">UPDATE할 컬럼명 ArrayList</param>
        /// <param name="aryWhereColumns">필수검색 ArrayList</param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string[] GenerateSqlInsertUpdates(ArrayList aryInsertCols, ArrayList aryUpdateCols, ArrayList aryWhereColumns,
                                                      DataTable dtTable, string sTargetTableName, int nMaxCount, string dbType)
        {
            // Generator with separate lists: aryInsertCols gives the INSERT header and values,
            // aryUpdateCols the SET pairs and aryWhereColumns the key test. Output is chunked
            // nMaxCount rows per element using the same rule as the other chunked overloads, and a
            // dbType of POSTGRESQL selects the WITH ... RETURNING then INSERT ... WHERE NOT EXISTS
            // form.
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);
            StringBuilder sbDataBuilder2 = new StringBuilder(string.Empty);
            string[] arSQL = null;
            int nIndex = 0;
            int nFullIndex = 0;
            double nFullCount;
            foreach (string sColName in aryInsertCols)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }


            // The chunk count is computed as in the other chunked overloads. The wrapper that
            // calls this overload checks for a positive nMaxCount and at least one row before it
            // runs.
            nFullCount = Math.Ceiling(System.Convert.ToDouble(dtTable.Rows.Count) / nMaxCount);
            arSQL = new string[System.Convert.ToInt32(nFullCount)];
            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);


                StringBuilder sbDataBuilder2pre = new StringBuilder(string.Empty);


                // Insert values come only from aryInsertCols, in the same order as the header
                // built from that list.
                foreach (string sColName in aryInsertCols)
                {
                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbDataBuilder.Append("NULL");
                                }
                                else
                                {
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }
                }

                // SET pairs are built in a separate pass over aryUpdateCols, so a column can be
                // inserted without being updated, such as a key left out of SET, or updated
                // without being inserted.
                foreach (string sColName in aryUpdateCols)
                {
                    StringBuilder sbUpdBuilder = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder2pre.ToString() != string.Empty)
                        sbDataBuilder2pre.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbUpdBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbUpdBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbUpdBuilder.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbUpdBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbUpdBuilder.Append("NULL");

                                }
                                else
                                {
                                    sbUpdBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbUpdBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));

                    }

                    sbDataBuilder2pre.Append(sbUpdBuilder.ToString());

                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                // The POSTGRESQL form: the update runs in a WITH clause and the insert is guarded
                // by NOT EXISTS on the key columns, with brackets removed as in the
                // sequence-column overload.
                if(dbType == "POSTGRESQL")
                {
                    sbSqlBuilder.Append(string.Format("WITH UPSERT AS ( UPDATE {0} SET {1} WHERE {2} {3} )", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder2pre.ToString()), RemoveIdentifierBrackets(sbWhereBuilder.ToString()), " returning * "));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO {0} ( {1} ) SELECT {2} ", sTargetTableName.Replace("[", "").Replace("]", ""), sbHeaderBuilder.ToString().Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder.ToString())));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("WHERE NOT EXISTS( SELECT * FROM {0} WHERE {1});", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbWhereBuilder.ToString())));
                }
                else
                {
                    // The other form is the bracketed IF EXISTS, UPDATE ... ;, ELSE, INSERT ...
                    // VALUES(...); sequence with names kept in brackets.
                    sbSqlBuilder.Append(string.Format("IF EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("UPDATE [{0}] SET {1} WHERE {2};", sTargetTableName, sbDataBuilder2pre.ToString(), sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append("ELSE");
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                    sbSqlBuilder.Append('\t');
                    sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.AppendLine();
                }

                nIndex++;
                // The same chunking rule as the other chunked overloads: a full chunk of nMaxCount
                // rows, or the remainder rows in the last chunk, is written to the next array
                // element.
                if (nIndex == nMaxCount || ((nFullCount - 1) == nFullIndex && nIndex == (dtTable.Rows.Count % nMaxCount)))
                {
                    arSQL[nFullIndex] = sbSqlBuilder.ToString();
                    sbSqlBuilder = new StringBuilder(string.Empty);
                    nFullIndex++;
                    nIndex = 0;
                }
            }

            return arSQL; 
        }

        /// <summary>
        /// Array로 받은 컬럼명 정보를 바탕으로 UPDATE - INSERT쿼리 생성
        /// </summary>
        /// <param name="aryColumns">컬럼명이 변경된 ArrayList</param>
        /// <param name="aryWhereColumns">필수검색할 ArrayList</param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlInsertUpdates(ArrayList aryColumns, ArrayList aryWhereColumns, 
                                                      DataTable dtTable, string sTargetTableName, string dbType)
        {
            // Unchunked upsert with a dbType switch, used by the single-string wrapper. In the
            // non-POSTGRESQL branch the table name is written exactly as passed, with no brackets
            // added, while column names keep theirs, and no bracket-removal pass runs on that
            // branch.
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);


                StringBuilder sbDataBuilder2pre = new StringBuilder(string.Empty);

                // Insert values and SET pairs are built in one pass over aryColumns, as in the
                // dbType-free overload, so both lists hold the same values.
                foreach (string sColName in aryColumns)
                {
                    StringBuilder sbDataBuilder2 = new StringBuilder("[" + sColName + "] = ");

                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");
                    if (sbDataBuilder2pre.ToString() != string.Empty)
                        sbDataBuilder2pre.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                sbDataBuilder2.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                sbDataBuilder2.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                sbDataBuilder2.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbDataBuilder.Append("NULL");
                                    sbDataBuilder2.Append("NULL");

                                }
                                else
                                {
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                    sbDataBuilder2.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                        sbDataBuilder2.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));

                    }

                    sbDataBuilder2pre.Append(sbDataBuilder2.ToString());

                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                // Same POSTGRESQL form as the chunked overloads: the update runs in a WITH clause,
                // then the insert is guarded by NOT EXISTS on the key columns.
                if (dbType == "POSTGRESQL")
                {
                    sbSqlBuilder.Append(string.Format("WITH UPSERT AS ( UPDATE {0} SET {1} WHERE {2} {3} )", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder2pre.ToString()), RemoveIdentifierBrackets(sbWhereBuilder.ToString()), " returning * "));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO {0} ( {1} ) SELECT {2} ", sTargetTableName.Replace("[", "").Replace("]", ""), sbHeaderBuilder.ToString().Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbDataBuilder.ToString())));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("WHERE NOT EXISTS( SELECT * FROM {0} WHERE {1});", sTargetTableName.Replace("[", "").Replace("]", ""), RemoveIdentifierBrackets(sbWhereBuilder.ToString())));
                }
                else
                {
                    // The table name goes into IF EXISTS, UPDATE and INSERT as given, so the
                    // caller supplies any quoting it needs.
                    sbSqlBuilder.Append(string.Format("IF EXISTS ( SELECT 1 FROM {0} WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("UPDATE {0} SET {1} WHERE {2}", sTargetTableName, sbDataBuilder2pre.ToString(), sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append("ELSE");
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO {0} ({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                    sbSqlBuilder.Append('\t');
                    sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.AppendLine();
                }
            }

            return sbSqlBuilder.ToString();
        }

        /// <summary>
        /// Chunked wrapper without sequence columns. It forwards to the sequence-column wrapper
        /// with an empty array, so it returns that wrapper's codes (-1 to -5 and -91), and the
        /// empty array makes each row end in VALUES(...) rather than SELECT.
        /// </summary>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName,
                                                                        GeneralDictionary odColMap,
                                                                        string[] arKeyCols, 
                                                                        int nMaxCount, string dbType,
                                                                        out string[] arSQL)
        {
            return DataTable_GenerateSqlInsertUpdates(dt, szTableName, odColMap, arKeyCols, new string[] { }, nMaxCount, dbType, out arSQL);
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="szSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName,
                                                                GeneralDictionary odColMap,
                                                                string[] arKeyCols,
                                                                out string szSQL)
        {
            // Wrapper for the string-returning, dbType-free upsert generator. Columns are renamed
            // in place and keys checked as in the other wrappers, -3 means a key column is
            // missing, and szSQL stays empty on any failure.
            szSQL = string.Empty;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -3;

                    aryKeyCols.Add(szKey);
                }

                // The overload called here removes brackets from its result, so the script comes
                // back without [ and ] outside quoted values.
                szSQL = GenerateSqlInsertUpdates(aryColMap, aryKeyCols, dt, szTableName);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="nMaxCount">쿼리 한 묶음의 최대 행 수</param>
        /// <param name="arSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName,
                                                                GeneralDictionary odColMap,
                                                                string[] arKeyCols,
                                                                int nMaxCount,
                                                                out string[] arSQL)
        {
            // Chunked, dbType-free wrapper. It checks nMaxCount and the row count like the
            // sequence-column wrapper (codes -3, -4, -5) and returns an array of bracketed scripts
            // from the nMaxCount overload.
            arSQL = null;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;
                if (!(nMaxCount > 0))
                {
                    return -3;
                }
                if (dt == null || dt.Rows.Count <= 0)
                {
                    return -4;
                }

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -5;

                    aryKeyCols.Add(szKey);
                }

                // Calls the int overload, which keeps brackets in each chunk.
                arSQL = GenerateSqlInsertUpdates(aryColMap, aryKeyCols, dt, szTableName, nMaxCount);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="szSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlSelectInserts(DataTable dt,
                                                             string szTableName,
                                                             GeneralDictionary odColMap,
                                                             string[] arKeyCols,
                                                             string dbType,
                                                             out string szSQL)
        {
            // Wrapper for the insert-if-absent generator with a dbType switch. It renames mapped
            // columns in place, returns -3 when a key column is missing, and returns the script
            // through szSQL.
            szSQL = string.Empty;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -3;

                    aryKeyCols.Add(szKey);
                }

                // Calls the dbType overload of GenerateSqlSelectInserts, so a dbType of POSTGRESQL
                // gives the WITH SELECTED form.
                szSQL = GenerateSqlSelectInserts(aryColMap, aryKeyCols, dt, szTableName, dbType);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// Array로 받은 컬럼명 정보를 바탕으로 존재하지 않는 경우에만 INSERT쿼리 생성
        /// </summary>
        /// <param name="aryColumns">컬럼명 ArrayList</param>
        /// <param name="aryWhereColumns">필수검색 ArrayList</param>
        /// <param name="dtTable"></param>
        /// <param name="sTargetTableName"></param>
        /// <returns></returns>
        public static string GenerateSqlSelectInserts(ArrayList aryColumns,
                                                      ArrayList aryWhereColumns,
                                                      DataTable dtTable,
                                                      string sTargetTableName,string dbType)
        {
            // Insert-if-absent generator with a dbType switch. The POSTGRESQL form puts the key
            // test in a WITH clause named SELECTED and inserts through SELECT ... WHERE NOT EXISTS
            // (SELECT * FROM SELECTED), so a row is inserted only when no existing row has its
            // key.
            StringBuilder sbSqlBuilder = new StringBuilder(string.Empty);
            StringBuilder sbHeaderBuilder = new StringBuilder(string.Empty);

            foreach (string sColName in aryColumns)
            {
                if (sbHeaderBuilder.ToString() != string.Empty)
                    sbHeaderBuilder.Append(", ");

                sbHeaderBuilder.Append("[" + sColName + "]");
            }

            foreach (DataRow DataRow in dtTable.Rows)
            {
                StringBuilder sbDataBuilder = new StringBuilder(string.Empty);
                foreach (string sColName in aryColumns)
                {
                    if (sbDataBuilder.ToString() != string.Empty)
                        sbDataBuilder.Append(", ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbDataBuilder.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbDataBuilder.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbDataBuilder.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                    sbDataBuilder.Append("NULL");
                                else
                                    sbDataBuilder.Append(System.Convert.ToString(DataRow[sColName]));
                                break;
                        }

                    }
                    catch
                    {
                        sbDataBuilder.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }
                }

                StringBuilder sbWhereBuilder = new StringBuilder(string.Empty);

                foreach (string sColName in aryWhereColumns)
                {
                    StringBuilder sbTemp = new StringBuilder("[" + sColName + "] = ");

                    if (sbWhereBuilder.ToString() != string.Empty)
                        sbWhereBuilder.Append(" AND ");

                    string sDataType = string.Empty;

                    try
                    {
                        sDataType = DataRow[sColName].GetType().ToString();

                        switch ((sDataType).Trim().ToLower())
                        {
                            case "system.boolean":
                                sbTemp.Append((System.Convert.ToBoolean(DataRow[sColName])) ? "1" : "0");
                                break;

                            case "system.string":
                                sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                                break;

                            case "system.datetime":
                                string sDT = QuoteSQLString(DataRow[sColName]);

                                if (Validation.IsDateTime(sDT))
                                    sDT = DateTime.Parse(sDT).ToString("yyyy-MM-dd HH:mm:ss");
                                else
                                    sDT = string.Empty;

                                sbTemp.Append(string.Format("'{0}'", sDT));
                                break;

                            case "system.byte[]":
                                sbTemp.Append(string.Format("'{0}'", Convert.ToBase64String((byte[])DataRow[sColName])));
                                break;

                            default:
                                if (DataRow[sColName] == DBNull.Value)
                                {
                                    sbTemp.Append("NULL");
                                }
                                else
                                {
                                    sbTemp.Append(System.Convert.ToString(DataRow[sColName]));
                                }
                                break;
                        }

                    }
                    catch
                    {
                        sbTemp.Append(string.Format("'{0}'", (QuoteSQLString(DataRow[sColName]))));
                    }

                    sbWhereBuilder.Append(sbTemp.ToString());
                }

                // Chooses the form per row; dbType must be exactly the upper-case text POSTGRESQL,
                // and any other value gives the bracketed form.
                if(dbType == "POSTGRESQL")
                {
                    sbSqlBuilder.Append(" WITH SELECTED AS ( ");
                    // The table name is used as passed; only the WHERE text goes through
                    // RemoveIdentifierBrackets. Lines here end with \n rather than AppendLine.
                    sbSqlBuilder.Append(" select 1 FROM " + sTargetTableName + " WHERE  " + RemoveIdentifierBrackets(sbWhereBuilder.ToString()) + " )\n");
                    // Header brackets are replaced with spaces, not removed: [a], [b] becomes " a
                    // ,  b ", which only adds whitespace around the names.
                    sbSqlBuilder.Append(string.Format("INSERT INTO {0} ({1}) ", sTargetTableName, sbHeaderBuilder.ToString().Replace('[', ' ').Replace(']', ' ')));
                    // The value list is added to the select list as built; the formatting switch
                    // writes no identifier brackets into it.
                    sbSqlBuilder.Append(string.Format(" SELECT {0} ", sbDataBuilder.ToString()));
                    sbSqlBuilder.Append(" WHERE NOT EXISTS ( SELECT * FROM SELECTED ); \n");
                }
                else
                {
                    // The other form is the same bracketed IF NOT EXISTS ... INSERT sequence as
                    // the dbType-free overload.
                    sbSqlBuilder.Append(string.Format("IF NOT EXISTS ( SELECT 1 FROM [{0}] WHERE {1} )", sTargetTableName, sbWhereBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.Append(string.Format("INSERT INTO [{0}]({1}) ", sTargetTableName, sbHeaderBuilder.ToString()));
                    sbSqlBuilder.Append('\t');
                    sbSqlBuilder.Append(string.Format("VALUES({0});", sbDataBuilder.ToString()));
                    sbSqlBuilder.AppendLine();
                    sbSqlBuilder.AppendLine();
                }
            }

            return sbSqlBuilder.ToString();
        }
        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 복합키를 Dictionary 변수의 "Key" 값으로 설정해서 넘기기 때문에 복합키가 없으면 GenerateSqlInserts 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="szSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlSelectInserts(DataTable dt, string szTableName,
                                                                GeneralDictionary odColMap,
                                                                string[] arKeyCols,
                                                                out string szSQL)
        {
            // Wrapper for the dbType-free insert-if-absent generator. The codes and in-place
            // renaming are the same as in the dbType wrapper.
            szSQL = string.Empty;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -3;

                    aryKeyCols.Add(szKey);
                }

                // Calls the four-argument GenerateSqlSelectInserts, which keeps brackets in its
                // output.
                szSQL = GenerateSqlSelectInserts(aryColMap, aryKeyCols, dt, szTableName);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// [DB 저장]
        /// data_Dt table, 복합키, table 명만 원하는 column 명으로 바꿔서 주면 된다.
        /// 일련번호를 넣은 자동 증가하는 String 값을 리턴함
        /// Update 중에서도 복합키에 해당하는 데이터도 저장해야 할 경우 GenerateSqlInsertUpdates 메서드를 사용
        /// </summary>
        /// <param name="dt">테이블</param>
        /// <param name="szTableName">DB 저장 테이블명</param>
        /// <param name="odColMap">컬럼과의 맵Dictionary [Key:DataTable Column명|Value:DB 저장 Column명]</param>
        /// <param name="arKeyCols">키값의 지정Array [Key:형식 000|Value:형식 000]</param>
        /// <param name="arSeqCols">일련번호 컬럼명</param>
        /// <param name="arSQL">생성 쿼리</param>
        /// <returns></returns>
        public static int DataTable_GenerateSqlInsertUpdates(DataTable dt, string szTableName,
                                                                        GeneralDictionary odColMap,
                                                                        string[] arKeyCols, string[] arSeqCols, int nMaxCount, string dbType,
                                                                        out string[] arSQL)
        {
            // Wrapper for the sequence-column generator. arSeqCols is passed on without checks:
            // sequence values come from subqueries on the target table, so those columns need not
            // exist in dt, and a null array ends in -91. Codes: -1 null table, -2 no keys, -3
            // nMaxCount not positive, -4 no rows, -5 key missing, -91 exception.
            arSQL = null;

            try
            {
                ArrayList aryColMap = new ArrayList();
                ArrayList aryKeyCols = new ArrayList();
                if (dt == null) return -1;
                if (arKeyCols == null || arKeyCols.Length == 0) return -2;
                if (!(nMaxCount > 0))
                {
                    return -3;
                }
                if (dt == null || dt.Rows.Count <= 0)
                {
                    return -4;
                }

                if (odColMap != null)
                {
                    string szColName;
                    foreach (string szKey in odColMap.Keys)
                    {
                        szColName = odColMap[szKey, szKey].ToString();
                        DataTable_RenameColumn(dt, szKey, szColName);
                        aryColMap.Add(szColName);
                    }
                }
                else
                {
                    // 목표 테이블의 컬럼명과 필드명을 맞추기 위해 컬럼명 변경 기능 제거 2024-02-15
                    // 기획 단계부터 표준 명칭을 고려하여 설계와 개발할 것
                    foreach (DataColumn dc in dt.Columns)
                    {
                        aryColMap.Add(dc.ColumnName);
                    }
                }

                foreach (string szKey in arKeyCols)
                {
                    if (!dt.Columns.Contains(szKey))
                        return -5;

                    aryKeyCols.Add(szKey);
                }

                // Calls the sequence-column overload, which returns one string per chunk of
                // nMaxCount rows.
                arSQL = GenerateSqlInsertUpdates(aryColMap, aryKeyCols, dt, szTableName, arSeqCols, nMaxCount, dbType);

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// Returns a new table with dt's rows in the order given by szSortExp, such as COL1 ASC,
        /// COL2 DESC. The sort is set on dt.DefaultView itself, so it stays in effect for anything
        /// bound to that view, and any RowFilter already on the view also applies to the copy. An
        /// invalid expression or a null table is traced and returns null.
        /// </summary>
        public static DataTable DataTableSort(DataTable dt, string szSortExp)
        {
            try
            {
                DataView dv = dt.DefaultView;
                dv.Sort = szSortExp;
                return dv.ToTable();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// DataTable Row Index Column 추가
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static int DataTable_AddRowIndex(DataTable dt, string szCol)
        {
            // Adds an Int32 column numbering the rows 0, 1, 2 and so on, so a table of three rows
            // gets 0, 1 and 2. Returns -1 for a null table, -2 if the column already exists
            // (nothing is changed), and -91 on an exception. The numbers are plain values and do
            // not follow later sorting or deletes.
            try
            {
                DataColumn dColumn = null;

                if (dt == null) return -1;

                Type dataType = Type.GetType("System.Int32");

                if (dt.Columns.Contains(szCol)) return -2;


                dColumn = new DataColumn();
                dColumn.DataType = dataType;
                dColumn.ColumnName = szCol;
                // Because DefaultValue is 0, rows added later start at 0 unless the caller sets
                // the index.
                dColumn.DefaultValue = 0;
                dt.Columns.Add(dColumn);

                int nCount = 0;
                // Numbering follows the current order of dt.Rows, so 0 is the first row there, not
                // the first row of any DataView sort.
                foreach (DataRow dr in dt.Rows)
                    dr[szCol] = nCount++;

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// DataColumn의 값을 비교한다
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        private static bool ColumnEqual(object A, object B)
        {
            // Two DBNulls are equal, and DBNull and a value are not; otherwise object.Equals
            // decides. For boxed numbers Equals also requires the same type, so Int32 5 and Int64
            // 5 differ. A plain null in A would throw, but callers never pass one because they
            // check lastValue for null first.
            if (A == DBNull.Value && B == DBNull.Value) return true;
            if (A == DBNull.Value || B == DBNull.Value) return false;
            return A.Equals(B);
        }

        /// <summary>
        /// DataTable에서 Column 값으로 Distinct 하는 쿼리를 구한다.
        /// </summary>
        /// <param name="dtSrc"></param>
        /// <param name="szColumn"></param>
        /// <param name="retObjType">0:DataTable, 1:ArrayList</param>
        /// <returns></returns>
        public static object DataTable_SelectDistinct(DataTable dtSrc, string szColumn, int retObjType)
        {
            // lastValue starts as null, which is different from DBNull.Value, so the first sorted
            // row is always taken.
            object lastValue = null;

            // retObjType 1 returns an ArrayList of distinct values; any other value returns a
            // one-column DataTable, which the overload below relies on by passing 0.
            if (retObjType == 1)
            {
                ArrayList pDistinctTable = null;

                //==========================
                // ArrayList를 return해야함
                //==========================
                pDistinctTable = new ArrayList();

                if (!dtSrc.Columns.Contains(szColumn)) return pDistinctTable;

                // Select with an empty filter and the column as the sort returns all current rows
                // ordered by that column, so equal values sit together and comparing each with the
                // previous one keeps one of each. For example, B, A, B, C gives A, B, C.
                foreach (DataRow dr in dtSrc.Select("", szColumn))
                {
                    if (lastValue == null || !(ColumnEqual(lastValue, dr[szColumn])))
                    {
                        lastValue = dr[szColumn];
                        pDistinctTable.Add(lastValue);
                    }
                }

                return pDistinctTable;
            }

            DataTable pDistinctTable2 = null;

            //==========================
            // DataTable을 return해야함
            //==========================
            pDistinctTable2 = new DataTable();

            // An unknown column gives an empty table with no columns rather than an error. A null
            // dtSrc throws, because nothing in this method catches.
            if (!dtSrc.Columns.Contains(szColumn)) return pDistinctTable2;

            pDistinctTable2.Columns.Add(szColumn, dtSrc.Columns[szColumn].DataType);

            foreach (DataRow dr in dtSrc.Select("", szColumn))
            {
                if (lastValue == null || !(ColumnEqual(lastValue, dr[szColumn])))
                {
                    lastValue = dr[szColumn];
                    pDistinctTable2.Rows.Add(new object[] { lastValue });
                }
            }
            return pDistinctTable2;

        }

        /// <summary>
        /// DataTable에서 Column 값으로 Distinct 하는 쿼리를 구한다.
        /// </summary>
        /// <param name="dtSrc"></param>
        /// <param name="szColumn"></param>
        /// <returns></returns>
        public static DataTable DataTable_SelectDistinct(DataTable dtSrc, string szColumn)
        {
            // With retObjType 0 the result is always a DataTable, so the cast never gives null for
            // a non-null source.
            return DataTable_SelectDistinct(dtSrc, szColumn, 0) as DataTable;
        }

        /// <summary>
        /// szColumn 값이 중복되는 row값을 1개 return한다
        /// </summary>
        /// <param name="dtSrc"></param>
        /// <param name="szColumn"></param>
        /// <returns></returns>
        public static DataTable DataTable_SelectDistinctRow(DataTable dtSrc, string szColumn)
        {
            DataTable pDistinctTable = null;

            object lastValue = null;

            pDistinctTable = new DataTable();

            // An unknown column returns a table with no columns before any schema is cloned.
            if (!dtSrc.Columns.Contains(szColumn)) return pDistinctTable;

            // Clone copies dtSrc's schema but no rows. For each distinct value, the first row
            // Select returns for it is copied in with ImportRow, which keeps the row's values and
            // state.
            pDistinctTable = dtSrc.Clone();
            foreach (DataRow dr in dtSrc.Select("", szColumn))
            {
                if (lastValue == null || !(ColumnEqual(lastValue, dr[szColumn])))
                {
                    lastValue = dr[szColumn];
                    pDistinctTable.ImportRow(dr);
                }
            }
            return pDistinctTable;
        }

        /// <summary>
        /// szColumn 값이 중복되는 횟수를 리턴한다
        /// </summary>
        /// <param name="dtSrc"></param>
        /// <param name="szColumn"></param>
        /// <param name="szCountColName"></param>
        /// <returns></returns>
        public static DataTable DataTable_SelectDistinctCount(DataTable dtSrc, string szColumn, string szCountColName)
        {
            DataTable pDistinctTable = null;

            object lastValue = null;

            pDistinctTable = new DataTable();

            if (!dtSrc.Columns.Contains(szColumn)) return pDistinctTable;

            // The result has two columns: the distinct value, typed like the source column, and
            // the count as an int under szCountColName.
            pDistinctTable.Columns.Add(szColumn, dtSrc.Columns[szColumn].DataType);
            pDistinctTable.Columns.Add(szCountColName, typeof(int));

            foreach (DataRow dr in dtSrc.Select("", szColumn))
            {
                if (lastValue == null || !(ColumnEqual(lastValue, dr[szColumn])))
                {
                    lastValue = dr[szColumn];
                    // Each count comes from a separate Select filtered on column = 'value' with
                    // apostrophes doubled, so the table is scanned once per distinct value. Values
                    // A, B, A give rows (A, 2) and (B, 1).
                    pDistinctTable.Rows.Add(new object[] { lastValue , dtSrc.Select(szColumn + "='" + QuoteSQLString(lastValue) + "'").Length });
                }
            }
            return pDistinctTable;
        }

        /// <summary>
        /// 키값이 일치하는 데이타의 Sort처리 Column 데이타가 일치하지 않으면 InValid
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="szKeyCol"></param>
        /// <param name="szSortExt"></param>
        /// <param name="alCols"></param>
        /// <returns></returns>
        public static bool DataTable_IsAscending(DataTable dt, string szKeyCol, string szSortExt, ArrayList alCols)
        {
            // For the first key value that occurs more than once, checks whether the row first in
            // table order is also first after sorting that key's rows by szSortExt, comparing only
            // the columns in alCols. Tables with 0 or 1 rows, or with no repeated key, return
            // true. For example, if key K appears with SEQ 2 and then SEQ 1 and szSortExt is SEQ
            // ASC, table order starts with 2 and sorted order with 1, so the result is false.
            if (dt == null || !(dt.Rows.Count > 1)) return true;

            DataTable dtKeys = DataTable_SelectDistinctCount(dt, szKeyCol, "@COUNT");

            if (!(dtKeys.Rows.Count > 0)) return true;

            // dtKeys is sorted by key, so arrDr[0] is the smallest key value that repeats; other
            // repeated keys are not checked.
            DataRow[] arrDr = dtKeys.Select("@COUNT >= 2");

            if (arrDr.Length == 0) return true;

            // arrDr1 holds that key's rows in table order and arrDr2 the same rows sorted by
            // szSortExt; only their first rows are compared.
            DataRow[] arrDr1 = dt.Select(szKeyCol + "='" + QuoteSQLString(arrDr[0][szKeyCol]) + "'");
            DataRow[] arrDr2 = dt.Select(szKeyCol + "='" + QuoteSQLString(arrDr[0][szKeyCol]) + "'", szSortExt);

            foreach (string szCol in alCols)
            {
                if (ColumnEqual(arrDr1[0][szCol], arrDr2[0][szCol])) { }
                else
                {
                    return false;
                }
            }

            return true;

        }
        /// <summary>
        /// DataTable Const String 중 Row Delete(전체 밸류값 대입)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        /// 
        public static int DataTable_DeleteRow(DataTable dt, string ColumnName, string Value)
        {
            // Deletes every row whose ColumnName equals Value, using a Select filter of the form
            // Column = 'value' with apostrophes doubled. Returns -1 for a null table, -2 for an
            // unknown column, 0 when done even if nothing matched, and -91 on an exception.
            try
            {
                if (dt == null) return -1;

                if (!dt.Columns.Contains(ColumnName)) return -2;

                DataRow[] drs = dt.Select(string.Format("{0} = '{1}'", ColumnName, QuoteSQLString(Value)));

                foreach (DataRow dr in drs) dr.Delete();

                // AcceptChanges commits every pending change in the table, not just these deletes.
                // The deleted rows leave Rows, and any other added or modified rows become
                // Unchanged.
                dt.AcceptChanges();

                return 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return -91;
            }
        }

        /// <summary>
        /// Table 내용 반환 nRow 행, szCol 컬럼 값
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nRow"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static string GetTableValue(DataTable dt, int nRow, string szCol)
        {
            // Passing an empty default means a missing, failed or empty cell comes back as an
            // empty string.
            return GetTableValue(dt, nRow, szCol, string.Empty);
        }


        /// <summary>
        /// Table 내용 반환 nRow 행, szCol 컬럼 값
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nRow"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static string GetTableValue(DataTable dt, int nRow, string szCol, string szDefaultValue)
        {
            string sValue = string.Empty;

            try
            {
                // Any failure is caught and treated as an empty value, such as a null table, a row
                // index out of range or an unknown column. DBNull also gives empty text, so all
                // these cases return szDefaultValue: on a three-row table, asking for row 5 with
                // default N/A returns N/A.
                sValue = dt.Rows[nRow][szCol].ToString();
            }
            catch
            {
                sValue = null;
            }

            if (string.IsNullOrEmpty(sValue))
                return szDefaultValue;

            return sValue;
        }

        /// <summary>
        /// Table 내용 반환 nRow 행, szCol 컬럼 값
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nRow"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static bool GetTableValueInt(DataTable dt, int nRow, string szCol, out int nValue)
        {
            // An empty or missing cell fails TryParse, so the method returns false with nValue set
            // to 0.
            string szVal = GetTableValue(dt, nRow, szCol);

            if (!int.TryParse(szVal, out nValue)) return false;

            return true;
        }

        /// <summary>
        /// Table 내용 반환 nRow 행, szCol 컬럼 값
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nRow"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static bool GetTableValueDouble(DataTable dt, int nRow, string szCol, out double fValue)
        {
            // Parsing uses the current culture's number format. An empty or missing cell returns
            // false with fValue set to 0.
            string szVal = GetTableValue(dt, nRow, szCol);

            if (!double.TryParse(szVal, out fValue)) return false;

            return true;
        }

        /// <summary>
        /// Table 내용 반환 nRow 행, szCol 컬럼 값
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="nRow"></param>
        /// <param name="szCol"></param>
        /// <returns></returns>
        public static string GetTableValueCurrency(DataTable dt, int nRow, string szCol)
        {
            // The cell text, or an empty string when the cell is missing or empty, is passed to
            // Formatter.Currency and its result returned.
            return Formatter.Currency(GetTableValue(dt, nRow, szCol));
        }

        /// <summary>
        /// GetColumnString
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="szColName"></param>
        /// <returns></returns>
        /// 
        public static string GetColumnString(DataRow dr, string szColName)
        {
            string szData = string.Empty;

            // A missing column gives an empty string, and DBNull also gives empty because its text
            // is empty. A null row throws.
            if (dr.Table.Columns.Contains(szColName))
                szData = dr[szColName].ToString();

            return szData;
        }


        /// <summary>
        /// SetColumnString
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="szColName"></param>
        /// <param name="szData"></param>
        /// 
        public static void SetColumnString(DataRow dr, string szColName, string szData)
        {
            // Null becomes an empty string, so this method never stores DBNull. An unknown column
            // is skipped without any error.
            if (string.IsNullOrEmpty(szData))
                szData = string.Empty;

            if (dr.Table.Columns.Contains(szColName))
                dr[szColName] = szData;
        }

        /// <summary>
        /// Data Table을 instring으로 변경 (default=>"])
        /// </summary>
        /// <param name="dtData"></param>
        /// <param name="nRow"></param>
        /// <param name="sColNm"></param>
        /// <returns></returns>
        public static string getDataToString(DataTable dtData, int nRow, string sColNm)
        {
            return getDataToString(dtData, null, nRow, sColNm);
        }

        public static string getDataToString(DataRow drData, string sColNm)
        {
            // Passing a null table sends control to the DataRow branch of the three-argument
            // overload; nRow is ignored there.
            return getDataToString(null, drData, -1, sColNm);
        }

        public static string getDataToString(DataTable dtData, DataRow drData, int nRow, string sColNm)
        {
            string v_sInString = "";

            try
            {

                // The table is checked first, so when both a table and a row are given, the row is
                // ignored. The table path needs nRow >= 0, a non-empty name and a known column. A
                // row index past the end throws, and the catch returns the empty result.
                if (dtData != null)
                {

                    if (nRow >= 0 && !string.IsNullOrEmpty(sColNm))
                    {

                        if (dtData.Columns.Contains(sColNm))
                        {
                            if (dtData.Rows[nRow][sColNm] != null)
                            {
                                v_sInString = dtData.Rows[nRow][sColNm].ToString();
                            }
                        }
                    }
                }
                else if (drData != null)
                {
                    if (!string.IsNullOrEmpty(sColNm))
                    {
                        if (drData.Table.Columns.Contains(sColNm))
                        {
                            if (drData[sColNm] != null)
                            {
                                v_sInString = drData[sColNm].ToString();
                            }
                        }
                    }
                }



            }
            catch (Exception) { return v_sInString; }
            // A cell whose text is the word null is returned as empty. DBNull cells already give
            // empty text.
            if (v_sInString == "null")
                v_sInString = "";
            return v_sInString;
        }

        /// <summary>
        /// 쿼리를 인라인으로 변경
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static string IsNullToCoalesce(string query)
        {
            string back = "";

            // A plain case-sensitive text replacement of exactly two spellings. Mixed case such as
            // IsNull is left alone, and matches inside longer words or string literals are also
            // replaced, so MYISNULLFLAG becomes MYcoalesceFLAG.
            back = query.Replace("ISNULL", "coalesce");
            back = back.Replace("isnull", "coalesce");

            return back;
        }

        /// <summary>
        /// 포스트그레에서 지원하지 않은 펑션을 지원하는 펑션으로 변경.
        /// 완벽하지 않으므로 필요한 경우 추가로 개발하여 사용
        /// </summary>
        /// <param name="szQuery"></param>
        /// <returns></returns>
        public static string ToPostgresqlFunction(string szQuery)
        {
            // Each entry maps a function name to its replacement. The match includes the opening
            // parenthesis, so a column named LEN is kept while LEN( is rewritten.
            Dictionary<string, string> fxcList = new Dictionary<string, string>()
            {
                { "ISNULL","coalesce"}
                ,{"IFNULL","coalesce"}
                ,{"REPLICATE","REPEAT"}
                ,{"LEN","LENGTH"}
            };
            foreach (KeyValuePair<string, string> item in fxcList)
            {
                // Each entry is replaced in all upper case and all lower case: LEN(a) becomes
                // LENGTH(a) and len(a) becomes length(a), but Len(a) is unchanged. Only the text
                // before ( is matched, so a longer name ending in a key, such as XLEN(, becomes
                // XLENGTH(.
                szQuery = szQuery.Replace(item.Key + "(", item.Value + "(");
                szQuery = szQuery.Replace(item.Key.ToLower() + "(", item.Value.ToLower() + "(");
            }

            return szQuery;
        }

        /// <summary>
        /// String 형식의 데이타를 Datatable로 변환
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="iscolyn"> column 이름 유무</param>
        /// <param name="sepa">seperate</param>
        /// <returns></returns>
        public static DataTable StringToDataTable(string sData, bool iscolyn, params string[] sepa)
        {
            // Parses delimited text into a table of string columns. Lines are split on \n after
            // every \r is removed, and fields are split on any separator in sepa with empty fields
            // kept. Null or empty input returns null.
            if (string.IsNullOrEmpty(sData))
                return null;
            DataTable dt = new DataTable();

            dt.Clear();
            if (string.IsNullOrEmpty(sData))
                return null;

            sData = sData.Replace("\r", ""); //'\r'문자 제거
            string[] lines = sData.Split('\n'); //라인별 데이터

            if (lines.Length == 0)
                return null;


            if (iscolyn)
            {
                // In header mode, the first line's fields become column names and the line is then
                // removed so the loop below sees only data lines. Repeated header names make
                // Columns.Add throw, and nothing here catches that.
                string[] headers = lines[0].Split(sepa, StringSplitOptions.None);
                foreach (string head in headers)
                    dt.Columns.Add(head);

                // Array.Copy handles a source and destination in the same array as if through a
                // temporary buffer, so the shift moves each line before it is overwritten. Resize
                // then drops the last slot.
                Array.Copy(lines, 1, lines, 0, lines.Length - 1);
                Array.Resize<String>(ref lines, lines.Length - 1);
            }
            else
            {
                // Without headers, the columns are named col_0, col_1 and so on, as many as the
                // first line has fields.
                int headers_len = lines[0].Split(sepa, StringSplitOptions.None).Length;
                for (int i = 0; i < headers_len; i++)
                    dt.Columns.Add("col_" + i.ToString());
            }

            foreach (string line in lines)
            {
                // Empty lines are skipped, including the one after a trailing newline.
                if (string.IsNullOrEmpty(line))
                    continue;
                string[] vals = line.Split(sepa, StringSplitOptions.None);
                DataRow dr = dt.NewRow();
                for (int j = 0; j < dt.Columns.Count && j < vals.Length; j++)
                {
                    dr[j] = vals[j];
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }


        public static DataTable StringToDataTable(string sData, bool iscolyn)
        {
            // Tab is the separator for both short overloads.
            return StringToDataTable(sData, iscolyn, "\t");
        }

        public static DataTable StringToDataTable(string sData)
        {
            // The one-argument form also treats the first line as data and names the columns col_0
            // onward.
            return StringToDataTable(sData, false, "\t");
        }



        /// <summary>
        /// DataTable을 String 문자열로 변성
        /// </summary>
        /// <param name="dtData"></param>
        /// <param name="iscolyn"> column 이름 유무</param>
        /// <param name="sepa">seperate</param>
        /// <returns></returns>
        public static string DataTableToString(DataTable dtData, bool iscolyn, string sepa)
        {
            // The reverse of StringToDataTable: an optional header line of column captions, then
            // one line per row, with cells joined by sepa and lines by Environment.NewLine and no
            // trailing newline. Columns a and b with one row 1, 2 and a tab separator give a, tab,
            // b, a newline, then 1, tab, 2. A null table gives an empty string.
            if (dtData == null)
                return "";

            StringBuilder sb = new StringBuilder();

            int colLen;

            if (iscolyn)
            {
                foreach (DataColumn dc in dtData.Columns)
                {
                    // Caption is written rather than ColumnName; it equals the name unless a
                    // caption has been set.
                    sb.Append(dc.Caption);
                    sb.Append(sepa);
                }

                // Removes the separator written after the last caption. This relies on the table
                // having at least one column.
                sb.Remove(sb.Length - sepa.Length, sepa.Length);

                sb.AppendLine();
            }

            colLen = dtData.Columns.Count;
            foreach (DataRow dr in dtData.Rows)
            {
                for (int i = 0; i < colLen; i++)
                {
                    // Cells are written with ToString, so DBNull becomes empty and numbers and
                    // dates follow the current culture.
                    sb.Append(dr[i].ToString());
                    sb.Append(sepa);
                }

                sb.Remove(sb.Length - sepa.Length, sepa.Length);
                sb.AppendLine();
            }

            // Removes the newline after the last line. The length check covers the case where
            // nothing was written, such as no header and no rows.
            if (sb.Length >= Environment.NewLine.Length)
                sb.Remove(sb.Length - Environment.NewLine.Length, Environment.NewLine.Length);

            return sb.ToString();
        }

        public static string DataTableToString(DataTable dtData, bool iscolyn)
        {
            return DataTableToString(dtData, iscolyn, "\t");
        }

        public static string DataTableToString(DataTable dtData)
        {
            return DataTableToString(dtData, false, "\t");
        }

        public static string GetDictionaryString(GeneralDictionary dictionary, string szKey)
        {
            // A null dictionary gives an empty string; otherwise the result is whatever
            // GeneralDictionary.ValueString returns for the key.
            if (dictionary == null)
                return string.Empty;

            return dictionary.ValueString(szKey);
        }

        #region  Combo Items에 사용하는 DataSource 생성
        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성(DB Query결과를 바로 보여줄때 마지막row만을 유지하는 Bug존재에 대한 별칭)
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="arColName"></param>
        public static void CreatComboDataSource(out DataTable dataSource, string[] arColName)
        {
            // Calls the overload below with a fixed placeholder label, which goes into every
            // column of the first row.
            CreatComboDataSource(out dataSource, arColName, "- 전체 -");
        }

        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="arColName"></param>
        public static void CreatComboDataSource(out DataTable dataSource, string[] arColName, string szDefaultValue)
        {
            dataSource = new DataTable();
            DataColumn dc;
            foreach (string szColName in arColName)
            {
                dc = new DataColumn();
                dc.DataType = Type.GetType("System.String");
                dc.ColumnName = szColName;
                dataSource.Columns.Add(dc);
            }

            // When szDefaultValue is null or empty, the table has its columns but no rows.
            // Otherwise one row holds szDefaultValue in every column, so with columns CODE and
            // NAME both cells hold the label.
            if (!string.IsNullOrEmpty(szDefaultValue))
            {
                DataRow dr = dataSource.NewRow();
                foreach (string szColName in arColName)
                    dr[szColName] = szDefaultValue;
                dataSource.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="arKey"></param>
        /// <param name="arValue"></param>
        public static void CreatComboDataSource(out DataTable dataSource, string[] arKey, string[] arValue)
        {
            dataSource = null;
            // Keys and values are paired by index, so the two arrays must be the same length. On a
            // mismatch a Debug message is written, which appears only in debug builds, and
            // dataSource stays null. Null arrays throw.
            if (arKey.Length != arValue.Length)
            {
                System.Diagnostics.Debug.WriteLine("데이터맵을 구성할 키와 값의 길이가 일치하지않습니다.\n"
                                                    + "[key.Length:" + arKey.Length.ToString() + "]\n"
                                                    + "[value.Length:" + arValue.Length.ToString() + "]");
                return;
            }

            dataSource = new DataTable();

            dataSource.Columns.Add("key", typeof(string));
            dataSource.Columns.Add("value", typeof(string));

            DataRow dr;

            for (int i = 0; i < arKey.Length; i++)
            {
                dr = dataSource.NewRow();
                dr["key"] = arKey[i];
                dr["value"] = arValue[i];
                dataSource.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="arKey"></param>
        /// <param name="arValue"></param>
        public static void CreatComboDataSource(out DataTable dataSource, int[] arKey, string[] arValue)
        {
            dataSource = null;
            if (arKey.Length != arValue.Length)
            {
                System.Diagnostics.Debug.WriteLine("데이터맵을 구성할 키와 값의 길이가 일치하지않습니다.\n"
                                                    + "[key.Length:" + arKey.Length.ToString() + "]\n"
                                                    + "[value.Length:" + arValue.Length.ToString() + "]");
                return;
            }

            dataSource = new DataTable();

            // The same as the string-key form, but the key column is Int32, so bound controls get
            // int keys.
            dataSource.Columns.Add("key", typeof(int));
            dataSource.Columns.Add("value", typeof(string));

            DataRow dr;

            for (int i = 0; i < arKey.Length; i++)
            {
                dr = dataSource.NewRow();
                dr["key"] = arKey[i];
                dr["value"] = arValue[i];
                dataSource.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="szKey"></param>
        /// <param name="szValue"></param>
        /// <param name="szDefaultKey"></param>
        /// <param name="szDefaultValue"></param>
        public static void CreatComboDataSource(out DataTable dataSource, string szKey, string szValue
                                                                                , string szDefaultKey, string szDefaultValue)
        {
            // Builds a two-column string table with caller-chosen column names and exactly one row
            // holding the default key and value. If szKey equals szValue, the second Columns.Add
            // throws.
            dataSource = new DataTable();
            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = szKey;
            dataSource.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = szValue;
            dataSource.Columns.Add(dc);

            DataRow dr = dataSource.NewRow();
            dr[szKey] = szDefaultKey;
            dr[szValue] = szDefaultValue;
            dataSource.Rows.Add(dr);
        }

        /// <summary>
        /// Combo Items에 사용하는 DataSource 생성
        /// </summary>
        /// <param name="pSource"></param>
        /// <returns></returns>
        public static DataTable CreatComboDataSource(string[][] pSource)
        {
            // Columns key and value are added without a type, so they are string columns.
            DataTable pTarget = new DataTable("Using_ComboBox");

            pTarget.Columns.Add("key");
            pTarget.Columns.Add("value");

            pTarget.BeginLoadData();

            // Each inner array is loaded as one row, with its first element going to key and its
            // second to value. An inner array with one element leaves value DBNull, and one with
            // more than two elements throws. GetLength(0) on a jagged array equals its Length.
            for (int i = 0; i < pSource.GetLength(0); i++)
                pTarget.LoadDataRow(pSource[i], true);

            pTarget.EndLoadData();

            return pTarget;
        }



        #region :: String Value functions ::
        /// <summary>
        /// String value에서 원하는 단어만 치환
        /// </summary>
        /// <param name="sentence">string value</param>
        /// <param name="findStr">Find word</param>
        /// <param name="replaceStr">replace word</param>
        /// <returns></returns>
        public static string ReplaceAll(object sentence, string findStr, string replaceStr)
        {
            // Works on the ToString text of any object, and null gives an empty string. An empty
            // findStr makes string.Replace throw, and a null replaceStr removes each match.
            if (sentence == null)
                return string.Empty;

            return sentence.ToString().Replace(findStr, replaceStr);
        }
        #endregion

        /// <summary>
        /// Cuts a string so that it fits pLength bytes, counting each char above 127 as two and
        /// every other char as one, and never keeps half of a two-byte char.
        /// </summary>
        public static string ByteSubString(string pData, int pLength)
        {
            if (string.IsNullOrEmpty(pData))
                return string.Empty;

            // Encoding.Default only decides whether any cut happens; the cut point comes from the
            // one-or-two count in the loop below.
            int ibyteLength = Encoding.Default.GetByteCount(pData);
            string szResult = pData;

            int i = 0, j = 0;

            if (ibyteLength > pLength)
            {
                // The first char is read before the loop so cChar is set even when the loop does
                // not run. pLength 0 therefore gives an empty result.
                char cChar = szResult[i];
                // Example, when Encoding.Default counts more than pLength bytes: for AB followed
                // by two chars above 127 and pLength 3, A and B bring j to 2, and the first wide
                // char brings j to 4 and i to 3. The loop then stops, and because 4 > 3, i steps
                // back to 2, giving AB. With pLength 4 the wide char fits exactly and the result
                // is AB plus that char.
                while (j + 1 <= pLength)
                {
                    cChar = szResult[i];
                    j++;
                    i++;
                    if (cChar > 127)
                        j++;
                }
                if (j > pLength && cChar > 127)
                    i--;
                szResult = szResult.Substring(0, i);
            }

            return szResult;
        }

        #endregion 
    }
}
