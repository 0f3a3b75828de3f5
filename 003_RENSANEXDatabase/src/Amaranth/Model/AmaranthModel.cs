/*
 * Defines the JSON shapes exchanged with the ERP API: the common result envelope that the select
 * services deserialize and check, a login request and its session response, a token exchange, and
 * a holder for client address and application name.
 */
using Newtonsoft.Json;
using System.Data;

namespace RENSANEX.Database.Amaranth.Model
{
    public class AmaranthModel
    {
        public class Request
        {
            [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
            public DataTable data;
        }

        public class Response
        {
            /// <summary>
            /// An int cannot be null, so a response missing resultCode deserializes with code 0,
            /// which the select services accept as success.
            /// </summary>
            [JsonProperty("resultCode", NullValueHandling = NullValueHandling.Ignore)]
            public int code;

            [JsonProperty("resultMsg", NullValueHandling = NullValueHandling.Ignore)]
            public string msg;

            /// <summary>
            /// Json.NET's DataTableConverter reads resultData as an array of row objects.
            /// </summary>
            [JsonProperty("resultData", NullValueHandling = NullValueHandling.Ignore)]
            public DataTable data;
        }
    }

    public class LoginModel
    {
        public class Request
        {
            /// <summary>
            /// These fields have no JsonProperty attributes, so they serialize under their C# names
            /// exactly as spelled.
            /// </summary>
            public string transactionId;
            public string token;
            public string curDate;

            public string id;
            public string password;
            public string groupSeq;
        }

        public class Response
        {
            [JsonProperty("resultCode", NullValueHandling = NullValueHandling.Ignore)]
            public int code;

            [JsonProperty("resultMsg", NullValueHandling = NullValueHandling.Ignore)]
            public string msg;

            [JsonProperty("resultData")]
            public Data data;

            public class Data
            {
                [JsonProperty("sessionInfo")]
                public SessionInfo sessionInfo;

                public class SessionInfo
                {
                    [JsonProperty("auth_a_token")]
                    public string token;

                    [JsonProperty("hash_key")]
                    public string hash;

                    [JsonProperty("erpUserInfo")]
                    public ErpUserInfo userInfo;

                    public class ErpUserInfo
                    {
                        [JsonProperty("companyCode")]
                        public string companyCode;

                        [JsonProperty("companyName")]
                        public string companyName;

                        [JsonProperty("userCode")]
                        public string userCode;

                        [JsonProperty("userName")]
                        public string userName;
                    }
                }
            }
        }

        /// <summary>
        /// These login result values differ from the 0 that the select services require in
        /// AmaranthModel.Response.code, so the two checks must not be mixed.
        /// </summary>
        public static class ResponseCode
        {
            public const int 성공 = 200;
            public const int 아이디_패스워드불일치 = 1001;
        }
    }

    public class UncertModel
    {
        public class Request
        {
            public string transactionId;
        }

        public class Response
        {
            [JsonProperty("cur_date")]
            public string curDate;

            [JsonProperty("token")]
            public string token;

            /// <summary>
            /// The key is lowercase resultdata here, unlike resultData in the other responses;
            /// Json.NET also matches keys case-insensitively when it reads.
            /// </summary>
            [JsonProperty("resultdata")]
            public string resultData;
        }
    }

    public class UserInfoModel
    {
        /// <summary>
        /// Both an IPAddress and a string form are kept, and nothing here keeps them in step.
        /// </summary>
        public System.Net.IPAddress IPAddress;
        public string IP;
        public string ApplicationName;
    }
}
