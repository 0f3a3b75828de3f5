using RENSANEX.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Windows.Forms;

namespace RENSANEX.Database.SAP {

/// <summary>
/// SAP Functions 클래스입니다. SAP GUI 라이브러리에 접근하는 클래스 입니다.
/// </summary>
public class SAPFunctions : SAPBase, IDisposable {
	// 전역 변수
	private Object _Instance = null;

	public Object Instance {
		get { return _Instance; }
	}

	/// <summary>
	/// SAPFunctions 클래스 기본 생성자입니다.
	/// </summary>
	public SAPFunctions() {
		_Instance = CreateComObject("SAP.Functions.Unicode");
	}

	#region Implements IDisposable
	/// <summary>
	/// 메모리 해제
	/// </summary>
	public void Dispose() {
		try {
			// Errors from releasing the COM object are only traced, and the reference is cleared
			// in all cases, so Dispose can be called again without harm.
			if (_Instance != null) ReleaseComObject(_Instance);
		} catch (Exception ex) {
            System.Diagnostics.Trace.WriteLine(ex.ToString());
		} finally {
			_Instance = null;
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// 등록된 BAPI/RFC 함수를 추가합니다.
	/// </summary>
	/// <param name="szFunctionName">BAPI/RFC 함수 명</param>
	/// <returns>SAPFunction 객체</returns>
	public SAPFunction Add(string szFunctionName) {
		try {
			// If a name is unknown, the COM Add call either throws or returns null. A null result
			// is rejected by the SAPFunction constructor, so both cases end up as the wrapped
			// exception here.
			return new SAPFunction(CallWithResult(_Instance, "Add", szFunctionName));
		} catch (Exception ex) {
			throw new Exception("SAPFunctions->Add 처리 오류.\n\n" + ex.ToString());
		}
	}
	#endregion
}



/// <summary>
/// SAP Manager 클래스입니다.
/// </summary>
public class SAPManager : SAPBase {

    // 전역 변수(1) - SAP GUI Library 객체
    private SAPFunctions    _SAPFunctions   = null;
    private SAPConnection   _SAPConnection  = null;

    // 전역 변수(2) - SAP 로그인 정보
    protected string    _szLastErrorMessage = String.Empty;

    private string      _szApplicationName  = String.Empty;
    private string      _szApplicationServer= String.Empty;
    private string      _szClient           = String.Empty;
    private string      _szUser             = String.Empty;
    private string      _szPassword         = String.Empty;
    private string      _szSystem           = String.Empty;
    private int         _nSystemNumber      = 0;
    private string      _Language           = String.Empty;
    private string      _szMessageServer    = String.Empty;
    private string      _szGroupName        = String.Empty;

    // Public 속성값
    public string ApplicationName {
        set {
            _szApplicationName = value;
        }
        get {
            return _szApplicationName;
        }
    }
    public string ApplicationServer {
        set {
            _szApplicationServer = value;
        }
        get {
            return _szApplicationServer;
        }
    }
    public string Client {
        set {
            _szClient = value;
        }
        get {
            return _szClient;
        }
    }
    public string User {
        set {
            _szUser = value;
        }
        get {
            return _szUser;
        }
    }
    [DataType(DataType.Password)]
    public string Password {
        set {
            _szPassword = value;
        }
        get {
            return _szPassword;
        }
    }
    public string System {
        set {
            _szSystem = value;
        }
        get {
            return _szSystem;
        }
    }
    public int SystemNumber {
        set {
            _nSystemNumber = value;
        }
        get {
            return _nSystemNumber;
        }
    }
    public string Language {
        set {
            _Language = value;
        }
        get {
            return _Language;
        }
    }
    public string MessageServer {
        set {
            _szMessageServer = value;
        }
        get {
            return _szMessageServer;
        }
    }
    public string GroupName {
        set {
            _szGroupName = value;
        }
        get {
            return _szGroupName;
        }
    }
    public bool IsConnected {
        get {
            // When Connect never ran or Close already cleared the references, this returns false
            // without touching COM. A COM error while reading the status also counts as not
            // connected.
            if (_SAPFunctions == null || _SAPConnection == null) return false;
            try {
                // The COM status is an integer, and only RfcConnectionStatus.Connected counts
                // as connected. Cancel, missing parameters and failed states all read as false.
                if (_SAPConnection.IsConnected == (int)SAPConnection.RfcConnectionStatus.Connected) return true;
                return false;
            } catch (Exception ex) {
                global::System.Diagnostics.Trace.WriteLine(ex.ToString());
                return false;
            }
        }
    }
    public string LastErrorMessage {
        get {
            return _szLastErrorMessage;
        }
    }

    // BAPI_RETURN_TYPE
    /// <summary>
    /// BAPI_RETURN_TYPE 열거형입니다.
    /// </summary>
    public enum BAPI_RETURN_TYPE {
        /// <summary>
        /// TABLES에 BAPIRET ('ODER_RETURN')이 있는 경우 입니다.
        /// </summary>
        BAPIRET     = 0,
        /// <summary>
        /// TABLES에 BAPIRET1 ('BAPIRET')이 있는 경우 입니다.
        /// </summary>
        BAPIRET1    = 1,
        /// <summary>
        /// TABLES에 BAPIRET2 ('RETURN')이 있는 경우 입니다.
        /// </summary>
        BAPIRET2    = 2
    }


    private BAPI_RETURN_TYPE _BAPIReturnType = BAPI_RETURN_TYPE.BAPIRET;
    /// <summary>
    /// BAPI를 호출할 때 BAPI_RETURN_TYPE를 지정하는 속성입니다.
    /// default값 : BAPI_RETURN_TYPE.BAPIRET
    /// </summary>
    public BAPI_RETURN_TYPE BAPIReturnType {
        set {
            _BAPIReturnType = value;
        }
        get {
            return _BAPIReturnType;
        }
    }


    #region Public Methods
    /// <summary>
    /// SAPManager 기본 생성자입니다.
    /// </summary>
    public SAPManager() {
    }
    /// <summary>
    /// SAP Application Server 의 연결을 생성합니다.
    /// </summary>
    /// <returns>리턴 값이 '0'이면 연결이 성공적으로 생성된 경우, 그렇지 않으면 에러에 대한 내부 번호</returns>
    public int Connect() {
        try {
            bool bConnected = false;

            // Any earlier session is logged off, its COM object released and both references
            // dropped first, so a repeated Connect never leaves two sessions open.
            Close();

            // 입력 체크
            if (String.IsNullOrEmpty(ApplicationServer.Trim())) throw new Exception("ApplicationServer 속성이 올바르지 않습니다.");
            if (String.IsNullOrEmpty(Client.Trim())) throw new Exception("Client 속성이 올바르지 않습니다.");
            if (String.IsNullOrEmpty(User.Trim())) throw new Exception("User 속성이 올바르지 않습니다.");
            if (String.IsNullOrEmpty(Password.Trim())) throw new Exception("Password 속성이 올바르지 않습니다.");
            if (String.IsNullOrEmpty(System.Trim())) throw new Exception("System 속성이 올바르지 않습니다.");
            // Zero is accepted as a system number; only negative values are rejected.
            if (SystemNumber < 0) throw new Exception("SystemNumber 속성이 올바르지 않습니다.");
            if (String.IsNullOrEmpty(Language.Trim())) throw new Exception("Language 속성이 올바르지 않습니다.");

            _SAPFunctions = new SAPFunctions();
            _SAPConnection = new SAPConnection(_SAPFunctions);

            _SAPConnection.ApplicationServer    = ApplicationServer;
            _SAPConnection.Client               = Client;
            _SAPConnection.User                 = User;
            _SAPConnection.Password             = Password;
            _SAPConnection.System               = this.System;
            _SAPConnection.SystemNumber         = SystemNumber;
            _SAPConnection.Language             = Language;

            // Silent 로그인, Ctrl과 SHIFT 키를 누르고 로그인하는 경우에는 Silent 옵션 비활성화
            bool bSilent = true;
            // Holding both Ctrl and Shift at the moment Connect runs turns off silent logon.
            // Otherwise the logon runs with bSilent true, so interactive logon is only reachable
            // through this key combination.
            if ((Control.ModifierKeys & Keys.Control) != 0 && (Control.ModifierKeys & Keys.Shift) != 0) {
                bSilent = false;
            }

            // Logon returns false for a failed or cancelled logon instead of throwing. That case
            // is turned into an exception here so it ends in the same -91 path as every other
            // failure.
            bConnected = _SAPConnection.Logon(bSilent);
            if (!bConnected) throw new Exception("로그인 할 수 없습니다. 연결정보를 확인하십시오.");
        } catch (Exception ex) {
            // The connection object comes from the functions object, so both are cleared together.
            // Only the functions object is disposed, because it holds the COM instance. If
            // validation fails before creation, both are still null and nothing is released.
            if (_SAPFunctions != null) {
                _SAPFunctions.Dispose();
                _SAPFunctions = null;
                _SAPConnection = null;
            }
            _szLastErrorMessage = "데이터베이스 연결 중 오류가 발생했습니다.\n\n" + ex.ToString();
            global::System.Diagnostics.Trace.WriteLine(LastErrorMessage);
            // Every failure returns -91 and 0 means success. The detailed reason is kept only in
            // LastErrorMessage.
            return -91;
        }

        return 0;
    }
    /// <summary>
    /// SAP Application Server 의 연결을 닫습니다.
    /// </summary>
    public void Close() {
        try {
			if (IsConnected) _SAPConnection.Logoff();
		} catch (Exception ex) {
            global::System.Diagnostics.Trace.WriteLine(ex.ToString());
        } finally {
            if (_SAPFunctions != null) _SAPFunctions.Dispose();
            _SAPConnection = null;
            _SAPFunctions = null;
        }
    }
    /// <summary>
    /// BAPI/RFC 함수 명으로 SAP 시스템에서 해당 함수를 찾아본 후, 발견된 경우 이 함수 모듈에 대한 설명을 DataSet으로 출력합니다.
    /// </summary>
    /// <param name="szFuncName">BAPI/RFC 함수 명</param>
    /// <returns>해당 함수에 대한 설명이 들어있는 DataSet 개체</returns>
    public DataSet GetRFCFuctions(string szFuncName) {
        SAPFunction sapFunc = null;
        SAPTable sapTable = null;
        SAPTableRow sapRow = null;

        // When there is no connection this returns null without setting LastErrorMessage. A
        // previous error message can therefore still be showing.
        if (IsConnected) {
            try {
                sapFunc = _SAPFunctions.Add("RFC_FUNCTION_SEARCH");

                sapTable = sapFunc.Tables["FUNCTIONS"];
                // The FUNCTIONS table is emptied, given one blank row so its columns exist, and
                // then emptied again, so the search starts with no input rows.
                sapTable.FreeTable();
                sapRow = sapTable.Rows.Add();
                int nRow = sapTable.RowCount;
                sapTable[nRow, "FUNCNAME"] = "";
                sapTable[nRow, "GROUPNAME"] = "";
                sapTable[nRow, "APPL"] = "";
                sapTable[nRow, "HOST"] = "";
                sapTable[nRow, "STEXT"] = "";
                sapTable.FreeTable();
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수를 찾을 수 없습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // The group is passed empty so the search is made by name only, and descriptions come
            // back in the session language.
            try {
                sapFunc.SetExportsData("FUNCNAME", szFuncName);
                sapFunc.SetExportsData("GROUPNAME", "");
                sapFunc.SetExportsData("LANGUAGE", Language);
            } catch (Exception ex) {
                _szLastErrorMessage = "Export 매개 변수가 올바르지 않습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            try {
                bool bRet = sapFunc.Call();
                if (!bRet) throw new Exception("[RET:FALSE]");
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수 호출 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            try {
                return ToDataSet(sapFunc);
            } catch (Exception ex) {
                _szLastErrorMessage = "테이블 정보 구성 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }
        }
        return null;
    }
    /// <summary>
    /// BAPI/RFC 이름으로 SAP Application Server 에 연결한 상태에서 해당 함수를 호출합니다.
    /// </summary>
    /// <param name="szRFCName">BAPI/RFC 이름</param>
    /// <returns>BAPI/RFC 함수 호출 후 결과를 담고있는 DataSet</returns>
    public DataSet CallRFC(string szRFCName) {
        return CallRFC(szRFCName, null, null);
    }
    /// <summary>
    /// BAPI/RFC 이름으로 SAP Application Server 에 연결한 상태에서 입력된 DataSet을 이용하여 해당 함수를 호출합니다.
    /// </summary>
    /// <param name="szRFCName">BAPI/RFC 이름</param>
    /// <param name="dsIn">BAPI/RFC 입력 매개변수가 담긴 DataSet</param>
    /// <returns>BAPI/RFC 함수 호출 후 결과를 담고있는 DataSet</returns>
    public DataSet CallRFC(string szRFCName, DataSet dsIn) {
        return CallRFC(szRFCName, dsIn, null);
    }
    /// <summary>
    /// BAPI/RFC 이름으로 SAP Application Server 에 연결한 상태에서 입력된 GeneralDictionary를 이용하여 해당 함수를 호출합니다.
    /// </summary>
    /// <param name="szRFCName">BAPI/RFC 이름</param>
    /// <param name="gdExportParams">BAPI/RFC 입력 매개변수가 담긴 GeneralDictionary</param>
    /// <returns>BAPI/RFC 함수 호출 후 결과를 담고있는 DataSet</returns>
    public DataSet CallRFC(string szRFCName, GeneralDictionary gdExportParams) {
        return CallRFC(szRFCName, null, gdExportParams);
    }
    /// <summary>
    /// BAPI/RFC 이름으로 SAP Application Server 에 연결한 상태에서 입력된 DataSet과 GeneralDictionary 이용하여 해당 함수를 호출합니다.
    /// </summary>
    /// <param name="szRFCName">BAPI/RFC 이름</param>
    /// <param name="dsIn">BAPI/RFC 입력 매개변수가 담긴 DataSet</param>
    /// <param name="gdExportParams">BAPI/RFC 입력 매개변수가 담긴 GeneralDictionary</param>
    /// <returns>BAPI/RFC 함수 호출 후 결과를 담고있는 DataSet</returns>
    public DataSet CallRFC(string szRFCName, DataSet dsIn, GeneralDictionary gdExportParams) {
        DataSet dsR = null;
        SAPFunction sapFunc = null;
        SAPTable sapTableIn = null;
        SAPTableRow sapRow = null;

        // 입력 체크
        if (szRFCName == null || String.IsNullOrEmpty(szRFCName.Trim())) {
            _szLastErrorMessage = "BAPI/RFC 명이 입력되지 않았습니다.";
            global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
            return null;
        }

        dsR = new DataSet();
        // Names are trimmed and upper-cased before lookup, so "bapi_x " and "BAPI_X" resolve to
        // the same function.
        szRFCName = szRFCName.Trim().ToUpper();

        // When there is no connection, the empty DataSet created above is returned rather than
        // null. Callers cannot tell a disconnected call from a call that produced no tables.
        if (IsConnected) {
            // RFC 함수 준비
            try {
                sapFunc = _SAPFunctions.Add(szRFCName);
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수를 찾을 수 없습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // RFC Input DataSet 준비
            try {
                if (dsIn != null) {
                    foreach (DataTable dt in dsIn.Tables) {
                        // Each DataTable name must match a TABLES parameter of the function, or
                        // the lookup throws and the whole call returns null. Any existing rows are
                        // cleared before the new rows are copied in.
                        sapTableIn = sapFunc.Tables[dt.TableName];
                        sapTableIn.FreeTable();

                        if (dt.Rows.Count > 0) {
                            foreach (DataRow dr in dt.Rows) {
                                sapRow = sapTableIn.Rows.Add();
                                // Rows are addressed by RowCount right after Add, so the index is
                                // 1-based. For example, the first added row is row 1.
                                int nRow = sapTableIn.RowCount;
                                foreach (DataColumn dc in dt.Columns) {
                                    // DBNull is sent as an empty string, because the column value
                                    // cannot be left unset. Every DataColumn name must exist as a
                                    // field of the SAP table.
                                    if (dr[dc] == global::System.DBNull.Value) sapTableIn[nRow, dc.ColumnName] = ""; else sapTableIn[nRow, dc.ColumnName] = dr[dc];
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                _szLastErrorMessage = "입력된 DataSet 설정 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // RFC Export Parameter 준비
            try {
                if (gdExportParams != null) {
                    foreach (string strKey in gdExportParams.Keys) {
                        // Blank keys and null values are skipped. Every value is sent as trimmed
                        // text, so numbers and dates reach SAP through ToString. For example, 42
                        // is sent as "42".
                        if (!String.IsNullOrEmpty(strKey.Trim()) && gdExportParams[strKey] != null) {
                            sapFunc.SetExportsData(strKey.Trim(), gdExportParams[strKey].ToString().Trim());
                        }
                    }
                }
            } catch (Exception ex) {
                _szLastErrorMessage = "Export 매개 변수가 올바르지 않습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            try {
                bool bRet = sapFunc.Call();
                if (!bRet) throw new Exception("[RET:FALSE]");
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수 호출 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            try {
                // The BAPIReturnType property decides which converter builds the result, so it
                // must be set to match the function's return table before calling. Any value other
                // than BAPIRET1 or BAPIRET2 falls back to ToDataSet.
                if (BAPIReturnType == BAPI_RETURN_TYPE.BAPIRET1) {
                    dsR = ToDataSet1(sapFunc);
                } else if (BAPIReturnType == BAPI_RETURN_TYPE.BAPIRET2) {
                    dsR = ToDataSet2(sapFunc);
                } else {
                    dsR = ToDataSet(sapFunc);
                }
            } catch (Exception ex) {
                _szLastErrorMessage = "테이블 정보 구성 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }
        }

        return dsR;
    }
    /// <summary>
    /// 테이블 명으로 특정 테이블을 guery 합니다.
    /// </summary>
    /// <param name="szTableName">테이블 명</param>
    /// <returns>BAPI/RFC 함수 호출 후 결과를 담고있는 DataSet</returns>
    public DataSet ReadTable(string szTableName) {
        return ReadTable(szTableName, "", 0, 25000);
    }
    /// <summary>
    /// 테이블 명과 WHERE 조건절로 특정 테이블을 guery 합니다.
    /// </summary>
    /// <param name="szTableName">테이블 명</param>
    /// <param name="szWhereClause">WHERE 조건절</param>
    /// <returns>조회 결과를 담고있는 DataSet</returns>
    public DataSet ReadTable(string szTableName, string szWhereClause) {
        return ReadTable(szTableName, szWhereClause, 0, 25000);
    }
    /// <summary>
    /// 테이블 명과 WHERE 조건절, ROW SKIP으로 특정 테이블을 guery 합니다. 25,000 ROW 씩 가져옵니다.
    /// </summary>
    /// <param name="szTableName">테이블 명</param>
    /// <param name="szWhereClause">WHERE 조건절</param>
    /// <param name="nSkipRows">SKIP 할 ROW</param>
    /// <returns>조회 결과를 담고있는 DataSet</returns>
    public DataSet ReadTable(string szTableName, string szWhereClause, long nSkipRows) {
        return ReadTable(szTableName, szWhereClause, nSkipRows, 25000);
    }
    /// <summary>
    /// 테이블 명과 WHERE 조건절, ROW SKIP, ROW COUNT로 특정 테이블을 guery 합니다.
    /// </summary>
    /// <param name="szTableName">테이블 명</param>
    /// <param name="szWhereClause">WHERE 조건절</param>
    /// <param name="nSkipRows">SKIP 할 ROW</param>
    /// <param name="nRowCount">가져와야 할 ROW</param>
    /// <returns>조회 결과를 담고있는 DataSet</returns>
    public DataSet ReadTable(string szTableName, string szWhereClause, long nSkipRows, int nRowCount) {
        DataSet dsR = null;
        DataRow dr = null;
        DataColumn dc = null;
        SAPFunction sapFunc = null;
        SAPTable sapTable = null;
        SAPTableRow sapRow = null;
        global::System.Collections.IEnumerator ie = null;

        // 입력 체크
        if (szTableName == null || String.IsNullOrEmpty(szTableName.Trim())) {
            _szLastErrorMessage = "테이블 명이 입력되지 않았습니다.";
            global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
            return null;
        }

        // 25000 is the largest page size allowed, and each ReadTable overload without an explicit
        // count uses it. Zero and negative counts pass this check and are handed to RFC_READ_TABLE
        // unchanged.
        if (nRowCount > 25000) {
            _szLastErrorMessage = "RowCount 속성은 최대 25000까지 지정할 수 있습니다.";
            global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
            return null;
        }

        dsR = new DataSet();
        bool bRet;
        const string szTab = "\t";

        if (IsConnected) {
            // RFC 준비
            try {
                sapFunc = _SAPFunctions.Add("RFC_READ_TABLE");
                sapTable = sapFunc.Tables["OPTIONS"];
                sapTable.FreeTable();
                sapRow = sapTable.Rows.Add();
                int nRow = sapTable.RowCount;
                // The WHERE clause goes into a single OPTIONS row, so the whole condition must fit
                // in that one text field. A null clause throws at Trim, and the method then
                // returns null.
                sapTable[nRow, "TEXT"] = szWhereClause.Trim();

                sapTable = sapFunc.Tables["FIELDS"];
                sapTable.FreeTable();
                sapRow = sapTable.Rows.Add();
                nRow = sapTable.RowCount;
                sapTable[nRow, "FIELDNAME"] = "";
                // The FIELDS and DATA tables are primed with one blank row and cleared again, so
                // the call starts with no field list and no data rows. Numeric text fields are
                // filled with zeros.
                sapTable[nRow, "OFFSET"] = "000000";
                sapTable[nRow, "LENGTH"] = "000000";
                sapTable[nRow, "TYPE"] = "";
                sapTable[nRow, "FIELDTEXT"] = "";
                sapTable.FreeTable();

                sapTable = sapFunc.Tables["DATA"];
                sapTable.FreeTable();
                sapRow = sapTable.Rows.Add();
                nRow = sapTable.RowCount;
                sapTable[nRow, "WA"] = "";
                sapTable.FreeTable();
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수를 찾을 수 없습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // RFC Export Parameter 준비
            try {
                sapFunc.SetExportsData("QUERY_TABLE", szTableName.Trim().ToUpper());
                // Tab is the column delimiter, so each DATA line is later split on tabs. A tab
                // inside a field value would shift every later column.
                sapFunc.SetExportsData("DELIMITER", szTab);
                sapFunc.SetExportsData("NO_DATA", "");
                // The skip and count values are passed as numbers, not text. Paging works by
                // calling again with the skip increased by the page size, for example 0, 25000,
                // 50000.
                sapFunc.SetExportsData("ROWSKIPS", nSkipRows);
                sapFunc.SetExportsData("ROWCOUNT", nRowCount);
            } catch (Exception ex) {
                _szLastErrorMessage = "Export 매개 변수가 올바르지 않습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // RFC 호출
            try {
                bRet = sapFunc.Call();
                if (!bRet) throw new Exception("[RET:FALSE]");
            } catch (Exception ex) {
                _szLastErrorMessage = "BAPI/RFC 함수 호출 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }

            // 반환된 DataSet 에서 읽을 테이블의 필드명으로 테이블 생성
            try {
                dsR = ToDataSet(sapFunc, "FIELDS");
                // The result table is named after the caller's spelling of the table name, not the
                // upper-cased name sent to SAP.
                dsR.Tables.Add(szTableName);

                foreach (DataRow drName in dsR.Tables["FIELDS"].Rows) {
                    dc = new DataColumn();
                    // The first column of each returned FIELDS row supplies a column name. The
                    // columns are added in the order the fields come back, which is the order of
                    // the values in each DATA line.
                    dc.ColumnName = drName[0].ToString();
                    dc.AllowDBNull = true;
                    dc.DefaultValue = "";

                    dsR.Tables[szTableName].Columns.Add(dc);
                }

                // 원래 테이블 Row 에 필드 값 삽입
                if (sapFunc.Tables.Contains("DATA")) {
                    try {
                        sapTable = sapFunc.Tables["DATA"];
                        ie = sapTable.Rows.GetEnumerator();
                        while(ie.MoveNext()) {
                            dr = dsR.Tables[szTableName].NewRow();

                            sapRow = new SAPTableRow(ie.Current);

                            // Field 1 of a DATA row is the whole delimited line. Every value is
                            // kept as a string.
                            string szLine = sapRow[1].ToString();
                            string[] szValues = szLine.Split(new string[] { szTab }, StringSplitOptions.None);
                            for (int i = 0; i < dsR.Tables[szTableName].Columns.Count; i++) {
                                // There must be at least as many split values as columns. If a
                                // line has fewer, indexing past the end throws and the whole read
                                // returns null.
                                dr[i] = szValues[i];
                            }
                            dsR.Tables[szTableName].Rows.Add(dr);
                        }
                    } finally {
                        // A COM enumerator is not always IDisposable, so it is disposed only when
                        // it supports it.
                        if(ie is IDisposable) (ie as IDisposable).Dispose();
                    }
                }
            } catch (Exception ex) {
                _szLastErrorMessage = "테이블 정보 구성 중 오류가 발생했습니다.\n\n" + ex.ToString();
                global::System.Diagnostics.Trace.WriteLine(_szLastErrorMessage);
                return null;
            }
        }
        return dsR;
    }
    #endregion
}


/// <summary>
/// SAP Connection 클래스입니다. SAP GUI 라이브러리에 접근하는 클래스 입니다.
/// </summary>
public class SAPConnection : SAPBase {
    public enum RfcConnectionStatus {
        NotConnected = 0,
        Connected = 1,
        ConnectCancel = 2,
        ConnectParameterMissing = 4,
        ConnectFailed = 8
    }

	// 전역변수
	private Object  _Instance = null;

	#region Properties
	public string ApplicationName {
		get {
			return GetProperty(_Instance, "ApplicationName").ToString();
		}
		set {
			SetProperty(_Instance, "ApplicationName", value);
		}
	}
	public string ApplicationServer {
		get {
			return GetProperty(_Instance, "ApplicationServer").ToString();
		}
		set {
			SetProperty(_Instance, "ApplicationServer", value);
		}
	}
	public string Client {
		get {
			return GetProperty(_Instance, "Client").ToString();
		}
		set {
			SetProperty(_Instance, "Client", value);
		}
	}
	public string User {
		get {
			return GetProperty( _Instance, "User").ToString();
		}
		set {
			SetProperty(_Instance, "User", value);
		}
	}
	/// <summary>
	/// Password is write-only, so it is never read back from the COM object.
	/// </summary>
	[DataType(DataType.Password)]
	public string Password {
		set {
			SetProperty(_Instance, "Password", value);
		}
	}
	public string System {
		get {
			return GetProperty(_Instance, "System").ToString();
		}
		set {
			SetProperty(_Instance, "System", value);
		}
	}
	public int SystemNumber {
		get {
			return Convert.ToInt32(GetProperty(_Instance, "SystemNumber"));
		}
		set {
			SetProperty(_Instance, "SystemNumber", value);
		}
	}
	public string Language {
		get {
			return GetProperty(_Instance, "Language").ToString();
		}
		set {
			SetProperty(_Instance, "Language", value);
		}
	}
	public string MessageServer {
		get {
			return GetProperty(_Instance, "MessageServer").ToString();
		}
		set {
			SetProperty(_Instance, "MessageServer", value);
		}
	}
	public string GroupName {
		get {
			return GetProperty(_Instance, "GroupName").ToString();
		}
		set {
			SetProperty(_Instance, "GroupName", value);
		}
	}
	public int IsConnected {
		get {
			return Convert.ToInt32(GetProperty(_Instance, "IsConnected"));
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// SAPConnection 기본 생성자 입니다.
	/// </summary>
	/// <param name="sapFunctions">SAPFunctions 객체</param>
	public SAPConnection(SAPFunctions sapFunctions) {
		try {
			if (sapFunctions == null) throw new Exception("SAPFunctions 객체가 생성되어 있지 않습니다.");
			// The Connection object is taken from the functions instance. A failure here turns
			// into an exception that wraps the original.
			_Instance = CallWithResult(sapFunctions.Instance, "Connection");
		} catch (Exception ex) {
			_Instance = null;
			throw new Exception("SAPConnection 객체를 생성할 수 없습니다.\n\n" + ex.ToString());
		}
	}
	/// <summary>
	/// SAP 시스템에 로그온합니다.
	/// </summary>
	/// <param name="bSilent">Silent 로그인 여부</param>
	/// <returns>로그온 성공 여부</returns>
	public bool Logon(bool bSilent) {
		try {
			// The first argument passed to Logon is a fixed 0, and the silent flag follows it. The
			// COM result is converted to bool.
			return Convert.ToBoolean(CallWithResult(_Instance, "Logon", new object[] { 0, bSilent }));
		} catch (Exception ex) {
			throw new Exception("SAPConnection->Logon 처리 오류.\n\n" + ex.ToString());
		}
	}
	public void Logoff() {
		try {
			Call(_Instance, "Logoff");
		} catch (Exception ex) {
			throw new Exception("SAPConnection->Logoff 처리 오류.\n\n" + ex.ToString());
		}
	}
	#endregion
}


/// <summary>
/// SAPFunction 클래스
/// </summary>
public class SAPFunction : SAPBase {
	// 전역 변수
	private Object _Instance = null;

	#region Properties
	public SAPTables Tables {
		get {
			try {
				return new SAPTables(GetProperty(_Instance, "Tables"));
			} catch (Exception ex) {
				throw new Exception("SAPFunction->Tables 처리 오류.\n\n" + ex.ToString());
			}
		}
	}
	#endregion

	#region Public Methods
	public SAPFunction(Object instance) {
		try {
			// The null check is done here so the wrapper is never built around a missing COM
			// object.
			if (instance == null) throw new System.Exception("인스턴스가 생성되어 있지 않습니다.");
			_Instance = instance;
		} catch (Exception ex) {
			_Instance = null;
			throw new Exception("SAPFunction 객체를 생성할 수 없습니다.\n\n" + ex.ToString());
		}
	}
	public Object GetExports() {
		try {
			return GetProperty(_Instance, "Exports");
		} catch (Exception ex) {
			throw new Exception("SAPFunction->GetExports 처리 오류.\n\n" + ex.ToString());
		}
	}
	public Object GetImports() {
		try {
			return GetProperty(_Instance, "Imports");
		} catch (Exception ex) {
			throw new Exception("SAPFunction->GetImports 처리 오류.\n\n" + ex.ToString());
		}
	}
	public void SetExportsData(string szName, Object objValue) {
		try {
			// Export values are set through the indexed "Exports" property, keyed by parameter
			// name.
			SetProperty(_Instance, "Exports", new object[] { szName, objValue });
		} catch (Exception ex) {
			throw new Exception("SAPFunction->SetExportsData 처리 오류.\n\n" + ex.ToString());
		}
	}
	public bool Call() {
		try {
			return Convert.ToBoolean(CallWithResult(_Instance, "Call"));
		} catch (Exception ex) {
			throw new Exception("SAPFunction->Call 처리 오류.\n\n" + ex.ToString());
		}
	}
	#endregion
}

}
