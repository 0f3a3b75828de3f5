/*
 * Queries this service's SELECT endpoint on the remote API with a bank-date range, the bankCd,
 * virBaNbs and baNbs filters and paging, and returns the result as a DataTable. The constructor
 * sets the inherited endpoint map. RequestSelectApi fills and serializes the request model and
 * posts it through the base Invoke. It then throws an AmaranthException for any nonzero result
 * code and otherwise converts the returned table with ConvertDataColumnStringType.
 */
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class TranAcctVService : AmaranthService
    {
        public TranAcctVService(string baseUrl, string token, string hash) : base(baseUrl, token, hash)
        {
            // RequestSelectApi reads only the SELECT path, and a missing key would throw
            // KeyNotFoundException at that lookup.
            _headerInfoMap = new Dictionary<string, HeaderInfo>() {
                { "SELECT" , new HeaderInfo("/system/cmsCommon/00a00005", "POST") },
                { "INSERT" , new HeaderInfo("/system/cmsCommon/00a01005", "POST") },
                { "UPDATE" , new HeaderInfo("/system/cmsCommon/00a02005", "POST") },
                { "DELETE" , new HeaderInfo("/system/cmsCommon/00a03005", "POST") }
            };
        }

        public override DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["SELECT"];

            SelectRequestModel model = new SelectRequestModel();
            // The fields fromDate and toDate go out under the same bankDtFrom and bankDtTo keys
            // they are read from, through JsonProperty.
            model.fromDate = GetDictionaryValue(param, "bankDtFrom");
            model.toDate = GetDictionaryValue(param, "bankDtTo");
            model.bankCd = GetDictionaryValue(param, "bankCd");
            // virBaNbs and baNbs are separate keys, each copied from the dictionary key of the
            // same name.
            model.virBaNbs = GetDictionaryValue(param, "virBaNbs");
            model.baNbs = GetDictionaryValue(param, "baNbs");
            model.page = GetDictionaryValue(param, "page");
            model.pageRowCount = GetDictionaryValue(param, "pageRowCount");

            string jsonString = string.Empty;
            if (headerInfo.Method == "GET")
            {
                jsonString = "";
            }
            else
            {
                // Every map entry is POST, so this branch always runs here, and null fields are
                // dropped from the JSON by NullValueHandling.Ignore.
                jsonString = JsonConvert.SerializeObject(model, Formatting.None);
            }

            string str = Invoke(headerInfo.Method, headerInfo.Uri, jsonString, out log);

            AmaranthModel.Response response = JsonConvert.DeserializeObject<AmaranthModel.Response>(str);
            // A null response takes this branch as well, with the code -999 (no ERP response code).
            if (response?.code != 0)
            {
                throw new AmaranthException(200, null, response?.code ?? -999, response?.msg);
            }

            var dataTable = ConvertDataColumnStringType(response.data);
            return dataTable;
        }

        class SelectRequestModel
        {
            [JsonProperty("bankDtFrom", NullValueHandling = NullValueHandling.Ignore)]
            public string fromDate;

            [JsonProperty("bankDtTo", NullValueHandling = NullValueHandling.Ignore)]
            public string toDate;

            [JsonProperty("bankCd", NullValueHandling = NullValueHandling.Ignore)]
            public string bankCd;

            [JsonProperty("virBaNbs", NullValueHandling = NullValueHandling.Ignore)]
            public string virBaNbs;

            [JsonProperty("baNbs", NullValueHandling = NullValueHandling.Ignore)]
            public string baNbs;

            [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
            public string page;

            [JsonProperty("pageRowCount", NullValueHandling = NullValueHandling.Ignore)]
            public string pageRowCount;

            /// <summary>
            /// This field is serialized although private because of JsonProperty, so each request
            /// carries ebankCd with this fixed value.
            /// </summary>
            [JsonProperty("ebankCd", NullValueHandling = NullValueHandling.Ignore)]
            private string ebankCd = "088";
        }
    }
}
