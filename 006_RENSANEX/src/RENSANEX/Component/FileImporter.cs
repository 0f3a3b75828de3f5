/*
 * Loads a delimited text file or a sheet-based file into one in-memory DataTable and exposes it to
 * COM clients through getters by index and by name. ReadToTable must run first. It discards any
 * earlier table and sheet list, then picks a reader by file extension. The sheet branch opens the
 * file in a grid control and, if that throws or fails to open, retries through ExcelProvider. The
 * getters and RTableToNexacroData then read the shared resultTable and sheetNames fields, and
 * report -1 or an empty string while those fields are null.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using GenericParsing;
using RENSANEX.Crypto;
using AxIAGridBizLib;

namespace RENSANEX.Component
{
	[Guid("EA8EED78-F945-4acd-B0F2-28CB7240D688")]
	[ClassInterface(ClassInterfaceType.None)]
	
	[ComVisible(true)]
	[ComSourceInterfaces(typeof(IFileImporterEvents))]
	public class FileImporter : IFileImporter, IObjectSafety 
	{
		#region IObjectSafety implementation

		int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			// Not safe for untrusted callers or data: the control reads any local file it is given.
			pdwSupportedOptions = 0;
			pdwEnabledOptions = 0;
			return 0;
		}

		int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			// E_FAIL when a host asks to turn on a safety option.
			return (dwOptionSetMask & dwEnabledOptions) == 0 ? 0 : unchecked((int)0x80004005);
		}
		#endregion

		/// <summary>
		/// Both fields are replaced by every ReadToTable call; after a delimited text read
		/// sheetNames stays null.
		/// </summary>
		private DataTable resultTable;
		private ArrayList sheetNames;

		/// <summary>
		/// Only failure paths write this, so after a successful read it still holds the message
		/// from any earlier failure; the -1 missing-file return does not set it either.
		/// </summary>
		private string lastErrorMessage;
		public string LastErrorMessage
		{
			get {return lastErrorMessage;}
			set {lastErrorMessage = value;}
		}

		public string GetLastErrorMessage()
		{
			return LastErrorMessage;
		}

		public int ReadToTable(string FilePathName, bool FirstRowHasHeader, string Delimeter, string SheetName)
		{
			#region read file to datatable
			int toReturn;
			try
			{
				// Clearing the previous result first means an early return, such as -1 for a
				// missing file, leaves the getters reporting no table instead of stale data.
				if (null != resultTable) 
				{
					resultTable.Dispose();
					resultTable = null;
				}

				if (null != sheetNames) 
				{
					sheetNames.Clear();
					sheetNames = null;
				}

				if (false == File.Exists(FilePathName)) 
				{
					return -1;
				}
					
				string ext = Path.GetExtension(FilePathName);
				// Extensions are compared after ToLower, so the match ignores case; the two in
				// this branch go to the grid control, which also supplies sheet names.
				if(ext.ToLower().Equals(StringLookup.LoadString(1852178283)) || ext.ToLower().Equals(StringLookup.LoadString(1852178276))) 
				{
					bool ibExcelParseError = false;
					FileImporterForm form = null;
					try 
					{
						form = new FileImporterForm();
						AxIAGridBizLib.AxIAGridBiz axIAG = form.axIAG;
						String connectionString = StringLookup.LoadString(1852178288) + FilePathName + StringLookup.LoadString(1852178048) + SheetName;
						if(axIAG.OpenFile(connectionString) == 0) 
						{
							string rawSheetNames = axIAG.GetFilePathName();
							// The grid returns every sheet name in one string, which is split on a
							// separator, trimmed, and stripped of blank pieces, so padding and
							// trailing separators leave just the names.
							string[] sheetNameList = rawSheetNames.Split(new string[] { StringLookup.LoadString(1852178072) }, StringSplitOptions.RemoveEmptyEntries);
							string sheetName;
							sheetNames = new ArrayList();
							foreach (string lsSheetName in sheetNameList)
							{
								sheetName = lsSheetName.Trim();
								if (false == string.IsNullOrEmpty(sheetName))
								{
									sheetNames.Add(sheetName);
								}
							}

							int rowCount = axIAG.GetNumberRows();
							int colCount = axIAG.GetNumberCols();
							resultTable = new DataTable(StringLookup.LoadString(1852178064));

							#region read header
							// Generated names are a fixed prefix plus the 1-based column number,
							// so three columns give prefix+"1", prefix+"2" and prefix+"3"; blank
							// header cells get the same scheme. A repeated header text makes
							// Columns.Add throw, which lands in the catch below and triggers the
							// fallback.
							if((false == FirstRowHasHeader) || (0 >= rowCount))
							{
								for(int col = 0; col < colCount; col++)
								{
									resultTable.Columns.Add(new DataColumn(StringLookup.LoadString(1852178092) + (col + 1).ToString(), typeof(string)));
								}
							}
							else
							{
								for(int col = 0; col < colCount; col++)
								{
									string header = axIAG.GetText(col, 0);
									if(string.IsNullOrEmpty(header)) 
									{
										resultTable.Columns.Add(new DataColumn(StringLookup.LoadString(1852178092) + (col + 1).ToString(), typeof(string)));
									} 
									else 
									{
										resultTable.Columns.Add(new DataColumn(header, typeof(string)));
									}
								}
							}
							#endregion

							#region add row to datatable
							// With a header, grid row 0 became the column names, so data starts at
							// row 1; when rowCount is 0 the table gets columns but no rows.
							int iStartRow = FirstRowHasHeader ? 1 : 0;

							resultTable.BeginLoadData();
							for(int row = iStartRow; row < rowCount; row++)
							{
								DataRow newRow = resultTable.NewRow();
								for(int col = 0; col < colCount; col++)
								{
									newRow[col] = axIAG.GetText(col, row);
								}

								resultTable.Rows.Add(newRow);
							}
							resultTable.EndLoadData();						
							#endregion
						
						}
						else 
						{
							ibExcelParseError = true;
						}
					} 
					catch (Exception) 
					{
						// An exception discards partial results, so the fallback starts from empty
						// fields.
						ibExcelParseError = true;
						if (null != resultTable)
						{
							resultTable.Dispose();
							resultTable = null;
						}

						if (null != sheetNames)
						{
							sheetNames.Clear();
							sheetNames = null;
						}
					}
					finally
					{
						// The form only hosts the grid control and is disposed whether or not the
						// grid read succeeded.
						if (null != form) form.Dispose();
					}

					if (false == ibExcelParseError) 
					{
						return 0;
					}

					#region IAGrid was failed. Retry using ExcelProvider

					// Fallback: the sheet list and table now come from ExcelProvider. A null list
					// returns -11 and a null table returns -12, each with ExcelProvider's message
					// appended.
					sheetNames = ExcelProvider.GetSheetNames(FilePathName);
					if (null == sheetNames) 
					{
						LastErrorMessage = StringLookup.LoadString(1852178084) + ExcelProvider.LastErrorMessage;
						return -11;
					}

					// With no sheet requested, the first listed sheet is read; an empty list makes
					// sheetNames[0] throw, which the outer catch turns into -91.
					if (string.IsNullOrEmpty(SheetName)) 
					{
						SheetName = sheetNames[0].ToString();
					}

					resultTable = ExcelProvider.ToDataTable(FilePathName, SheetName, FirstRowHasHeader);
					if (null == resultTable) 
					{
						LastErrorMessage = StringLookup.LoadString(1852178153) + ExcelProvider.LastErrorMessage;
						return -12;
					}
					#endregion
				} 
				else if(ext.ToLower().Equals(StringLookup.LoadString(1852177920)))
				{
					// This extension is always parsed as comma-separated and ignores Delimeter;
					// Encoding.Default is the system ANSI code page.
					using(GenericParserAdapter parser = new GenericParserAdapter(FilePathName, Encoding.Default))
					{
						parser.ColumnDelimiter = ',';
						parser.FirstRowHasHeader = FirstRowHasHeader;
						resultTable = parser.GetDataTable();
					}
				} 
				else if(ext.ToLower().Equals(StringLookup.LoadString(1852177949)))
				{
					using (GenericParserAdapter parser = new GenericParserAdapter(FilePathName, Encoding.Default))
					{
						if (string.IsNullOrEmpty(Delimeter))
						{
							parser.ColumnDelimiter = '\t';
						}
						else
						{
							// Only the first character is used, so "|;" splits on '|'.
							parser.ColumnDelimiter = Delimeter.ToCharArray()[0];
						}
						parser.FirstRowHasHeader = FirstRowHasHeader;
						resultTable = parser.GetDataTable();
					}
				}
				else
				{
					LastErrorMessage = StringLookup.LoadString(1852177942);
					return -100; // The file format is wrong.
				}

				toReturn = 0;

			}
			catch(Exception ex)
			{
				// Any other exception, including one from a parser, becomes -91, with the full
				// exception text recorded and traced.
				LastErrorMessage = StringLookup.LoadString(1852176797) + ex.ToString();
				System.Diagnostics.Trace.WriteLine(LastErrorMessage);
				toReturn = -91; // Internal error.
			}

			#endregion
			return toReturn;
		}
		
		public int RTableRowCount()
		{ 
			if (null == resultTable) 
			{
				return -1;
			}

			return resultTable.Rows.Count; 
		}

		public int RTableColCount()
		{
			if (null == resultTable) 
			{
				return -1;
			}

			return resultTable.Columns.Count; 
		}

		public string RTableColName(int nColIndex)
		{
			if (null == resultTable) 
			{
				return string.Empty;
			}

			// These getters do not catch exceptions, so an out-of-range index or an unknown column
			// name throws straight to the caller.
			return resultTable.Columns[nColIndex].ColumnName;
		}

		public string RTableData(int nRow, string ColunmName)
		{
			if (null == resultTable) 
			{
				return string.Empty;
			}

			return resultTable.Rows[nRow][ColunmName].ToString();
		}

		public string RTableData2(int nRow, int nCol)
		{
			if (null == resultTable) {
				return string.Empty;
			}

			return resultTable.Rows[nRow][nCol].ToString();
		}
		
		public int GetSheetCount() 
		{
			// Only the sheet branch fills sheetNames, so after a delimited text read this returns
			// -1.
			if (null == sheetNames) 
			{
				return -1;
			}

			return sheetNames.Count;
		}

		public string GetSheetName(int nSheetIndex) 
		{
			if (null == sheetNames) 
			{
				return string.Empty;
			}

			return sheetNames[nSheetIndex].ToString();
		}

		public string RTableToNexacroData(string dataType, string id, string colType, int colSize)
		{
			// Passes resultTable as the last ReadToTable left it, which is null when nothing
			// loaded or the read failed.
			return TableExporter.BuildExport(resultTable, dataType, id, colType, colSize);
		}
		
	}
}
