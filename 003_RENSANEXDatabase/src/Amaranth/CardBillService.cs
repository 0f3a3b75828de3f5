/*
 * Queries a remote ERP API over a POST to a fixed path for records filtered by the month, card and
 * bank-date values in the caller's dictionary, with paging, and returns them as a DataTable. The
 * constructor fills the inherited _headerInfoMap with one path per operation, which must happen
 * before any request. RequestSelectApi looks up the SELECT entry, copies the caller's string
 * parameters into a request model, serializes it to JSON and sends it through the base Invoke. It
 * then unpacks the JSON envelope, turns a nonzero result code into an AmaranthException and
 * otherwise passes the table through the base ConvertDataColumnStringType.
 */
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;

namespace RENSANEX.Database.Amaranth
{
    public class CardBillService : AmaranthService
    {
        public CardBillService(string baseUrl, string token, string hash) : base(baseUrl, token, hash)
        {
            // Only the SELECT key is read in this class, and RequestSelectApi indexes it directly,
            // so removing that entry makes the lookup throw KeyNotFoundException.
            _headerInfoMap = new Dictionary<string, HeaderInfo>() {
                { "SELECT" , new HeaderInfo("/system/cmsCommon/00a00004", "POST") },
                { "INSERT" , new HeaderInfo("/system/cmsCommon/00a01004", "POST") },
                { "UPDATE" , new HeaderInfo("/system/cmsCommon/00a02004", "POST") },
                { "DELETE" , new HeaderInfo("/system/cmsCommon/00a03004", "POST") }
            };
        }

        public override DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["SELECT"];

            SelectRequestModel model = new SelectRequestModel();
            // Each field left null is dropped from the JSON body by NullValueHandling.Ignore, so
            // the server sees only the filters actually set.
            model.demandYmFrom = GetDictionaryValue(param, "demandYmFrom");
            model.demandYmTo = GetDictionaryValue(param, "demandYmTo");
            model.cardNbs = GetDictionaryValue(param, "cardNbs");
            model.bankDtFrom = GetDictionaryValue(param, "bankDtFrom");
            model.bankDtTo = GetDictionaryValue(param, "bankDtTo");
            model.page = GetDictionaryValue(param, "page");
            model.pageRowCount = GetDictionaryValue(param, "pageRowCount");

            string jsonString = string.Empty;
            // Every entry in this map uses POST, so the model is always serialized here; a GET
            // entry would send an empty body instead.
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
            // A null response also takes this branch, since null is not equal to 0, and is
            // reported with the code -999 (no ERP response code).
            if (response?.code != 0)
            {
                throw new AmaranthException(200, null, response?.code ?? -999, response?.msg);
            }

            var dataTable = ConvertDataColumnStringType(response.data);
            return dataTable;
        }

        class SelectRequestModel
        {
            [JsonProperty("demandYmFrom", NullValueHandling = NullValueHandling.Ignore)]
            public string demandYmFrom;

            [JsonProperty("demandYmTo", NullValueHandling = NullValueHandling.Ignore)]
            public string demandYmTo;

            [JsonProperty("cardNbs", NullValueHandling = NullValueHandling.Ignore)]
            public string cardNbs;

            [JsonProperty("bankDtFrom", NullValueHandling = NullValueHandling.Ignore)]
            public string bankDtFrom;

            [JsonProperty("bankDtTo", NullValueHandling = NullValueHandling.Ignore)]
            public string bankDtTo;

            [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
            public string page;

            [JsonProperty("pageRowCount", NullValueHandling = NullValueHandling.Ignore)]
            public string pageRowCount;

            /// <summary>
            /// This field is private but still serializes because it carries JsonProperty, so every
            /// request includes ebankCd with this fixed value.
            /// </summary>
            [JsonProperty("ebankCd", NullValueHandling = NullValueHandling.Ignore)]
            private string ebankCd = "088";
        }
    }
}
