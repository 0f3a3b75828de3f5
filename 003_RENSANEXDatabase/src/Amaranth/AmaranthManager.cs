/*
 * Entry point that keeps the connection settings and the session hash and token. It picks the
 * AmaranthService subclass for a service name and forwards select, insert, update and delete calls
 * to it. A session must exist before those calls: either run CreateHashNToken, which logs in and
 * stores the new token and hash, or pass a saved hash and token to the six-argument constructor.
 * Each call builds a new service object from the current fields, so a later CreateHashNToken
 * affects only the calls made after it. Every call hands back an AmaranthLog describing the HTTP
 * exchange.
 */
using RENSANEX.Database.Amaranth;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class AmaranthManager
    {
        /// <summary>
        /// Service names accepted by GetAmaranthService; any other name makes it throw.
        /// </summary>
        public static class ApiService
        {
            /// <summary>
            /// 계좌거래내역
            /// </summary>
            public const string 계좌거래내역 = "DZA_ACCT_TR_DD";
            /// <summary>
            /// 집금결과거래내역
            /// </summary>
            public const string 집금결과거래내역 = "DZA_SWEEP_EXEC_DTL";

            /// <summary>
            /// 자금이체등록
            /// </summary>
            public const string 자금이체등록 = "DZA_BULK_TRAN";
            
            /// <summary>
            /// 자금이체처리결과
            /// </summary>
            public const string 자금이체처리결과 = "DZA_BULK_TRAN_RESULT";

            /// <summary>
            /// 가상계좌거래내역
            /// </summary>
            public const string 가상계좌거래내역 = "DZA_ACCT_V_TR";

            /// <summary>
            /// 카드승인내역
            /// </summary>
            public const string 카드승인내역 = "DZA_CARD_APPR";

            /// <summary>
            /// 카드청구내역
            /// </summary>
            public const string 카드청구내역 = "DZA_CARD_BILL";

            /// <summary>
            /// 자금이체등록(급여전용)
            /// </summary>
            public const string 자금이체등록_급여 = "DZA_BULK_TRAN_PAY";

            /// <summary>
            /// 자금이체처리결과(급여전용)
            /// </summary>
            public const string 자금이체처리결과_급여 = "DZA_BULK_TRAN_RESULT_PAY";
        }

        /// <summary>
        /// Null until CreateHashNToken succeeds or the six-argument constructor supplies it. A
        /// caller can save Hash and Token and reuse them later.
        /// </summary>
        public string Hash
        {
            get { return _hash; }
        }

        public string Token
        {
            get { return _token; }
        }

        // API URL
        private string _baseUrl = null;
        private string _groupSeq = null;
        private string _id = null;
        private string _password = null;

        private string _hash = null;
        private string _token = null;

        /// <summary>
        /// Leaves every setting null, and no member here sets the connection settings afterwards.
        /// </summary>
        public AmaranthManager()
        {

        }

        /// <summary>
        /// No session yet: call CreateHashNToken before Select, Insert, Update or Delete.
        /// </summary>
        public AmaranthManager(string baseUrl, string groupSeq, string id, string password)
        {
            _baseUrl = baseUrl;
            _groupSeq = groupSeq;
            _id = id;
            _password = password;
        }
        
        /// <summary>
        /// Reuses a session obtained earlier and skips the login.
        /// </summary>
        public AmaranthManager(string baseUrl, string groupSeq, string id, string password, string hash, string token)
        {
            _baseUrl = baseUrl;
            _groupSeq = groupSeq;
            _id = id;
            _password = password;
            _hash = hash;
            _token = token;
        }

        /// <summary>
        /// Maps a name to a service built with the given URL, token and hash. The four
        /// bulk-transfer names, payroll ones included, all get BulkTranService, so they reach the
        /// same endpoints. An unknown name throws an Exception that quotes it.
        /// </summary>
        private AmaranthService GetAmaranthService(string serviceName, string baseUrl, string token, string hash)
        {
            AmaranthService service = null;
            switch (serviceName)
            {
                case AmaranthManager.ApiService.계좌거래내역:
                    service = new TranAcctService(baseUrl, token, hash);
                    break;
                case AmaranthManager.ApiService.집금결과거래내역:
                    service = new SweepExecService(baseUrl, token, hash);
                    break;

                case AmaranthManager.ApiService.자금이체등록:
                case AmaranthManager.ApiService.자금이체처리결과:
                case AmaranthManager.ApiService.자금이체등록_급여:
                case AmaranthManager.ApiService.자금이체처리결과_급여:
                    service = new BulkTranService(baseUrl, token, hash);
                    break;

                case AmaranthManager.ApiService.가상계좌거래내역:
                    service = new TranAcctVService(baseUrl, token, hash);
                    break;

                case AmaranthManager.ApiService.카드승인내역:
                    service = new CardApprService(baseUrl, token, hash);
                    break;

                case AmaranthManager.ApiService.카드청구내역:
                    service = new CardBillService(baseUrl, token, hash);
                    break;

                default:
                    throw new Exception(string.Format("더존아마란스10 ERP에 정의되지 않은 서비스입니다.\r\n연동테이블명을 확인해 주세요.({0})", serviceName));
            }

            return service;
        }

        /// <summary>
        /// Runs the two-step login in CreateSession and stores authToken and hashKey in the fields
        /// used by later calls. If CreateSession throws, the old token and hash stay. The returned
        /// log describes only the login request, since CreateSession reuses its out parameter for
        /// both steps.
        /// </summary>
        public Dictionary<string, string> CreateHashNToken(out AmaranthLog log)
        {
            Dictionary<string, string> ret = AmaranthService.CreateSession(_baseUrl, _groupSeq, _id, _password, out log);

            _token = ret["authToken"];
            _hash = ret["hashKey"];
            return ret;
        }

        /// <summary>
        /// The keys expected in odParams depend on the service. In BulkTranService and
        /// CardApprService a missing key becomes null and is left out of the JSON body.
        /// </summary>
        public DataTable Select(string serviceName, Dictionary<string, string> odParams, out AmaranthLog log)
        {
            AmaranthService service = GetAmaranthService(serviceName, _baseUrl, _token, _hash);
            return service.RequestSelectApi(odParams, out log);
        } // End of Select();

        /// <summary>
        /// Goes to the service's RequestInsertApi; BulkTranService throws there instead of calling
        /// the API.
        /// </summary>
        public DataTable Insert(string serviceName, DataTable dtData, out AmaranthLog log)
        {
            AmaranthService service = GetAmaranthService(serviceName, _baseUrl, _token, _hash);
            return service.RequestInsertApi(dtData, out log);
        }

        public DataTable Delete(string serviceName, DataTable dtData, out AmaranthLog log)
        {
            AmaranthService service = GetAmaranthService(serviceName, _baseUrl, _token, _hash);
            return service.RequestDeleteApi(dtData, out log);
        }

        public DataTable Update(string serviceName, DataTable dtData, out AmaranthLog log)
        {
            AmaranthService service = GetAmaranthService(serviceName, _baseUrl, _token, _hash);
            return service.RequestUpdateApi(dtData, out log);
        }

    } // End of class AmaranthManager
}
