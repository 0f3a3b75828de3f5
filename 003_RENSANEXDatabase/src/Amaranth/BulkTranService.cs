/*
 * Client for the bulk-transfer endpoints, which AmaranthManager uses for all four transfer service
 * names. Only SELECT and UPDATE are mapped, both as POST. Update runs the base RequestUpdateApi,
 * while insert and delete throw without calling the API. RequestSelectApi copies filter values
 * from the dictionary into a request model and posts it as JSON through Invoke. It rejects any
 * reply whose body code is not 0 and returns the data with string columns.
 */
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class BulkTranService : AmaranthService
    {

        public BulkTranService(string baseUrl, string token, string hash) : base(baseUrl, token, hash)
        {
            _headerInfoMap = new Dictionary<string, HeaderInfo>()
            {
                { "SELECT", new HeaderInfo("/system/cmsCommon/00a01006", "POST") }, // 대량이체내역 취득
                { "UPDATE", new HeaderInfo("/system/cmsCommon/00a03006", "POST") }, // 대량이체 처리자정보 갱신
            };
        }

        /// <summary>
        /// Json.NET serializes the private ebankCd because it carries JsonProperty, so every
        /// request includes it. Fields left null are omitted. The regNb field goes out under the
        /// name divRegNb, while the dictionary key stays regNb.
        /// </summary>
        private class SelectRequestModel
        {
            [JsonProperty("ebankCd", NullValueHandling = NullValueHandling.Ignore)]
            private string ebankCd = "088";
            // 사업자번호
            [JsonProperty("divRegNb", NullValueHandling = NullValueHandling.Ignore)]
            public string regNb;
            [JsonProperty("fromIssDt", NullValueHandling = NullValueHandling.Ignore)]
            public string fromIssDt;
            [JsonProperty("toIssDt", NullValueHandling = NullValueHandling.Ignore)]
            public string toIssDt;

            // 급여전용(900), 구매대금(100), 집금자동이체(200)
            [JsonProperty("dataFg", NullValueHandling = NullValueHandling.Ignore)]
            public string dataFg;
            [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
            public string page;
            [JsonProperty("pageRowCount", NullValueHandling = NullValueHandling.Ignore)]
            public string pageRowCount;
            [JsonProperty("tranFg", NullValueHandling = NullValueHandling.Ignore)]
            public string tranFg;
        }

        public override DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["SELECT"];
            SelectRequestModel reqModel = new SelectRequestModel();

            reqModel.regNb = GetDictionaryValue(param, "regNb");
            reqModel.fromIssDt = GetDictionaryValue(param, "fromIssDt");
            reqModel.toIssDt = GetDictionaryValue(param, "toIssDt");
            reqModel.dataFg = GetDictionaryValue(param, "dataFg");
            reqModel.page = GetDictionaryValue(param, "page");
            reqModel.pageRowCount = GetDictionaryValue(param, "pageRowCount");

            // tranFg is set only when it is non-empty, so an empty string is dropped; the other
            // keys are sent even when they hold empty strings.
            if (!string.IsNullOrEmpty(GetDictionaryValue(param, "tranFg")))
            {
                reqModel.tranFg = GetDictionaryValue(param, "tranFg");
            }

            string parameters = string.Empty;
            if (headerInfo.Method == "GET")
            {
                parameters = "";
            }
            else
            {
                parameters = JsonConvert.SerializeObject(reqModel, Formatting.None);
            }

            var response_json = Invoke(headerInfo.Method, headerInfo.Uri, parameters, out log);

            var resModel = JsonConvert.DeserializeObject<AmaranthModel.Response>(response_json);

            // A body code other than 0, or no body, is the server's error.
            if (resModel?.code != 0)
            {
                // Status 200 is passed because Invoke has already thrown for any other status;
                // -999 is used as the code when the reply has no body.
                throw new AmaranthException(200, null, resModel?.code ?? -999, resModel?.msg);
            }

            // Non-nullable column 'RESULT' with no default value
            // > NOT NULL 조건잘 경우 오류 발생하므로 데이터타입 강제 변경
            DataTable dt = ConvertDataColumnStringType(resModel.data);

            return dt;
        }
        /// <summary>
        /// Throws a plain Exception without sending any request; AmaranthManager's Insert lands
        /// here for the bulk-transfer names.
        /// </summary>
        public override DataTable RequestInsertApi(DataTable dtData, out AmaranthLog log)
        {
            throw new Exception("더존아마란스10은 대량이체 데이터 등록 기능을 지원하지 않습니다.");
        }

        public override DataTable RequestDeleteApi(DataTable dtData, out AmaranthLog log)
        {
            throw new Exception("더존아마란스10은 대량이체 데이터 삭제 기능을 지원하지 않습니다.");
        }
    }
}
