using RENSANEX.Common.Data;
using RENSANEX.Database.SAP;
using System;
using System.Diagnostics;
using System.Linq;
using System.Data;

namespace RENSANEX.Database.Management
{
    public partial class DatabaseManager
    {
        /// <summary>
        /// Remote RFC실행후, 결과 DataSet을 반환
        /// </summary>
        /// <param name="szRFCName">실행할 RFC이름</param>
        /// <param name="dsIn">입력 변수 값. X Param이 있는 경우 정의, 정의하지 않는 경우 null. Param의 항목과 Column의 항목은 동일해야 함</param>
        /// <param name="gdExportParams">Export params 값들. Z Param이 있는 경우 정의, 정의하지 않는 경우 null. Key : ZParam Name, Value : ZParam value</param>
        /// <param name="dataSet">실행 결과 DataSet. SubSheet의 경우, TableName1 ~ TableName14 로 정의 됨</param>
        /// <returns></returns>
        public int SAPExecute(string szRFCName, DataSet dsIn, GeneralDictionary gdExportParams, out DataSet dataSet)
        {
            dataSet = null;

            // Connect runs here whatever UsePermanentConnection is set to. For the SAP type it
            // builds a new manager and logs in again on every call.
            if (Connect() != 0)
            {
                string str = "데이터베이스에 연결할 수 없습니다.";
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -1;
            }

            dataSet = CallRFC(szRFCName, dsIn, gdExportParams);
            // -90 marks a failure reported by the RFC layer, as distinct from -1 for a failed
            // connection.
            if (dataSet == null) return -90;

            return 0;
        }
        
        
        /// <summary>
        /// SAP RFC_READ_TABLE호출후, 결과 DataSet을 반환
        /// </summary>
        /// <param name="szTableName">실행할 RFC_READ_TABLE 테이블</param>
        /// <param name="szWhereClause">실행할 RFC_READ_TABLE 쿼리</param>
        /// <param name="dataSet">실행 결과 DataSet. 조회 결과가 25,000이상인 경우, 25,000 만큼 나누어 조회하여 결과에 Merge함. 대량 데이터 조회시 메모리에 유의해야 함.</param>
        /// <returns></returns>
        public int SAPReadTable(string szTableName, string szWhereClause, out DataSet dataSet)
        {
            dataSet = null;

            if (Connect() != 0)
            {
                string str = "데이터베이스에 연결할 수 없습니다.";
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                Trace.WriteLine(LastErrorMessage);
                return -1;
            }

            dataSet = ReadTable(szTableName, szWhereClause);
            if (dataSet == null) return -90;

            return 0;
        }
        

        /// <summary>
        /// Remote RFC실행후, 결과 DataSet을 반환(Child Method)
        /// </summary>
        /// <param name="szRFCName">실행할 RFC이름</param>
        /// <param name="dsIn">입력 변수 값. X Param이 있는 경우 정의, 정의하지 않는 경우 null. 입력 변수가 TABLE일 경우, TABLE의 Columns는 Param의 Value를 SPACE문자로 보냄. 그러므로 Param Value를 null로 보내면, Column안의 Row value는 공백이 됨.</param>
        /// <param name="gdExportParams">Export params 값들. Z Param이 있는 경우 정의, 정의하지 않는 경우 null. Key : ZParam Name, Value : ZParam value</param>
        /// <returns>실행 결과 DataSet</returns>
        protected virtual DataSet CallRFC(string szRFCName, DataSet dsIn, GeneralDictionary gdExportParams)
        {
            if (_sapMgr == null)
            {
                // _sapMgr is created only by Connect when DbType is SAP.
                string str = "SAP 관라지가 초기화 되지 않았습니다.";
                ServerLastErrorMessage = str;
                LastErrorMessage = str;
                return null;
            }

            DataSet dataSet = null;

            dataSet = _sapMgr.CallRFC(szRFCName, dsIn, gdExportParams);
            // The manager signals failure with null, so its message is copied here for the caller.
            if (dataSet == null) LastErrorMessage = _sapMgr.LastErrorMessage;

            return dataSet;
        }


        /// <summary>
        /// SAP RFC_READ_TABLE호출후, 결과 DataSet을 반환(Child Method)
        /// </summary>
        /// <param name="szTableName">실행할 RFC_READ_TABLE 테이블</param>
        /// <param name="szWhereClause">실행할 RFC_READ_TABLE 쿼리</param>
        /// <returns>실행 결과 DataSet. 조회 결과가 25,000이상인 경우, 25,000 만큼 나누어 조회하여 결과에 Merge함. 대량 데이터 조회시 메모리에 유의해야 함.</returns>
        protected virtual DataSet ReadTable(string szTableName, string szWhereClause)
        {
            long nFromPos = 0;
            bool bOver25000 = true;
            DataSet _dataSet = null;
            DataTable _destinationTable = null;
            
            _destinationTable = new DataTable();
            _destinationTable.TableName = szTableName;

            try {
                // Rows are read in pages of 25,000, starting at offset nFromPos, until a page
                // comes back short. For example, 60,000 rows take three calls at offsets 0, 25,000
                // and 50,000, and the last one returns 10,000 rows. Exactly 50,000 rows take a
                // third call that returns 0 rows.
                while (bOver25000)
                {
                    _dataSet = _sapMgr.ReadTable(szTableName, szWhereClause, nFromPos);
                    if (_dataSet == null) 
                    {
                        this.LastErrorMessage = _sapMgr.LastErrorMessage;
                        return null;
                    }
                    if (_dataSet.Tables.Contains(szTableName) && _dataSet.Tables[szTableName] != null)
                    {
                        // Merge appends each page's rows to one table. The schema comes from the
                        // first page merged.
                        _destinationTable.Merge(_dataSet.Tables[szTableName]);

                        if (_dataSet.Tables[szTableName].Rows.Count < 25000)
                            bOver25000 = false;
                        else
                            nFromPos += 25000;
                    }
                }
                _dataSet = new DataSet();
                _dataSet.Tables.Add(_destinationTable);

                // Column names here are always lower-cased, whatever DbColumnNameType is set to.
                ColumnNameToLower(_dataSet);
            }
            catch(Exception e)
            {
                this._szLastErrorMessage = "테이블 정보 구성 중 오류가 발생했습니다." + "\n\n" + e;
                Trace.WriteLine(this._szLastErrorMessage);
                return null;
            }
            
            return _dataSet;
        }

    }
}
