/*
 * Client for card approval records. All four operations are mapped to POST endpoints, so insert,
 * update and delete run the base AmaranthService flow with the given table. RequestSelectApi reads
 * the date range, card numbers and paging values from the dictionary under the same names the JSON
 * uses. It posts them through Invoke, throws an AmaranthException unless the body code is 0, and
 * returns the data with every column as string.
 */
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class CardApprService : AmaranthService
    {

        public CardApprService(string baseUrl, string token, string hash) : base(baseUrl, token, hash)
        {
            _headerInfoMap = new Dictionary<string, HeaderInfo>()
            {
                { "SELECT", new HeaderInfo("/system/cmsCommon/00a00003", "POST") }, // 카드승인내역
                { "INSERT", new HeaderInfo("/system/cmsCommon/00a01003", "POST") }, // 카드승인내역
                { "UPDATE", new HeaderInfo("/system/cmsCommon/00a02003", "POST") }, // 카드승인내역
                { "DELETE", new HeaderInfo("/system/cmsCommon/00a03003", "POST") }, // 카드승인내역
            };
        }

        /// <summary>
        /// ebankCd is private but still serialized because of JsonProperty, and it is sent on every
        /// request; the other fields are omitted when null. fromDate and toDate go out as
        /// bankDtFrom and bankDtTo.
        /// </summary>
        private class SelectRequestModel
        {
            [JsonProperty("ebankCd", NullValueHandling = NullValueHandling.Ignore)]
            private string ebankCd = "088";
            [JsonProperty("bankDtFrom", NullValueHandling = NullValueHandling.Ignore)]
            public string fromDate;
            [JsonProperty("bankDtTo", NullValueHandling = NullValueHandling.Ignore)]
            public string toDate;
            [JsonProperty("cardNbs", NullValueHandling = NullValueHandling.Ignore)]
            public string cardNbs;
            [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
            public string page;
            [JsonProperty("pageRowCount", NullValueHandling = NullValueHandling.Ignore)]
            public string pageRowCount;
        }

        public override DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["SELECT"];
            SelectRequestModel reqModel = new SelectRequestModel();

            reqModel.fromDate = GetDictionaryValue(param, "bankDtFrom");
            reqModel.toDate = GetDictionaryValue(param, "bankDtTo");
            reqModel.cardNbs = GetDictionaryValue(param, "cardNbs");
            reqModel.page = GetDictionaryValue(param, "page");
            reqModel.pageRowCount = GetDictionaryValue(param, "pageRowCount");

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

            // A missing body also fails here, since a null resModel makes the comparison true; its
            // code is then reported as -999.
            if (resModel?.code != 0)
            {
                throw new AmaranthException(200, null, resModel?.code ?? -999, resModel?.msg);
            }

            // Non-nullable column 'RESULT' with no default value
            // > NOT NULL 조건잘 경우 오류 발생하므로 데이터타입 강제 변경
            DataTable dt = ConvertDataColumnStringType(resModel.data);

            return dt;
        } // End of RequestSelectApi();
    }
}
