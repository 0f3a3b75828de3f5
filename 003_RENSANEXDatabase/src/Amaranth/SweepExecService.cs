/*
 * Queries this service's SELECT endpoint on the remote API with a bank-date range, the outBankCd
 * and outBaNbs filters and paging, and returns the result as a DataTable. The constructor sets the
 * inherited endpoint map. RequestSelectApi builds and serializes the request model and sends it
 * through the base Invoke. It then rejects any nonzero result code with an AmaranthException and
 * converts the returned table through ConvertDataColumnStringType.
 */
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class SweepExecService : AmaranthService
    {
        public SweepExecService(string baseUrl, string token, string hash) : base(baseUrl, token, hash)
        {
            // These paths differ from the sibling services only in their last digit, and
            // RequestSelectApi reads just the SELECT entry.
            _headerInfoMap = new Dictionary<string, HeaderInfo>() {
                { "SELECT" , new HeaderInfo("/system/cmsCommon/00a00002", "POST") },
                { "INSERT" , new HeaderInfo("/system/cmsCommon/00a01002", "POST") },
                { "UPDATE" , new HeaderInfo("/system/cmsCommon/00a02002", "POST") },
                { "DELETE" , new HeaderInfo("/system/cmsCommon/00a03002", "POST") }
            };
        }

        public override DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["SELECT"];

            SelectRequestModel model = new SelectRequestModel();
            // The C# fields are named fromDate and toDate, but JsonProperty writes them back under
            // the same bankDtFrom and bankDtTo keys read from the dictionary.
            model.fromDate = GetDictionaryValue(param, "bankDtFrom");
            model.toDate = GetDictionaryValue(param, "bankDtTo");
            model.outBankCd = GetDictionaryValue(param, "outBankCd");
            model.outBaNbs = GetDictionaryValue(param, "outBaNbs");
            model.page = GetDictionaryValue(param, "page");
            model.pageRowCount = GetDictionaryValue(param, "pageRowCount");

            string jsonString = string.Empty;
            // With every entry here set to POST, the model is always serialized; any null field is
            // left out of the JSON.
            if (headerInfo.Method == "GET")
            {
                jsonString = "";
            }
            else
            {
                jsonString = JsonConvert.SerializeObject(model, Formatting.None);
            }

            string str = Invoke(headerInfo.Method, headerInfo.Uri, jsonString, out log);

            AmaranthModel.Response response = JsonConvert.DeserializeObject<AmaranthModel.Response>(str);
            // A null response takes this branch too, with the code -999 (no ERP response code).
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

            [JsonProperty("outBankCd", NullValueHandling = NullValueHandling.Ignore)]
            public string outBankCd;

            [JsonProperty("outBaNbs", NullValueHandling = NullValueHandling.Ignore)]
            public string outBaNbs;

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
