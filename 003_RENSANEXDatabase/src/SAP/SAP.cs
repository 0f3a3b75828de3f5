using System;
using System.Collections;
using System.Data;
using RENSANEX.Common.Utility;

namespace RENSANEX.Database.SAP
{
    /// <summary>
    /// SAP 다이나믹 함수 클래스
    /// </summary>
    public class SAPBase
    {
        /// <summary>
        /// 인스턴스 반환 함수
        /// </summary>
        /// <param name="szProgId">프로그램 ID</param>
        /// <returns>생성된 인스턴스</returns>
        /// <exception cref="Exception"></exception>
        public static object CreateComObject(string szProgId)
        {
            object instance = null;
            try
            {
                // A null or empty ProgID is rejected here and reported through the same wrapped
                // exception as a creation failure.
                if (String.IsNullOrEmpty(szProgId)) throw new Exception("ProgID가 지정되지 않았습니다.");
                instance = ObjectHelper.CreateComObject(szProgId);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->CreateComObject 처리 오류.\n\n" + ex);
            }
            return instance;
        }

        /// <summary>
        /// 인스턴스 해제 함수
        /// </summary>
        /// <param name="objInstance">해제할 인스턴스</param>
        /// <exception cref="Exception"></exception>
        public static void ReleaseComObject(object objInstance)
        {
            try
            {
                // A null instance is rejected rather than ignored, so callers must not release
                // twice through a cleared reference.
                if (objInstance == null) throw new Exception("인스턴스가 지정되지 않았습니다.");
                ObjectHelper.ReleaseComObject(objInstance);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->ReleaseComObject 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        public static void Call(object objInstance, string szName)
        {
            // The empty array is passed so the late call receives no arguments rather than a
            // single null argument.
            Call(objInstance, szName, new object[] { });
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        /// <param name="objValue">함수에 넘겨줄 인자</param>    
        public static void Call(object objInstance, string szName, object objValue)
        {
            // A single value is wrapped in an array; passing an array here treats it as one
            // argument, not as the argument list.
            Call(objInstance, szName, new object[] { objValue });
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        /// <param name="objValues">함수에 넘겨줄 인자</param>    
        /// <exception cref="Exception"></exception>
        public static void Call(object objInstance, string szName, object[] objValues)
        {
            try
            {
                if (objInstance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                ObjectHelper.LateCall(objInstance, szName, objValues);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->Call 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        /// <returns>함수에서 반환하는 값</returns>    
        /// <exception cref="Exception"></exception>
        public static object CallWithResult(object objInstance, string szName)
        {
            return CallWithResult(objInstance, szName, new object[] { });
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        /// <param name="objValue">함수에 넘겨줄 인자</param>
        /// <returns>함수에서 반환하는 값</returns>        
        /// <exception cref="Exception"></exception>
        public static object CallWithResult(object objInstance, string szName, object objValue)
        {
            // As with Call, a single value becomes a one-element argument list.
            return CallWithResult(objInstance, szName, new object[] { objValue });
        }

        /// <summary>
        /// 인스턴스 내부 함수 호출
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">함수 이름</param>
        /// <param name="objValues">함수에 넘겨줄 인자</param>
        /// <returns>함수에서 반환하는 값</returns>        
        /// <exception cref="Exception"></exception>
        public static object CallWithResult(object objInstance, string szName, object[] objValues)
        {
            try
            {
                if (objInstance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                return ObjectHelper.LateCallWithResult(objInstance, szName, objValues);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->CallWithResult 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// 인스턴스 내부 속성 가져오기
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">속성 이름</param>
        /// <returns>함수에서 반환하는 값</returns>      
        /// <exception cref="Exception"></exception>
        public static object GetProperty(object objInstance, string szName)
        {
            object objResult = null;
            try
            {
                if (objInstance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                objResult = ObjectHelper.LateGet(objInstance, szName);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->GetProperty 처리 오류.\n\n" + ex);
            }
            return objResult;
        }

        /// <summary>
        /// 인스턴스 내부 속성 설정
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">속성 이름</param>
        /// <param name="objValue">넘겨줄 값</param>
        /// <exception cref="Exception"></exception>
        public static void SetProperty(object objInstance, string szName, object objValue)
        {
            try
            {
                if (objInstance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                ObjectHelper.LateSet(objInstance, szName, objValue);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->SetProperty 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// 인스턴스 내부 속성 설정
        /// </summary>
        /// <param name="objInstance">호출할 인스턴스</param>
        /// <param name="szName">속성 이름</param>
        /// <param name="objValues">넘겨줄 값</param>  
        /// <exception cref="Exception"></exception>
        public static void SetProperty(object objInstance, string szName, object[] objValues)
        {
            try
            {
                if (objInstance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                ObjectHelper.LateSet(objInstance, szName, objValues);
            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->SetProperty 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// SAP 함수 처리 IS에서 결과 IS만 반환하는 함수
        /// </summary>
        /// <param name="sapFunction">SAP함수</param>
        /// <returns>테이블 IS의 결과를 데이터 세트화한 값</returns>
        public static DataSet ToDataSet(SAPFunction sapFunction)
        {
            return ToDataSet(sapFunction, null);
        }

        /// <summary>
        /// SAP 함수 처리 IS에서 결과 IS만 반환하는 함수
        /// </summary>
        /// <param name="sapFunction">SAP함수</param>
        /// <param name="szSelectedTable">선택된 특정 테이블 이름</param>
        /// <returns>테이블 IS의 결과를 데이터 세트화한 값</returns>
        /// <exception cref="Exception"></exception>
        public static DataSet ToDataSet(SAPFunction sapFunction, string szSelectedTable)
        {
            // 칼럼형이 제대로 지원 안됨. TYPE가 다단 구조시 데이터 순서 오류 발생

            DataSet dsResult = new DataSet();
            DataRow drTemp = null;
            DataColumn dcTemp = null;
            SAPImports comImports = null;
            IEnumerator enumerator = null;
            IEnumerator enumeratorRow = null;
            IEnumerator enumeratorColumn = null;
            SAPTable comTable = null;
            SAPTableRow comTableRow = null;
            SAPTableColumn comTableColumn = null;

            try
            {
                //RETURN_STATUS 테이블 컬럼
                String szTableName;

                // RETURN_STATUS IS정보 처리
                szTableName = "@SAP_IMPORTS";
                // The imports table is added first, so it is always Tables[0] and the function
                // tables follow in the order the function returns them.
                dsResult.Tables.Add(szTableName);

                // 칼럼 세팅
                comImports = new SAPImports(sapFunction.GetImports());
                String szColumnName;

                // The imports form a 1-based collection, so the loop runs from 1 to Count
                // inclusive; starting at 0 or stopping below Count would shift or drop a field.
                int ncount = comImports.Count;
                for (int i = 1; i <= ncount; i++)
                {
                    // The name is trimmed so the column key matches the trimmed lookup used when
                    // the single row is filled.
                    szColumnName = GetProperty(comImports[i], "Name").ToString().Trim();
                    dcTemp = new DataColumn();
                    dcTemp.ColumnName = szColumnName;
                    dcTemp.AllowDBNull = true;
                    dcTemp.DefaultValue = "";
                    dsResult.Tables[szTableName].Columns.Add(dcTemp);
                }

                // 행 세팅
                drTemp = dsResult.Tables[szTableName].NewRow();

                for (int i = 1; i <= ncount; i++)
                {
                    szColumnName = GetProperty(comImports[i], "Name").ToString().Trim();
                    // An import value that is null leaves the column at its default, which is the
                    // empty string set on the column.
                    drTemp[szColumnName] = GetProperty(comImports[i], "Value");
                }

                dsResult.Tables[szTableName].Rows.Add(drTemp);


                // TABLE IS정보 처리
                enumerator = sapFunction.Tables.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    comTable = new SAPTable(enumerator.Current);
                    szTableName = comTable.Name.Trim();

                    //선택된 테이블만 작업
                    if (!string.IsNullOrEmpty(szSelectedTable) && !szSelectedTable.Equals(szTableName)) continue;

                    // Adding a second table with the same trimmed name throws a duplicate-name
                    // error, which surfaces as a ToDataSet failure.
                    dsResult.Tables.Add(szTableName);

                    // 칼럼 세팅
                    enumeratorColumn = comTable.Columns.GetEnumerator();
                    try
                    {
                        while (enumeratorColumn.MoveNext())
                        {
                            comTableColumn = new SAPTableColumn(enumeratorColumn.Current);
                            dcTemp = new DataColumn();
                            dcTemp.ColumnName = comTableColumn.Name.Trim();
                            dcTemp.AllowDBNull = true;
                            dcTemp.DefaultValue = "";
                            dsResult.Tables[szTableName].Columns.Add(dcTemp);
                        }
                    }
                    finally
                    {
                        // The enumerator is disposed only when it implements IDisposable, so a
                        // plain COM enumerator is left as is.
                        if (enumeratorColumn as IDisposable != null) (enumeratorColumn as IDisposable).Dispose();
                    }

                    // 행 세팅
                    enumeratorRow = comTable.Rows.GetEnumerator();
                    try
                    {
                        while (enumeratorRow.MoveNext())
                        {
                            drTemp = dsResult.Tables[szTableName].NewRow();

                            // A fresh column enumerator is taken for every row because the one
                            // from the column pass has already been consumed.
                            enumeratorColumn = comTable.Columns.GetEnumerator();
                            try
                            {
                                comTableRow = new SAPTableRow(enumeratorRow.Current);
                                while (enumeratorColumn.MoveNext())
                                {
                                    comTableColumn = new SAPTableColumn(enumeratorColumn.Current);
                                    // The column was created with the trimmed name, so the row is
                                    // written under it too; the value is read by the SAP name.
                                    drTemp[comTableColumn.Name.Trim()] = comTableRow[comTableColumn.Name];
                                }
                            }
                            finally
                            {
                                if (enumeratorColumn as IDisposable != null) (enumeratorColumn as IDisposable).Dispose();
                            }

                            dsResult.Tables[szTableName].Rows.Add(drTemp);
                        }
                    }
                    finally
                    {
                        if (enumeratorRow as IDisposable != null) (enumeratorRow as IDisposable).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including ones from the nested wrappers, is rewrapped with the
                // full inner text, so the message grows one prefix per layer.
                throw new Exception("SAPBase->ToDataSet 처리 오류.\n\n" + ex);
            }
            return dsResult;
        }


        /// <summary>
        /// SAP 함수 처리 IS에서 결과 IS만 반환하는 함수
        /// </summary>
        /// <param name="sapFunction">SAP함수</param>
        /// <returns>테이블 IS의 결과를 데이터 세트화한 값</returns>
        public static DataSet ToDataSet1(SAPFunction sapFunction)
        {
            return ToDataSet1(sapFunction, null);
        }

        /// <summary>
        /// SAP 함수 처리 IS에서 결과 IS만 반환하는 함수
        /// </summary>
        /// <param name="sapFunction">SAP함수</param>
        /// <param name="szSelectedTable">선택된 특정 테이블 이름</param>
        /// <returns>테이블 IS의 결과를 데이터 세트화한 값</returns>
        /// <exception cref="Exception"></exception>
        public static DataSet ToDataSet1(SAPFunction sapFunction, string szSelectedTable)
        {
            // 칼럼형이 제대로 지원 안됨. TYPE가 다단 구조시 데이터 순서 오류 발생

            DataSet dsResult = new DataSet();
            DataRow drTemp = null;
            DataColumn dcTemp = null;
            IEnumerator enumerator = null;
            IEnumerator enumeratorRow = null;
            IEnumerator enumeratorColumn = null;
            SAPTable comTable = null;
            SAPTableRow comTableRow = null;
            SAPTableColumn comTableColumn = null;

            // This variant builds only the function tables and leaves out the imports table, so
            // Tables[0] is the first function table.
            try
            {
                // TABLE IS정보 처리
                enumerator = sapFunction.Tables.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    comTable = new SAPTable(enumerator.Current);
                    string szTableName = comTable.Name.Trim();

                    //선택된 테이블만 작업
                    if (!string.IsNullOrEmpty(szSelectedTable) && !szSelectedTable.Equals(szTableName)) continue;

                    dsResult.Tables.Add(szTableName);

                    // 칼럼 세팅
                    enumeratorColumn = comTable.Columns.GetEnumerator();
                    try
                    {
                        while (enumeratorColumn.MoveNext())
                        {
                            comTableColumn = new SAPTableColumn(enumeratorColumn.Current);
                            dcTemp = new DataColumn();
                            dcTemp.ColumnName = comTableColumn.Name.Trim();
                            dcTemp.AllowDBNull = true;
                            dcTemp.DefaultValue = "";
                            dsResult.Tables[szTableName].Columns.Add(dcTemp);
                        }
                    }
                    finally
                    {
                        if (enumeratorColumn as IDisposable != null) (enumeratorColumn as IDisposable).Dispose();
                    }

                    // 행 세팅
                    enumeratorRow = comTable.Rows.GetEnumerator();
                    try
                    {
                        while (enumeratorRow.MoveNext())
                        {
                            drTemp = dsResult.Tables[szTableName].NewRow();

                            enumeratorColumn = comTable.Columns.GetEnumerator();
                            try
                            {
                                comTableRow = new SAPTableRow(enumeratorRow.Current);
                                while (enumeratorColumn.MoveNext())
                                {
                                    comTableColumn = new SAPTableColumn(enumeratorColumn.Current);
                                    drTemp[comTableColumn.Name.Trim()] = comTableRow[comTableColumn.Name];
                                }
                            }
                            finally
                            {
                                if (enumeratorColumn as IDisposable != null) (enumeratorColumn as IDisposable).Dispose();
                            }

                            dsResult.Tables[szTableName].Rows.Add(drTemp);
                        }
                    }
                    finally
                    {
                        if (enumeratorRow as IDisposable != null) (enumeratorRow as IDisposable).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message says ToDataSet even though this is ToDataSet1.
                throw new Exception("SAPBase->ToDataSet 처리 오류.\n\n" + ex);
            }
            return dsResult;
        }

        /// <summary>
        /// SAP 함수 처리 IS에서 IMPORTS IS만 반환하는 함수
        /// </summary>
        /// <param name="sapFunction">SAP함수</param>
        /// <returns>테이블 IS의 결과를 데이터 세트화한 값</returns>
        /// <exception cref="Exception"></exception>
        public static DataSet ToDataSet2(SAPFunction sapFunction)
        {
            // This variant builds only the single-row imports table, with no function tables.
            DataSet dsResult = new DataSet();
            DataRow drTemp = null;
            DataColumn dcTemp = null;
            SAPImports comImports = null;

            try
            {
                //RETURN_STATUS 테이블 컬럼
                String szTableName;

                // RETURN_STATUS IS정보 처리
                szTableName = "@SAP_IMPORTS";
                dsResult.Tables.Add(szTableName);

                // 칼럼 세팅
                comImports = new SAPImports(sapFunction.GetImports());
                String szColumnName;

                int ncount = comImports.Count;
                // Same 1-based loop as in ToDataSet: indices run from 1 through Count.
                for (int i = 1; i <= ncount; i++)
                {
                    szColumnName = GetProperty(comImports[i], "Name").ToString().Trim();
                    dcTemp = new DataColumn();
                    dcTemp.ColumnName = szColumnName;
                    dcTemp.AllowDBNull = true;
                    dcTemp.DefaultValue = "";
                    dsResult.Tables[szTableName].Columns.Add(dcTemp);
                }

                // 행 세팅
                drTemp = dsResult.Tables[szTableName].NewRow();

                for (int i = 1; i <= ncount; i++)
                {
                    szColumnName = GetProperty(comImports[i], "Name").ToString().Trim();
                    drTemp[szColumnName] = GetProperty(comImports[i], "Value");
                }

                dsResult.Tables[szTableName].Rows.Add(drTemp);

            }
            catch (Exception ex)
            {
                throw new Exception("SAPBase->ToDataSet2 처리 오류.\n\n" + ex);
            }
            return dsResult;
        }
    }

    /// <summary>
    /// SAP 테이블 클래스
    /// </summary>
    public class SAPTables : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTables(object instance)
        {
            // A null instance is refused so that every later member can assume _Instance is set.
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTables 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 열거자 반환 함수
        /// </summary>
        /// <returns>생성된 열거자</returns>
        public IEnumerator GetEnumerator()
        {
            // The wrapped object must implement IEnumerable; otherwise this cast throws an
            // InvalidCastException that is not wrapped.
            return ((IEnumerable)_Instance).GetEnumerator();
        }

        /// <summary>
        /// 테이블 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 Count
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "Count"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTables->Count 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// 테이블 요소
        /// </summary>
        /// <param name="szTableName">테이블 이름</param>
        /// <returns>테이블 객체</returns>
        public SAPTable this[String szTableName]
        {
            get
            {
                // Lookup goes through the late-bound Item call, so an unknown name fails in the
                // wrapped object rather than returning null here.
                return new SAPTable(CallWithResult(_Instance, "Item", new object[] { szTableName }));
            }
        }

        /// <summary>
        /// 테이블 요소
        /// </summary>
        /// <param name="nTableIndex">테이블 번호</param>
        /// <returns>테이블 객체</returns>
        public SAPTable this[Int32 nTableIndex]
        {
            get
            {
                return new SAPTable(CallWithResult(_Instance, "Item", new object[] { nTableIndex }));
            }
        }

        /// <summary>
        /// 테이블 포함 여부 확인
        /// </summary>
        /// <param name="szTableName">테이블 이름</param>
        /// <returns>포함 여부</returns>
        public bool Contains(String szTableName)
        {
            // Returns false only when Item yields null; if Item throws for an unknown name, the
            // exception propagates instead of giving false.
            var obj = CallWithResult(_Instance, "Item", new object[] { szTableName });
            return (obj != null);
        }

    }

    /// <summary>
    /// SAP 테이블 클래스
    /// </summary>
    public class SAPTable : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTable(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTable 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 테이블 해제 함수
        /// </summary>
        public void FreeTable()
        {
            Call(_Instance, "FreeTable");
        }

        /// <summary>
        /// 테이블 행 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 RowCount
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "RowCount"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTable->RowCount 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// SAP 테이블명
        /// </summary>
        /// <exception cref="Exception"></exception>
        public String Name
        {
            get
            {
                try
                {
                    return GetProperty(_Instance, "Name").ToString();
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTable->Name 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// SAP 테이블 필드 행
        /// </summary>
        /// <returns>필드 행</returns>
        public SAPTableRows Rows
        {
            get
            {
                try
                {
                    return new SAPTableRows(GetProperty(_Instance, "Rows"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTable->Rows 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// SAP 테이블 필드 컬럼
        /// </summary>
        /// <returns>필드 컬럼</returns>
        public SAPTableColumns Columns
        {
            get
            {
                try
                {
                    return new SAPTableColumns(GetProperty(_Instance, "Columns"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTable->Columns 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// 테이블 필드 값 가져오기
        /// </summary>
        /// <param name="nRowIndex">행번호</param>
        /// <param name="szColumnName">칼럼명</param>
        /// <returns>칼럼 값</returns>
        public Object this[Int32 nRowIndex, String szColumnName]
        {
            get
            {
                return CallWithResult(_Instance, "Value", new object[] { nRowIndex, szColumnName });
            }
            set
            {
                // The value is passed as the last argument after the row and column, matching the
                // order of the getter's arguments.
                Call(_Instance, "Value", new object[] { nRowIndex, szColumnName, value });
            }
        }

        /// <summary>
        /// 테이블 필드 값 가져오기
        /// </summary>
        /// <param name="nRowIndex">행번호</param>
        /// <param name="nColumnIndex">칼럼번호</param>
        /// <returns>칼럼 값</returns>
        public Object this[Int32 nRowIndex, Int32 nColumnIndex]
        {
            get
            {
                return CallWithResult(_Instance, "Value", new object[] { nRowIndex, nColumnIndex });
            }
            set
            {
                Call(_Instance, "Value", new object[] { nRowIndex, nColumnIndex, value });
            }
        }

    }

    /// <summary>
    /// SAP 테이블 행(Rows) 클래스
    /// </summary>
    public class SAPTableRows : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTableRows(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTableRows 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 열거자 반환 함수
        /// </summary>
        /// <returns>생성된 열거자</returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_Instance).GetEnumerator();
        }

        /// <summary>
        /// 테이블 행(Rows) 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 Count
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "Count"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTableRowss->Count 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// 테이블 행을 추가
        /// </summary>
        /// <returns>테이블 행(Row)</returns>
        /// <exception cref="Exception"></exception>
        public SAPTableRow Add()
        {
            try
            {
                return new SAPTableRow(CallWithResult(_Instance, "Add"));
            }
            catch (Exception ex)
            {
                throw new Exception("SAPTableRows->Add 처리 오류.\n\n" + ex);
            }
        }
    }

    /// <summary>
    /// SAP 테이블 행(Row) 클래스
    /// </summary>
    public class SAPTableRow : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTableRow(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTableRow 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 테이블 행 가져오기
        /// </summary>
        /// <param name="szColumnName">칼럼명</param>
        /// <returns>칼럼 값</returns>
        public Object this[String szColumnName]
        {
            get
            {
                return CallWithResult(_Instance, "Value", new object[] { szColumnName });
            }
        }

        /// <summary>
        /// 테이블 행 가져오기
        /// </summary>
        /// <param name="nColumnIndex">칼럼번호</param>
        /// <returns>칼럼 값</returns>
        public Object this[Int32 nColumnIndex]
        {
            get
            {
                return CallWithResult(_Instance, "Value", new object[] { nColumnIndex });
            }
        }
    }

    /// <summary>
    /// SAP 테이블 컬럼(Columns) 클래스
    /// </summary>
    public class SAPTableColumns : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTableColumns(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTableColumns 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 열거자 반환 함수
        /// </summary>
        /// <returns>생성된 열거자</returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_Instance).GetEnumerator();
        }

        /// <summary>
        /// 테이블 컬럼(Columns) 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 Count
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "Count"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTableColumns->Count 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// 테이블 컬럼을 추가
        /// </summary>
        /// <returns>테이블 컬럼(Column)</returns>
        /// <exception cref="Exception"></exception>
        public SAPTableColumn Add()
        {
            try
            {
                return new SAPTableColumn(CallWithResult(_Instance, "Add"));
            }
            catch (Exception ex)
            {
                throw new Exception("SAPTableColumns->Add 처리 오류.\n\n" + ex);
            }
        }

        /// <summary>
        /// SAP 테이블 컬럼 요소
        /// </summary>
        /// <param name="szColumnName">칼럼명</param>
        /// <returns>테이블 컬럼(Column)</returns>
        public Object this[String szColumnName]
        {
            get
            {
                return new SAPTableColumn(CallWithResult(_Instance, "Item", new object[] { szColumnName }));
            }
        }

        /// <summary>
        /// SAP 테이블 컬럼 요소
        /// </summary>
        /// <param name="nColumnIndex">칼럼번호</param>
        /// <returns>테이블 컬럼(Column)</returns>
        public Object this[Int32 nColumnIndex]
        {
            get
            {
                return new SAPTableColumn(CallWithResult(_Instance, "Item", new object[] { nColumnIndex }));
            }
        }
    }

    /// <summary>
    /// SAP 테이블 컬럼(Column) 클래스
    /// </summary>
    public class SAPTableColumn : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPTableColumn(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPTableColumn 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// SAP 테이블 필드 이름
        /// </summary>
        /// <exception cref="Exception"></exception>
        public String Name
        {
            get
            {
                try
                {
                    return GetProperty(_Instance, "Name").ToString();
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPTableColumn->Name 처리 오류.\n\n" + ex);
                }
            }
        }

    }

    /// <summary>
    /// SAP Exports 클래스
    /// </summary>
    public class SAPExports : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPExports(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPExports 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 열거자 반환 함수
        /// </summary>
        /// <returns>생성된 열거자</returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_Instance).GetEnumerator();
        }

        /// <summary>
        /// Exports 필드 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 Count
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "Count"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPExports->Count 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// Exports 필드 값 가져오기
        /// </summary>
        /// <param name="szName">칼럼명</param>
        /// <returns>컬럼 값</returns>
        public Object this[String szName]
        {
            get
            {
                return CallWithResult(_Instance, "Item", new object[] { szName });
            }
            set
            {
                // The setter calls Item with the name followed by the value, not through a
                // property set.
                Call(_Instance, "Item", new object[] { szName, value });
            }
        }

        /// <summary>
        /// Exports 필드 값 가져오기
        /// </summary>
        /// <param name="nIndex">인덱스 번호</param>
        /// <returns>컬럼 값</returns>
        public Object this[Int32 nIndex]
        {
            get
            {
                return CallWithResult(_Instance, "Item", new object[] { nIndex });
            }
            set
            {
                Call(_Instance, "Item", new object[] { nIndex, value });
            }
        }
    }

    /// <summary>
    /// SAP Imports 클래스
    /// </summary>
    public class SAPImports : SAPBase
    {
        /// <summary>
        /// 인스턴스 변수
        /// </summary>
        private object _Instance = null;

        /// <summary>
        /// 생성자 함수
        /// </summary>
        /// <param name="instance">생성된 인스턴스</param>        
        /// <exception cref="Exception"></exception>
        public SAPImports(object instance)
        {
            try
            {
                if (instance == null) throw new Exception("인스턴스가 생성되어 있지 않습니다.");
                _Instance = instance;
            }
            catch (Exception ex)
            {
                _Instance = null;
                throw new Exception("SAPImports 객체를 생성할 수 없습니다.\n\n" + ex);
            }
        }

        /// <summary>
        /// 열거자 반환 함수
        /// </summary>
        /// <returns>생성된 열거자</returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_Instance).GetEnumerator();
        }

        /// <summary>
        /// Imports 필드 수
        /// </summary>
        /// <exception cref="Exception"></exception>
        public Int32 Count
        {
            get
            {
                try
                {
                    return Convert.ToInt32(GetProperty(_Instance, "Count"));
                }
                catch (Exception ex)
                {
                    throw new Exception("SAPImports->Count 처리 오류.\n\n" + ex);
                }
            }
        }

        /// <summary>
        /// Imports 필드 값 가져오기
        /// </summary>
        /// <param name="szName">필드 이름</param>
        /// <returns>필드 값</returns>
        public Object this[String szName]
        {
            get
            {
                return CallWithResult(_Instance, "Item", new object[] { szName });
            }
            set { Call(_Instance, "Item", new object[] { szName, value }); }
        }

        /// <summary>
        /// Imports 필드 값 가져오기
        /// </summary>
        /// <param name="nIndex">인덱스 번호</param>
        /// <returns>필드 값</returns>
        public Object this[Int32 nIndex]
        {
            get
            {
                return CallWithResult(_Instance, "Item", new object[] { nIndex });
            }
            set { Call(_Instance, "Item", new object[] { nIndex, value }); }
        }
    }
}
