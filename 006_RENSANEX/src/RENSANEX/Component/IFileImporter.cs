/*
 * Declares a dispatch-only COM contract for loading a file into a result table, then reading its
 * cells, column names and sheets by index; DispIds 1 and 16–21 match the database gateway's slots.
 */
using System;
using System.Runtime.InteropServices;

namespace RENSANEX.Component
{
    #region ComInterface

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("E7F76E47-E9BE-4ff8-9E56-B0D4462FE4C1")]
    public interface IFileImporter
    {
        [DispId(1)]
        string GetLastErrorMessage();
        [DispId(16)]
        int ReadToTable(string FilePathName, bool FirstRowHasHeader, string Delimeter, string SheetName);
        [DispId(17)]
        int RTableRowCount();
        [DispId(18)]
        int RTableColCount();
        [DispId(19)]
        string RTableColName(int nColIndex);
        [DispId(20)]
        string RTableData(int nRow, string ColunmName);
        [DispId(21)]
        string RTableData2(int nRow, int nCol);
        /// <summary>
        /// The sheet lookups and export take DispIds 22–24, after the shared reader slots.
        /// </summary>
        [DispId(22)]
        int GetSheetCount();
        [DispId(23)]
        string GetSheetName(int nSheetIndex);
        [DispId(24)]
        string RTableToNexacroData(string format, string id, string colType, int colSize);
    }

    #endregion
}
