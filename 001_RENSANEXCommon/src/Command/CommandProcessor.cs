/*
 * Runs short text commands that reshape the rows and columns of a DataTable in place.
 * ExecuteCommadLine splits a command line into a command word and arguments and packs them into a
 * GeneralDictionary: the table goes under "p0" and the arguments under "p1", "p2" and so on in
 * order. Execute looks the lowercased word up in a table of delegates that the constructor fills,
 * calls the matching handler and turns its result into a status code. It records any failure text
 * in LastErrorMessage. Handlers read their positional parameters, change the table directly and
 * mostly commit their edits with AcceptChanges before returning 0, or a negative value when an
 * argument is unusable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;

using RENSANEX.Common.Data;
using RENSANEX.Common.Utility;

namespace RENSANEX.Common.Command
{
    /// <summary>
    /// One instance keeps one command table and one last-error message, so callers sharing an
    /// instance also share that message.
    /// </summary>
    public class CommandProcessor
    {
        #region [Delegate] =================================================
        /// <summary>
        /// Signature every command handler must match. The int is a status, where a negative value
        /// means failure, and objResult carries an optional result; every handler shown sets it to
        /// null.
        /// </summary>
        public delegate int D_CommandFunction(GeneralDictionary gdParams, out object objResult);
        #endregion
        #region [Property] =================================================
        /// <summary>
        /// Text describing the most recent failure from Execute, empty after a command runs without
        /// returning a negative status.
        /// </summary>
        public string LastErrorMessage
        {
            get { return _szLastErrorMessage; }            
        }        
        #endregion
        #region [Member variable] ==========================================
        protected string _szLastErrorMessage = string.Empty;
        /// <summary>
        /// Maps lowercase command words to their handlers; it is filled once by BuildFunction from
        /// the constructor.
        /// </summary>
        protected Dictionary<string, D_CommandFunction> _dicFunc = null;
        #endregion
        #region [Method] ===================================================               
        /// <summary>
        /// The command table is built here, so Execute can be called on any constructed instance
        /// without further setup.
        /// </summary>
        public CommandProcessor()
        {
            BuildFunction();
        }        
        /// <summary>
        /// Every key is lowercase because ExecuteCommadLine lowercases the command word before
        /// lookup, which makes command words case-insensitive from a command line. Dictionary.Add
        /// throws on a repeated key, so each word may be listed only once. Calling this again
        /// replaces the whole table.
        /// </summary>
        protected void BuildFunction()
        {
            _dicFunc = new Dictionary<string, D_CommandFunction>();            
            _dicFunc.Add("addcol", DataTable_AddColumn);
            _dicFunc.Add("chknaddcol", DataTable_CheckAndAddColumn);
            _dicFunc.Add("rencol", DataTable_RenameColumn);
            _dicFunc.Add("delcol", DataTable_DeleteColumn);
            _dicFunc.Add("chknumcol", DataTable_CheckNumericColumn);
            _dicFunc.Add("chkdtcol", DataTable_CheckDateTimeColumn);
            _dicFunc.Add("addvalnumcol", DataTable_AddValueNumericColumn);
            _dicFunc.Add("copyvalcol", DataTable_CopyValueColumn);
            _dicFunc.Add("repvalcol", DataTable_ReplaceValueColumn);
            _dicFunc.Add("repsubvalcol", DataTable_ReplaceSubValueColumn);
            _dicFunc.Add("repnevalcol", DataTable_ReplaceNotEqualValueColumn);
            _dicFunc.Add("substrcol", DataTable_SubstringColumn);
            _dicFunc.Add("formatcol", DataTable_FormatColumn);
            _dicFunc.Add("concatvalcol", DataTable_ConcatValueColumn);
            _dicFunc.Add("selndel", DataTable_SelectAndDelete);
            _dicFunc.Add("selnset", DataTable_SelectAndSet);
            _dicFunc.Add("selncopy", DataTable_SelectAndCopy);
            _dicFunc.Add("lpadvalcol", DataTable_LeftPadValueColumn);
            _dicFunc.Add("encodevalcol", DataTable_EncodeValueColumn);
            _dicFunc.Add("numsignvalcol", DataTable_NumericSignValueColumn);
            _dicFunc.Add("abbrbanknmvalcol", DataTable_AbbreviationBankNameValueColumn);
            _dicFunc.Add("abbrvalcol", DataTable_AbbreviationValueColumn);
            _dicFunc.Add("divvalcol", DataTable_DivideValueColumn);
            _dicFunc.Add("mulvalcol", DataTable_MultiplyValueColumn);
            _dicFunc.Add("numformatcol", DataTable_NumericFormatColumn);
            _dicFunc.Add("oraclobcol", DataTable_OracleCLOBColumn);
            _dicFunc.Add("callfunction", DataTable_CallFunction);
            _dicFunc.Add("copyvalmaskcol", DataTable_CopyValMaskColumn);
        }        
        /// <summary>
        /// Returns 1 for a blank line and 2 for a line starting with '#', so such lines are skipped
        /// without a lookup. Any other line is parsed and its pieces are stored as positional
        /// parameters. For example, "RepValCol NAME a b" becomes command "repvalcol" with p0 = dt,
        /// p1 = "NAME", p2 = "a" and p3 = "b". Any other result is whatever Execute returns.
        /// </summary>
        public int ExecuteCommadLine(string szCommandLine, DataTable dt, out object objResult)
        {
            objResult = null;
            // A null line throws here, before the try block in Execute, so it reaches the caller
            // as an exception rather than a status code.
            szCommandLine = szCommandLine.Trim();            
            if (string.IsNullOrEmpty(szCommandLine)) return 1;
            if (szCommandLine[0] == '#') return 2;           
            string[] args = CommandLineParser.Parse(szCommandLine);
            // Only the command word is lowercased; arguments such as column names keep their case.
            string szCommand = args[0].ToLower();
            GeneralDictionary gdParams = new GeneralDictionary();
            gdParams["p0"] = dt;
            for (int i = 1; i < args.Length; i++)
            {
                gdParams["p" + i.ToString()] = args[i];
            }
            return Execute(szCommand, gdParams, out objResult);            
        }        
        /// <summary>
        /// Status codes: -1 when gdParams is null, -2 for an unknown command, -3 when the handler
        /// returns a negative value, -91 when anything throws, and otherwise the handler's own
        /// return value. Exceptions from handlers, such as bad casts, missing columns or parse
        /// errors, never escape this method.
        /// </summary>
        public int Execute(string szCommand, GeneralDictionary gdParams, out object objResult)
        {
            int ret = 0;
            objResult = null;            
            try
            {
                D_CommandFunction objCmdFunction = null;
                if (gdParams == null)
                {
                    _szLastErrorMessage = "입력 값이 구성되지 않았습니다.";
                    return -1;
                }
                if (!(_dicFunc.TryGetValue(szCommand, out objCmdFunction)))
                {
                    _szLastErrorMessage = "정의되지 않은 명령어가 호출되었습니다." + "\n" +
                                          "명령어 : " + szCommand;
                    return -2;
                }
                // The message is cleared before the handler runs so that a message from an earlier
                // command is not reported for this one.
                _szLastErrorMessage = string.Empty;
                ret = objCmdFunction(gdParams, out objResult);
                if (ret < 0)
                {
                    // The command word is prefixed to whatever message is current, and the
                    // handler's own negative code is replaced by -3.
                    _szLastErrorMessage = "[명령어 : " + szCommand + "]" + "\n" + _szLastErrorMessage;
                    return -3;
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is kept and also written to
                // the trace listeners.
                _szLastErrorMessage = "[" + szCommand + "]" + "\n\n" +
                                      ex.ToString();
                Trace.WriteLine(_szLastErrorMessage);                
                return -91;
            }
            return ret;
        }
        #region [Basic Command Sets]
        /// <summary>
        /// p1 is the column name and p2 is passed through to DataHelper as the second argument. The
        /// helper's status is returned unchanged.
        /// </summary>
        public int DataTable_AddColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            return DataHelper.DataTable_AddColumn((DataTable)gdParams["p0"], (string)gdParams["p1"], (string)gdParams["p2"]);                        
        }

        /// <summary>
        /// Skips creation and returns 0 when a column with the name in p1 already exists, so
        /// running the command twice is harmless.
        /// </summary>
        public int DataTable_CheckAndAddColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColumnName = (string)gdParams["p1"];
            if (dt.Columns.Contains(szColumnName)) return 0;
            return DataHelper.DataTable_AddColumn((DataTable)gdParams["p0"], (string)gdParams["p1"], (string)gdParams["p2"]);
        }

        public int DataTable_RenameColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            return DataHelper.DataTable_RenameColumn((DataTable)gdParams["p0"], (string)gdParams["p1"], (string)gdParams["p2"]);
        }
        public int DataTable_DeleteColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            return DataHelper.DataTable_DeleteColumn((DataTable)gdParams["p0"], (string)gdParams["p1"]);
        }

        /// <summary>
        /// Cleans the text in column p1 and drops rows that are not decimal. Commas are removed and
        /// the value is trimmed, so " 1,234 " becomes "1234". A value that becomes empty is stored
        /// as DBNull and its row is kept. DBNull cells are left alone.
        /// </summary>
        public int DataTable_CheckNumericColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szValue;
            foreach (DataRow dr in dt.Select())
            {
                szValue = dr[szColName].ToString().Trim();
                if (dr[szColName] != DBNull.Value)
                {
                    szValue = szValue.Replace(",", "");
                    if (string.IsNullOrEmpty(szValue))
                        dr[szColName] = DBNull.Value;
                    else
                    {
                        dr[szColName] = szValue;   // remove ',' and trim.
                        if (!(Validation.IsDecimal(szValue)))
                        {
                            // The loop walks a copy of the rows (Select), because deleting a row
                            // that was added and not yet accepted removes it from Rows at once. The
                            // RowState check avoids deleting a row twice.
                            if (dr.RowState != DataRowState.Deleted) dr.Delete();
                        }
                    }
                }
            }
            // Commits the deletions so that the deleted rows leave Rows. Later commands that walk
            // dt.Rows then do not meet them.
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Normalizes column p1 to digits only and deletes rows whose result fails
        /// Validation.IsNumeric with the minimum and maximum digit counts from p2 and p3. For
        /// example, "12:30:45" becomes "123045". p2 and p3 must be integer text, or Convert throws
        /// and Execute returns -91.
        /// </summary>
        public int DataTable_CheckDateTimeColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szMinDigit = (string)gdParams["p2"];
            string szMaxDigit = (string)gdParams["p3"];
            int nMinDigit = Convert.ToInt32(szMinDigit);
            int nMaxDigit = Convert.ToInt32(szMaxDigit);
            string szValue;
            foreach (DataRow dr in dt.Select())
            {
                // A DBNull cell reads as an empty string here, so it is written back as "" and
                // then judged by the same digit check as any other value.
                szValue = dr[szColName].ToString().Trim();
                if (dr[szColName] != DBNull.Value)
                {
                    szValue = szValue.Replace("/", "");
                    szValue = szValue.Replace("-", "");
                    szValue = szValue.Replace(":", "");
                }
                dr[szColName] = szValue;
                if (!(Validation.IsNumeric(szValue, nMinDigit, nMaxDigit)))
                {
                    if (dr.RowState != DataRowState.Deleted) dr.Delete();
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Adds the integer in p2 to every value in column p1, treating DBNull as 0. For example,
        /// with p2 = "5", "10" becomes 15 and DBNull becomes 5. Any non-integer cell throws, and
        /// rows changed before it keep the new value while the commit is skipped.
        /// </summary>
        public int DataTable_AddValueNumericColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szValue = (string)gdParams["p2"];
            int nValue = Convert.ToInt32(szValue);
            string szOldValue;
            int nOldValue;
            foreach (DataRow dr in dt.Rows)
            {
                szOldValue = dr[szColName].ToString().Trim();
                if (dr[szColName] == DBNull.Value) nOldValue = 0;
                else nOldValue = Convert.ToInt32(szOldValue);
                dr[szColName] = nOldValue + nValue;
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Overwrites column p2 with the trimmed text of column p1 in every row. A DBNull source
        /// becomes an empty string in the target.
        /// </summary>
        public int DataTable_CopyValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szSrcColName = (string)gdParams["p1"];
            string szTarColName = (string)gdParams["p2"];
            foreach (DataRow dr in dt.Rows)
                dr[szTarColName] = dr[szSrcColName].ToString().Trim();
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Replaces whole values: only non-null cells in column p1 whose trimmed text equals p2
        /// exactly, case included, are set to p3. Cells that do not match keep their original,
        /// untrimmed value.
        /// </summary>
        public int DataTable_ReplaceValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szOldValue = (string)gdParams["p2"];
            string szNewValue = (string)gdParams["p3"];
            string szValue;
            foreach (DataRow dr in dt.Rows)
            {
                szValue = dr[szColName].ToString().Trim();
                if (dr[szColName] != DBNull.Value)
                {
                    if (szValue == szOldValue)
                    {
                        dr[szColName] = szNewValue;
                    }                
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Replaces every occurrence of p2 inside the trimmed text of column p1 with p3. Every row
        /// is written, so DBNull cells become empty strings. String.Replace throws when p2 is
        /// empty, so an empty search text ends the command with -91.
        /// </summary>
        public int DataTable_ReplaceSubValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szOldValue = (string)gdParams["p2"];
            string szNewValue = (string)gdParams["p3"];
            foreach (DataRow dr in dt.Rows)
                dr[szColName] = dr[szColName].ToString().Trim().Replace(szOldValue, szNewValue);
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Sets p3 in every row of column p1 whose trimmed text differs from p2. DBNull reads as
        /// "", so null cells are overwritten too unless p2 is empty.
        /// </summary>
        public int DataTable_ReplaceNotEqualValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szOldValue = (string)gdParams["p2"];
            string szNewValue = (string)gdParams["p3"];
            string szValue;
            foreach (DataRow dr in dt.Rows)
            {
                szValue = dr[szColName].ToString().Trim();
                if (szValue != szOldValue)
                {
                    dr[szColName] = szNewValue;
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Keeps p3 characters starting at zero-based index p2. For example, "ABCDEFG" with p2 =
        /// "2" and p3 = "3" becomes "CDE". Values shorter than p2 + p3 and DBNull cells are left
        /// unchanged rather than cut.
        /// </summary>
        public int DataTable_SubstringColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szStartIndex = (string)gdParams["p2"];
            string szLength = (string)gdParams["p3"];
            string szValue;
            int nStartIndex = Convert.ToInt32(szStartIndex);
            int nLength = Convert.ToInt32(szLength);
            foreach (DataRow dr in dt.Rows)
            {
                szValue = dr[szColName].ToString().Trim();
                if (dr[szColName] != DBNull.Value && szValue.Length >= (nStartIndex + nLength))
                {
                    dr[szColName] = szValue.Substring(nStartIndex, nLength);
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Reformats column p1 according to the layout named in p2. Layout names are matched
        /// without regard to case, and the case-number layout also accepts one fixed alternative
        /// name. An unknown name returns -1 before any row is touched.
        /// </summary>
        public int DataTable_FormatColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szFormatType = (string)gdParams["p2"];
            string szValue;
            int nFormatType;
            if (string.Compare(szFormatType, "CompanyRegNumber", true) == 0) nFormatType = 0;
            else if (string.Compare(szFormatType, "CardNumber", true) == 0) nFormatType = 1;
            else if (string.Compare(szFormatType, "CaseNb", true) == 0 || szFormatType == "사건번호") nFormatType = 2;
            else if (string.Compare(szFormatType, "DateddMMyyyy", true) == 0) nFormatType = 3;
            else if (string.Compare(szFormatType, "DateMMddyyyy", true) == 0) nFormatType = 4;
            else if (string.Compare(szFormatType, "DateddMMyyyyHHmmss", true) == 0) nFormatType = 5;
            else if (string.Compare(szFormatType, "DateMMddyyyyHHmmss", true) == 0) nFormatType = 6;
            else if (string.Compare(szFormatType, "DateHH:mm:ss", true) == 0) nFormatType = 7;
            else return -1;
            DateTime dtTemp;
            // DBNull cells are skipped for every layout.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[szColName] == DBNull.Value) continue;
                szValue = dr[szColName].ToString().Trim();
                switch (nFormatType)
                {
                    case 0: dr[szColName] = Formatter.CompanyRegNumber(szValue); break;
                    case 1: dr[szColName] = Formatter.CardNumber(szValue); break;
                    // Pads the third dash-separated part to seven digits. For example, "12-AB-345"
                    // becomes "12-AB-0000345". Parts after the third are dropped, and values with
                    // fewer than three parts are left as they are.
                    case 2:
                        string[] saCaseNb = szValue.Split('-');
                        if (saCaseNb.Length >= 3)
                        {
                            dr[szColName] = saCaseNb[0] + "-" + saCaseNb[1] + "-" + saCaseNb[2].PadLeft(7, '0');
                        }
                        break;
                    // Layouts 3 to 6 parse with ParseExact and the current culture. A value that
                    // does not match the input pattern, an empty one included, throws and ends the
                    // command with -91. Rows already reformatted before that keep their new text,
                    // and the commit is skipped.
                    case 3:
                        dtTemp = DateTime.ParseExact(szValue, "yyyyMMdd", null);
                        dr[szColName] = dtTemp.ToString("ddMMyyyy");
                        break;
                    case 4:
                        dtTemp = DateTime.ParseExact(szValue, "yyyyMMdd", null);
                        dr[szColName] = dtTemp.ToString("MMddyyyy");
                        break;
                    case 5:
                        dtTemp = DateTime.ParseExact(szValue, "yyyyMMddHHmmss", null);
                        dr[szColName] = dtTemp.ToString("ddMMyyyyHHmmss");
                        break;
                    case 6:
                        dtTemp = DateTime.ParseExact(szValue, "yyyyMMddHHmmss", null);
                        dr[szColName] = dtTemp.ToString("MMddyyyyHHmmss");
                        break;
                    // Only the time layout skips empty values; a non-empty value must be exactly
                    // six digits in HHmmss form, such as "093005", which becomes "09:30:05".
                    case 7:
                        if (!string.IsNullOrEmpty(szValue))
                        {
                            dtTemp = DateTime.ParseExact(szValue, "HHmmss", null);
                            dr[szColName] = dtTemp.ToString("HH:mm:ss");
                        }
                        break;
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Writes into column p1 the values of the '|'-separated columns in p2, joined in order
        /// with no separator. For example, with "A|B", cells "x" and "y" give "xy". Unknown column
        /// names and DBNull cells are skipped. A missing target returns -1 before any row changes.
        /// </summary>
        public int DataTable_ConcatValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szColList = (string)gdParams["p2"];
            string[] saColumns = szColList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (!dt.Columns.Contains(szColName)) return -1;
            string szValue;
            foreach (DataRow dr in dt.Rows)
            {
                szValue = String.Empty;
                foreach (string s in saColumns)
                {
                    if (!dt.Columns.Contains(s)) continue;
                    if (dr[s] == DBNull.Value) continue;
                    szValue += dr[s].ToString();
                }
                dr[szColName] = szValue;
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Deletes every row matching the DataTable.Select filter in p1. An empty filter returns
        /// -1, so the command cannot delete all rows by mistake.
        /// </summary>
        public int DataTable_SelectAndDelete(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szExpression = (string)gdParams["p1"];
            if (string.IsNullOrEmpty(szExpression)) return -1;

            // Select returns its own array, so deleting rows inside the loop does not disturb the
            // iteration.
            DataRow[] dra = dt.Select(szExpression);
            foreach (DataRow dr in dra)
            {
                dr.Delete();
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Sets column p2 to the literal text p3 in every row matching the filter in p1. An empty
        /// filter returns -1.
        /// </summary>
        public int DataTable_SelectAndSet(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szExpression = (string)gdParams["p1"];
            string szColName = (string)gdParams["p2"];
            string szValue = (string)gdParams["p3"];
            if (string.IsNullOrEmpty(szExpression)) return -1;

            DataRow[] dra = dt.Select(szExpression);
            foreach (DataRow dr in dra)
            {
                dr[szColName] = szValue;
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Copies column p2 into column p3, value and type as stored, for rows matching the filter
        /// in p1. An empty filter returns -1.
        /// </summary>
        public int DataTable_SelectAndCopy(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szExpression = (string)gdParams["p1"];
            string szSrcColName = (string)gdParams["p2"];
            string szTarColName = (string)gdParams["p3"];
            if (string.IsNullOrEmpty(szExpression)) return -1;

            DataRow[] dra = dt.Select(szExpression);
            foreach (DataRow dr in dra)
            {
                dr[szTarColName] = dr[szSrcColName];
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Left-pads column p1 to the width in p2 using the single character in p3. For example,
        /// "42" with p2 = "5" and p3 = "0" becomes "00042". PadLeft never shortens, so longer
        /// values are kept whole.
        /// </summary>
        public int DataTable_LeftPadValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szLength = (string)gdParams["p2"];
            string szPaddingChar = (string)gdParams["p3"];

            int nLength;
            char cPaddingChar;
            try
            {
                // Convert.ToChar throws unless p3 is exactly one character, and the width must fit
                // a short. Either failure returns -1 before the table is touched.
                nLength = Convert.ToInt16(szLength);
                cPaddingChar = Convert.ToChar(szPaddingChar);
            }
            catch (Exception)
            {
                return -1;
            }
            string szTempColName = "";
            // A padded value can only be stored in a string column. A non-string column is
            // therefore renamed with a suffix and a new string column takes its name, which moves
            // the column to the end of the column order. When the column is already text, the
            // suffix stays empty and the loop reads and writes the same column.
            if (dt.Columns[szColName].DataType != typeof(string))
            {
                szTempColName = "_temp_9999";
                dt.Columns[szColName].ColumnName = szColName + szTempColName;
                dt.Columns.Add(szColName, typeof(string));
            }

            foreach (DataRow dr in dt.Rows)
            {
                // DBNull reads as "", so a null cell becomes a run of padding characters of the
                // full width.
                dr[szColName] = dr[szColName+szTempColName].ToString().PadLeft(nLength, cPaddingChar);
            }

            if (szTempColName != "")
            {
                dt.Columns.Remove(szColName + szTempColName);
            }            
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Re-reads the text of each '|'-separated column in p3: the text is encoded to bytes with
        /// the p1 encoding and then decoded with the p2 encoding. An encoding given as 1 to 5
        /// digits is taken as a code page number; anything else is treated as an encoding name.
        /// Unknown names or numbers throw, and Execute returns -91.
        /// </summary>
        public int DataTable_EncodeValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szSrcCharSetName = (string)gdParams["p1"];
            string szTarCharSetName = (string)gdParams["p2"];
            string szColList = (string)gdParams["p3"];
            string[] saColumns = szColList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            Encoding srcEncoding;
            if (Validation.IsNumeric(szSrcCharSetName, 1, 5)) srcEncoding = Encoding.GetEncoding(Convert.ToInt32(szSrcCharSetName));
            else srcEncoding = Encoding.GetEncoding(szSrcCharSetName);
            Encoding tarEncoding;
            if (Validation.IsNumeric(szTarCharSetName, 1, 5)) tarEncoding = Encoding.GetEncoding(Convert.ToInt32(szTarCharSetName));
            else tarEncoding = Encoding.GetEncoding(szTarCharSetName);
            foreach (DataRow dr in dt.Rows)
            {
                foreach (string s in saColumns)
                {
                    if (!dt.Columns.Contains(s)) continue;
                    if (dr[s] == DBNull.Value) continue;
                    dr[s] = tarEncoding.GetString(srcEncoding.GetBytes(dr[s].ToString()));
                }
            }

            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Writes one of four marker texts into column p2, chosen by the value of column p1. p3
        /// marks a positive value, p4 zero, p5 a negative value, and p6 a null or non-decimal
        /// value. For example, "-3.5" gets p5 and "abc" gets p6.
        /// </summary>
        public int DataTable_NumericSignValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szSrcColName = (string)gdParams["p1"];
            string szTarColName = (string)gdParams["p2"];
            string szPlusSign = (string)gdParams["p3"];
            string szZeroSign = (string)gdParams["p4"];
            string szMinusSign = (string)gdParams["p5"];
            string szOtherSign = (string)gdParams["p6"];            
            string szValue;
            foreach (DataRow dr in dt.Rows)
            {
                szValue = dr[szSrcColName].ToString().Trim();
                if (dr[szSrcColName] == DBNull.Value || !(Validation.IsDecimal(szValue))) dr[szTarColName] = szOtherSign;
                else if (Convert.ToDecimal(szValue) > 0) dr[szTarColName] = szPlusSign;
                else if (Convert.ToDecimal(szValue) == 0) dr[szTarColName] = szZeroSign;
                else if (Convert.ToDecimal(szValue) < 0) dr[szTarColName] = szMinusSign;
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Replaces p2 with a fixed comma-separated list of words and then delegates. Any p2 from
        /// the caller is ignored, and the caller's dictionary is changed.
        /// </summary>
        public int DataTable_AbbreviationBankNameValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            gdParams["p2"] = "은행,금고,카드,증권,투자,금융,보험,기관";
            return DataTable_AbbreviationValueColumn(gdParams, out objResult);
        }

        /// <summary>
        /// Deletes every occurrence of each comma-separated word in p2 from column p1, in list
        /// order. Every row is written, so DBNull cells become empty strings.
        /// </summary>
        public int DataTable_AbbreviationValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szAbbrWordList = (string)gdParams["p2"];

            string[] saAbbrWords = szAbbrWordList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (DataRow dr in dt.Rows)
            {
                foreach (string s in saAbbrWords)
                    dr[szColName] = dr[szColName].ToString().Replace(s, string.Empty);
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Divides each numeric value in column p1 by p2 and writes it with p3 decimal places. For
        /// example, "1,500" divided by 1000 with p3 = "2" gives "1.50". A zero divisor returns -1
        /// and an unparsable divisor returns -2.
        /// </summary>
        public int DataTable_DivideValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szDivideValue = (string)gdParams["p2"];
            string szPrecision = (string)gdParams["p3"];
            string szValue;
            double dOldValue, dDividedValue;
            try 
            {
                dDividedValue = Convert.ToDouble(szDivideValue);
                if (dDividedValue == 0) return -1;
            } 
            catch (Exception)
            {
                return -2;
            }

            // Each row has its own try block. A cell that cannot be parsed or formatted is traced
            // and left unchanged, while the other rows are still processed. Empty and DBNull cells
            // are skipped.
            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    szValue = dr[szColName].ToString().Replace(",", "");
                    if (string.IsNullOrEmpty(szValue)) continue;
                    dOldValue = Convert.ToDouble(szValue);
                    dOldValue = dOldValue / dDividedValue;
                    dr[szColName] = String.Format("{0:f" + szPrecision + "}", dOldValue);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Multiplies each numeric value in column p1 by p2 and writes it with p3 decimal places.
        /// For example, "12.5" times "2" with p3 = "0" gives "25". An unparsable factor returns -1.
        /// Rows that fail are traced and skipped as in the divide command.
        /// </summary>
        public int DataTable_MultiplyValueColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szMultipliedValue = (string)gdParams["p2"];
            string szPrecision = (string)gdParams["p3"];
            string szValue;
            double dOldValue, dMultipliedValue;
            try
            {
                dMultipliedValue = Convert.ToDouble(szMultipliedValue);                
            }
            catch (Exception)
            {
                return -1;
            }

            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    szValue = dr[szColName].ToString().Replace(",", "");
                    if (string.IsNullOrEmpty(szValue)) continue;
                    dOldValue = Convert.ToDouble(szValue);
                    dOldValue = dOldValue * dMultipliedValue;
                    dr[szColName] = String.Format("{0:f" + szPrecision + "}", dOldValue);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }
            dt.AcceptChanges();
            return 0;
        }

        /// <summary>
        /// Formats each numeric value in column p1 with the .NET numeric format in p2, after
        /// optional rounding named by p3. p3 may be "Floor" or "Ceiling", matched without case; any
        /// other value applies no rounding. For example, "1234.56" with "#,##0" and Floor gives
        /// "1,234" under a culture whose group separator is a comma.
        /// </summary>
        public int DataTable_NumericFormatColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            string szFormat = (string)gdParams["p2"];
            string szRound = (string)gdParams["p3"];
            string szValue;
            double dOldValue;
            foreach (DataRow dr in dt.Rows)
            {
                try 
                {                    
                    szValue = dr[szColName].ToString().Replace(",", "");
                    if (string.IsNullOrEmpty(szValue)) continue;
                    dOldValue = Convert.ToDouble(szValue);
                    if (string.Compare(szRound, "Floor", true) == 0) dOldValue = Math.Floor(dOldValue);
                    else if (string.Compare(szRound, "Ceiling", true) == 0) dOldValue = Math.Ceiling(dOldValue);
                    dr[szColName] = String.Format("{0:" + szFormat + "}", dOldValue);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }
            dt.AcceptChanges();
            return 0;   
        }

        /// <summary>
        /// Replaces each value in column p1 with an Oracle expression that joins chunks of at most
        /// p2 characters. A missing column or a non-positive chunk size returns 0 with no changes.
        /// </summary>
        public int DataTable_OracleCLOBColumn(GeneralDictionary gdParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)gdParams["p0"];
            string szColName = (string)gdParams["p1"];
            int nMaxLength = Convert.ToInt32(gdParams["p2"]);
            if ((!dt.Columns.Contains(szColName)) || nMaxLength <= 0) return 0;

            StringBuilder sb = new StringBuilder();
            string szValue;
            int nCnt;
            int nLeft;
            foreach (DataRow dr in dt.Rows)
            {
                szValue = dr[szColName].ToString();
                if (szValue.Length <= 0) continue;

                // Example: a 10-character value with a chunk size of 4 gives nCnt = 2 and nLeft =
                // 2. That builds "@=CONCAT(TO_CLOB('c1'),CONCAT(TO_CLOB('c2'),TO_CLOB('c3')))",
                // with one closing parenthesis per CONCAT. When the length divides evenly,
                // TO_CLOB('') fills the last argument slot so that the nesting stays well formed.
                nCnt = szValue.Length / nMaxLength;
                nLeft = szValue.Length % nMaxLength;
                // The builder is reused across rows, so it is emptied before each row.
                sb.Remove(0, sb.Length);
                sb.Append("@=");
                for (int i = 0; i < nCnt; i++)
                {
                    sb.AppendFormat("CONCAT(TO_CLOB('{0}'),",
                        DataHelper.QuoteSQLString(szValue.Substring(i * nMaxLength, nMaxLength)));
                }
                if (nLeft > 0)
                {
                    sb.AppendFormat("TO_CLOB('{0}')", DataHelper.QuoteSQLString(szValue.Substring(nCnt * nMaxLength, nLeft)));
                }
                else sb.Append("TO_CLOB('')");

                for (int i = 0; i < nCnt; i++) sb.Append(")");
                dr[szColName] = sb.ToString();
            }
            dt.AcceptChanges();
            return 0;
        }

        public int DataTable_CallFunction(GeneralDictionary odParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)odParams["p0"];
            string szFunctionName = (string)odParams["p1"];
            string szColName = (string)odParams["p2"];
            string szParameters = (string)odParams["p3"];

            if(string.IsNullOrEmpty(szFunctionName) || string.IsNullOrEmpty(szColName))
            {
                return -1;
            }

            string[] lstParameters = szParameters.Split(new char[] { ',' }, StringSplitOptions.None);
            string szTemp = "";
            string szParameter = "";

            if (dt.Columns.Contains(szColName) == false) return 0;
            foreach (DataRow dr in dt.Rows)
            {
                szTemp = "@=" + szFunctionName + "(";

                foreach (string szVar in lstParameters)
                {
                    szParameter = szVar.Trim();
                    // The "@=" test must come before the "@" test, because every "@=" item also
                    // starts with "@".
                    if (szParameter.StartsWith("@="))
                    {
                        szTemp = szTemp + dr[szParameter.Replace("@=", "")].ToString().Trim() + ",";
                    }
                    else if (szParameter.StartsWith("@"))
                    {
                        szTemp = szTemp + "'" + DataHelper.QuoteSQLString(dr[szParameter.Replace("@", "")].ToString().Trim()) + "',";
                    }
                    else
                    {
                        szTemp = szTemp + szParameter + ",";
                    }
                }

                // Split with StringSplitOptions.None always returns at least one element, so the
                // trailing comma is always cut. For example, an empty p3 gives one empty literal,
                // so the result is "FUNC()".
                if (lstParameters.Length != 0) szTemp = szTemp.Substring(0, szTemp.Length - 1);
                szTemp += ")";
                dr[szColName] = szTemp;
            }
            return 0;
        }

        /// <summary>
        /// Writes a date into column p1 as year, month and day joined by the mask in p3. The date
        /// comes from column p2, or from today when p2 is empty. The source text has its dashes
        /// removed, and its first eight characters are split 4, 2 and 2. For example, "ABCDEFGH"
        /// with mask "/" becomes "ABCD/EF/GH". Values shorter than eight characters throw and end
        /// the command with -91.
        /// </summary>
        public int DataTable_CopyValMaskColumn(GeneralDictionary odParams, out object objResult)
        {
            objResult = null;
            DataTable dt = (DataTable)odParams["p0"];
            string szTarColName = (string)odParams["p1"];
            string szSrcColName = (string)odParams["p2"];
            string szMask = (string)odParams["p3"];
            string szCurrentDate = string.Empty;

            foreach (DataRow dr in dt.Rows)
            {
                if (string.IsNullOrEmpty(szSrcColName))
                {
                    // The current time is formatted with the current culture, and characters 0 to
                    // 3, 5 to 6 and 8 to 9 are taken from it. This gives year, month and day only
                    // when the culture's text starts in a yyyy-MM-dd style layout.
                    szCurrentDate = DateTime.Now.ToString();
                    dr[szTarColName] = szCurrentDate.Substring(0, 4) + szMask + szCurrentDate.Substring(5, 2) + szMask + szCurrentDate.Substring(8, 2);
                }
                else
                {
                    // Rows whose source cell is empty or DBNull keep their existing target value.
                    if (!string.IsNullOrEmpty(dr[szSrcColName].ToString()))
                    {
                        szCurrentDate = dr[szSrcColName].ToString().Trim().Replace("-", "");
                        dr[szTarColName] = szCurrentDate.Substring(0, 4) + szMask + szCurrentDate.Substring(4, 2) + szMask + szCurrentDate.Substring(6, 2);
                    }
                }
            }
            dt.AcceptChanges();
            return 0;
        }
        #endregion
        #endregion
    }
}
