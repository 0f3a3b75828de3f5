/*
 * Base client for the Amaranth 10 HTTP API. The static CreateSession runs the login handshake:
 * RequestCertificate gets a temporary token and server date for a fresh transaction id, then
 * RequestLogin signs those values, posts the credentials and returns the session token and hash.
 * Instance calls go through Invoke, which adds headers that GetAuthHeaders signs with that token
 * and hash. Each subclass fills _headerInfoMap with SELECT, INSERT, UPDATE or DELETE entries
 * naming a path and HTTP verb, and implements RequestSelectApi. The base insert, update and delete
 * wrap the given DataTable, send it and return the reply's data with every column retyped to
 * string.
 */
using RENSANEX.Common.Utility;
using RENSANEX.Database.Amaranth.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace RENSANEX.Database.Amaranth
{
    public abstract class AmaranthService
    {
        /// <summary>
        /// Path relative to the base URL, and the HTTP verb, of one endpoint; read-only after
        /// construction.
        /// </summary>
        protected class HeaderInfo
        {
            private string uri;
            public string Uri
            {
                get
                {
                    return uri;
                }
            }

            private string method;
            public string Method
            {
                get
                {
                    return method;
                }
            }

            public HeaderInfo(string uri, string method)
            {
                this.uri = uri;
                this.method = method;
            } // End of .ctor
        }

        protected static class Method
        {
            public const string GET = "GET";
            public const string POST = "POST";
            public const string DELETE = "DELETE";
            public const string PUT = "PUT";
        }

        /// <summary>
        /// Filled by each subclass constructor and keyed by operation name. An operation with no
        /// entry makes the matching request method throw KeyNotFoundException.
        /// </summary>
        protected Dictionary<string, HeaderInfo> _headerInfoMap;
        protected string _baseUrl;
        /// <summary>
        /// _token is sent as the bearer token and is part of the signed string; _hash is the HMAC
        /// key in GetAuthHeaders.
        /// </summary>
        protected string _token;
        protected string _hash;

        public abstract DataTable RequestSelectApi(Dictionary<string, string> param, out AmaranthLog log);
    
        protected AmaranthService(string baseUrl, string token, string hash)
        {
            _baseUrl = baseUrl;
            _token = token;
            _hash = hash;
        }

        /// <summary>
        /// Makes two requests in order, the token fetch and then the login, both tied to one
        /// transaction id because the login signature is built from it. Throws when either reply is
        /// missing, when the login body code is not 200 (using the server's message), or when the
        /// reply has no session info. The returned dictionary has the keys hashKey and authToken.
        /// The out log is overwritten by the second request.
        /// </summary>
        public static Dictionary<string, string> CreateSession(string baseUrl, string groupSeq, string id, string password, out AmaranthLog log)
        {
            // 해쉬, 토큰 얻기 위해 비인증으로 요청할 TransactionID를 만든다
            UncertModel.Request tmpUncertReqModel = new UncertModel.Request();
            tmpUncertReqModel.transactionId = GetTransactionId();

            // 비인증 모드 요청
            UncertModel.Response uncertResModel = RequestCertificate(baseUrl, tmpUncertReqModel, out log);
            if (uncertResModel == null)
            {
                throw new Exception("비인증모드 요청 중 오류가 발생하였습니다.");
            }

            LoginModel.Request reqModel = new LoginModel.Request();
            // Must be the same id as the token fetch, because RequestLogin signs the token, date
            // and this id together.
            reqModel.transactionId = tmpUncertReqModel.transactionId;
            reqModel.curDate = uncertResModel.curDate;
            reqModel.token = uncertResModel.token;
            reqModel.groupSeq = groupSeq;
            reqModel.id = id;
            reqModel.password = password;

            LoginModel.Response resModel = RequestLogin(baseUrl, reqModel, out log);

            if (resModel == null)
            {
                throw new Exception("로그인 요청 중 오류가 발생하였습니다.");
            }

            // This is the code in the JSON body; RequestLogin has already required the HTTP status
            // to be 200.
            if (resModel.code != 200)
            {
                throw new Exception(resModel.msg);
            }

            if (resModel.data == null || resModel.data.sessionInfo == null)
            {
                throw new Exception("로그인 요청 중 오류가 발생하였습니다.");
            }

            Dictionary<string, string> ret = new Dictionary<string, string>();

            ret["hashKey"] = resModel.data.sessionInfo.hash;
            ret["authToken"] = resModel.data.sessionInfo.token;

            return ret;
        }

        /// <summary>
        /// Sends the table as the data of an AmaranthModel.Request to the UPDATE endpoint. A GET
        /// endpoint gets no parameters; any other verb gets the compact JSON. Returns the reply's
        /// data with string columns, or null when the reply has no data.
        /// </summary>
        public virtual DataTable RequestUpdateApi(DataTable dtData, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["UPDATE"];
            AmaranthModel.Request reqModel = new AmaranthModel.Request();
            reqModel.data = dtData;

            string parameters = string.Empty;
            if (headerInfo.Method == "GET")
            {
                parameters = "";
            }
            else
            {
                parameters = JsonConvert.SerializeObject(reqModel, Newtonsoft.Json.Formatting.None);
            }

            var response_json = Invoke(headerInfo.Method, headerInfo.Uri, parameters, out log);

            var resModel = JsonConvert.DeserializeObject<AmaranthModel.Response>(response_json);

            // Non-nullable column 'RESULT' with no default value
            // > NOT NULL 조건잘 경우 오류 발생하므로 데이터타입 강제 변경
            DataTable dt = ConvertDataColumnStringType(resModel.data);

            return dt;
        }

        /// <summary>
        /// Same flow as RequestUpdateApi, using the DELETE entry.
        /// </summary>
        public virtual DataTable RequestDeleteApi(DataTable dtData, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["DELETE"];
            AmaranthModel.Request reqModel = new AmaranthModel.Request();
            reqModel.data = dtData;

            string parameters = string.Empty;
            if (headerInfo.Method == "GET")
            {
                parameters = "";
            }
            else
            {
                parameters = JsonConvert.SerializeObject(reqModel, Newtonsoft.Json.Formatting.None);
            }

            var response_json = Invoke(headerInfo.Method, headerInfo.Uri, parameters, out log);

            var resModel = JsonConvert.DeserializeObject<AmaranthModel.Response>(response_json);

            // Non-nullable column 'RESULT' with no default value
            // > NOT NULL 조건잘 경우 오류 발생하므로 데이터타입 강제 변경
            DataTable dt = ConvertDataColumnStringType(resModel.data);

            return dt;
        }

        /// <summary>
        /// Same flow as RequestUpdateApi, using the INSERT entry.
        /// </summary>
        public virtual DataTable RequestInsertApi(DataTable dtData, out AmaranthLog log)
        {
            HeaderInfo headerInfo = _headerInfoMap["INSERT"];
            AmaranthModel.Request reqModel = new AmaranthModel.Request();
            reqModel.data = dtData;

            string parameters = string.Empty;
            if (headerInfo.Method == "GET")
            {
                parameters = "";
            }
            else
            {
                parameters = JsonConvert.SerializeObject(reqModel, Newtonsoft.Json.Formatting.None);
            }

            var response_json = Invoke(headerInfo.Method, headerInfo.Uri, parameters, out log);

            var resModel = JsonConvert.DeserializeObject<AmaranthModel.Response>(response_json);

            // Non-nullable column 'RESULT' with no default value
            // > NOT NULL 조건잘 경우 오류 발생하므로 데이터타입 강제 변경
            DataTable dt = ConvertDataColumnStringType(resModel.data);

            return dt;
        }

        /// <summary>
        /// 아마란스 10 API JSON 메세지 전송 공통모듈
        /// </summary>
        /// <param name="method">GET, POST, PUT, DELETE</param>
        /// <param name="uri">아마란스 10 url 경로</param>
        /// <param name="parameters">전송할 json String 객체</param>
        protected string Invoke(string method, string uri, string parameters, out AmaranthLog log)
        {
            return Invoke(method, uri, parameters, _baseUrl, _token, _hash, out log);
        }

        /// <summary>
        /// Builds the URL, adds signed headers, writes the body for non-GET calls and returns the
        /// body text of a 200 reply. Any other status, a missing response or a WebException becomes
        /// an AmaranthException after the log records the message. The response, including an error
        /// response, is closed in finally.
        /// </summary>
        protected string Invoke(string method, string uri, string parameters, string domain, string token, string hash, out AmaranthLog log)
        {
            HttpWebResponse res = null;
            string response_json = null;

            log = new AmaranthLog();

            try
            {
                var webUri = uri;
                // For GET the parameters are appended as a query string; nothing is appended when
                // they are empty.
                if (method.ToUpper().Equals("GET") && !string.IsNullOrEmpty(parameters))
                {
                    webUri += ("?" + parameters);
                }

                // Resolution follows Uri rules: a path starting with '/' replaces the base path,
                // so base path /app/ with /system/cmsCommon/00a00003 gives
                // /system/cmsCommon/00a00003.
                var req = WebRequest.Create(new Uri(new Uri(domain), webUri));
                req.Method = method;
                req.ContentType = "application/json";
                req.Headers.Add(HttpRequestHeader.ContentEncoding, "utf-8");

                // Signs the plain uri, not webUri, so a GET query string is not part of the
                // signature.
                var authHeaders = GetAuthHeaders(token, hash, uri);

                foreach (var header in authHeaders)
                {
                    req.Headers.Add(header.Key, header.Value);
                }

                // The body is written only for non-GET calls with non-empty parameters.
                // ContentLength is the UTF-8 byte count, which can exceed the character count for
                // Korean text.
                if (!method.ToUpper().Equals("GET") && !string.IsNullOrEmpty(parameters))
                {
                    var byteArrayForWrite = Encoding.UTF8.GetBytes(parameters);
                    req.ContentLength = byteArrayForWrite.Length;
                    using (var writer = req.GetRequestStream())
                    {
                        writer.Write(byteArrayForWrite, 0, byteArrayForWrite.Length);
                    }
                }

                // --- Call WebResponse
                log.ApiUrl = req.RequestUri.AbsoluteUri;
                log.RequestMessage = parameters;
                log.RequestTime = DateHelper.CurrentTime();

                res = req.GetResponse() as HttpWebResponse;

                if (res == null)
                {
                    throw new AmaranthException("API호출 후 응답이 없습니다.");
                }

                // Only 200 counts as success; other 2xx codes such as 204 throw with their status
                // code.
                if (res.StatusCode == HttpStatusCode.OK)
                {
                    using (var reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                    {
                        response_json = reader.ReadToEnd();
                    }
                    log.ResponseMessage = response_json;
                    log.ResponseTime = DateHelper.CurrentTime();
                }
                else
                {
                    throw new AmaranthException((int)res.StatusCode, res.StatusDescription);
                }
            }
            catch (WebException ex)
            {
                log.ResponseMessage = ex.Message;
                log.ResponseTime = DateHelper.CurrentTime();

                // Kept in res so that finally closes the error response. With a response, the HTTP
                // status code is passed on; without one, as in a connection failure, only the
                // message is.
                HttpWebResponse responseError = ex.Response as HttpWebResponse;
                res = responseError; // closed in finally
                if (responseError == null)
                {
                    throw new AmaranthException(ex.Message);
                }
                else
                {
                    throw new AmaranthException((int)responseError.StatusCode, ex.Message);
                }
            }
            catch (AmaranthException amaranthEx)
            {
                log.ResponseMessage = amaranthEx.Message;
                log.ResponseTime = DateHelper.CurrentTime();

                throw amaranthEx;
            }
            finally
            {
                if (res != null)
                {
                    res.Close();
                }
            }

            return response_json;
        }

        /// <summary>
        /// 아마란스 10 SSL 보안 설정 - 최신 프레임워크에서는 생략 가능함.
        /// </summary>
        /// <param name="uristr">요청을 보낼 URL String 값</param>
        public static void SetServicePointManager(string uristr)
        {
            if (uristr.Contains("https"))
            {
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol =
                    System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
        }

        /// <summary>
        /// 인증키를 요청하는 함수
        /// </summary>
        /// <param name="baseUrl">더존API URL</param>
        /// <param name="requestParam">비인증모드 요청모델</param>
        /// <returns>비인증 요청 결과</returns>
        protected static UncertModel.Response RequestCertificate(string baseUrl, UncertModel.Request requestParam, out AmaranthLog log)
        {
            HttpWebResponse res = null;
            UncertModel.Response response = null;

            log = new AmaranthLog();

            try
            {
                AmaranthService.SetServicePointManager(baseUrl);

                // --- Request
                var req = WebRequest.Create(new Uri(new Uri(baseUrl), "get_token/?url=/gw/gw050A02"));
                req.ContentType = "application/json";
                req.Method = "GET";
                req.Headers.Add(HttpRequestHeader.ContentEncoding, "utf-8");
                req.Headers.Add("transaction-id", requestParam.transactionId);

                // --- Call WebResponse
                log.ApiUrl = req.RequestUri.AbsoluteUri;
                log.RequestMessage = "";
                log.RequestTime = DateHelper.CurrentTime();

                res = req.GetResponse() as HttpWebResponse;

                if (res == null)
                {
                    throw new AmaranthException("비인증모드 요청 후 응답이 없습니다.");
                }

                if (res.StatusCode == HttpStatusCode.OK)
                {
                    String json = string.Empty;
                    using (var reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                    {
                        json = reader.ReadToEnd();
                        response = JsonConvert.DeserializeObject<UncertModel.Response>(json);
                    }

                    log.ResponseMessage = json;
                    log.ResponseTime = DateHelper.CurrentTime();
                }
                else
                {
                    throw new AmaranthException((int)res.StatusCode, res.StatusDescription);
                }
            }
            catch (WebException ex)
            {
                log.ResponseMessage = ex.Message;
                log.ResponseTime = DateHelper.CurrentTime();
                throw new AmaranthException((int)ex.Status, ex.Message);
            }
            catch (AmaranthException amaranthEx)
            {
                log.ResponseMessage = amaranthEx.Message;
                log.ResponseTime = DateHelper.CurrentTime();
                throw amaranthEx;
            }
            finally
            {
                if (res != null)
                {
                    res.Close();
                }
            }

            return response;
        }

        /// <summary>
        /// 로그인하여 토큰을 얻는 함수
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="requestParam"></param>
        /// <returns></returns>
        protected static LoginModel.Response RequestLogin(string baseUrl, LoginModel.Request requestParam, out AmaranthLog log)
        {
            HttpWebResponse res = null;
            LoginModel.Response response = null;

            log = new AmaranthLog();

            try
            {
                string uri = "/gw/gw050A02"; // API URI
                string signatureString = requestParam.token + requestParam.curDate + requestParam.transactionId + uri;
                string timestamp = GetTimestamp();

                // --- Request
                var req = WebRequest.Create(new Uri(new Uri(baseUrl), "/gw/gw050A02"));
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.Headers.Add(HttpRequestHeader.ContentEncoding, "utf-8");
                // A fixed Authorization value is sent here; the session token comes back in this
                // call's reply.
                req.Headers.Add(HttpRequestHeader.Authorization, "Bearer undefined");
                req.Headers.Add("signature", Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(signatureString))));
                req.Headers.Add("transaction-id", requestParam.transactionId);
                req.Headers.Add("timestamp", timestamp);

                // 파라 : 형식(String)의 아이디, 비밀번호, 그룹회사 번호
                // 그룹회사 번호가 없이 로그인 시 loginId와 password는 첫 번째 사용자로 로그인 하게 됩니다.
                var parameters = string.Format("loginId={0}&password={1}&groupSeq={2}&simpleLoginCheck=Y",
                    HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(requestParam.id))),
                    HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(requestParam.password))),
                    requestParam.groupSeq);

                // The id and password were each turned into UTF-8 bytes, then Base64, then
                // URL-encoded, which escapes the '+', '/' and '=' that Base64 can contain. For
                // example, id "ab" gives YWI= and then YWI%3d. groupSeq is inserted as given. The
                // UTF-8 byte count becomes the ContentLength.
                var byteArrayForWrite = Encoding.UTF8.GetBytes(parameters);
                req.ContentLength = byteArrayForWrite.Length;
                using (var writer = req.GetRequestStream())
                {
                    writer.Write(byteArrayForWrite, 0, byteArrayForWrite.Length);
                }

                // --- Call WebResponse
                log.ApiUrl = req.RequestUri.AbsoluteUri;
                // Rebuilds the body for the log with the password replaced by ****.
                log.RequestMessage = string.Format("loginId={0}&password=****&groupSeq={1}&simpleLoginCheck=Y",
                    HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(requestParam.id))),
                    requestParam.groupSeq);
                log.RequestTime = DateHelper.CurrentTime();

                res = req.GetResponse() as HttpWebResponse;

                if (res == null)
                {
                    throw new AmaranthException("로그인 요청 후 응답이 없습니다.");
                }

                if (res.StatusCode == HttpStatusCode.OK)
                {
                    String json = string.Empty;
                    using (var reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                    {
                        json = reader.ReadToEnd();
                        response = JsonConvert.DeserializeObject<LoginModel.Response>(json);
                    }

                    log.ResponseMessage = json;
                    log.ResponseTime = DateHelper.CurrentTime();
                }
                else
                {
                    throw new AmaranthException((int)res.StatusCode, res.StatusDescription);
                }
            }
            catch (WebException ex)
            {
                log.ResponseMessage = ex.Message;
                log.ResponseTime = DateHelper.CurrentTime();
                throw new AmaranthException((int)ex.Status, ex.Message);
            }
            catch (AmaranthException amaranthEx)
            {
                log.ResponseMessage = amaranthEx.Message;
                log.ResponseTime = DateHelper.CurrentTime();
                throw amaranthEx;
            }
            finally
            {
                if (res != null)
                {
                    res.Close();
                }
            }

            return response;
        }

        /// <summary>
        /// Returns four headers: a new transaction id, the bearer token, a timestamp, and
        /// wehago-sign. wehago-sign is the Base64 HMAC-SHA256 of token + transaction id + timestamp
        /// + url, keyed by the UTF-8 bytes of signKey. Each call draws a new id and timestamp, so
        /// every request is signed afresh.
        /// </summary>
        private List<KeyValuePair<string, string>> GetAuthHeaders(string authToken, string signKey, string url)
        {
            string transactionId = GetTransactionId();
            string timestamp = GetTimestamp();

            string signing = authToken + transactionId + timestamp + url;

            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("transaction-id", transactionId));
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("Bearer {0}", authToken)));
            headers.Add(new KeyValuePair<string, string>("wehago-sign", Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes(signKey)).ComputeHash(Encoding.UTF8.GetBytes(signing)))));
            headers.Add(new KeyValuePair<string, string>("timestamp", timestamp));

            return headers;
        }

        private static string GetTransactionId()
        {
            // A new Random is seeded from the clock on each call. Each digit is the second hex
            // character of a value in 0x10000..0x20000, the first being always 1. For example,
            // 0.5 gives 0x18000, "18000", which yields "8".
            Random rand = new Random();
            StringBuilder transactionId = new StringBuilder();
            for (int i = 0; i < 8; i++)
            {
                int number = Convert.ToInt32((1 + rand.NextDouble()) * 0x10000);
                // ToString("X") is upper-case hex, so the id is eight characters from 0-9 and A-F.
                transactionId.Append(number.ToString("X").Substring(1, 1));
            }

            return transactionId.ToString();
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC, floored and printed without a decimal point:
        /// 12,345 ms after the epoch gives "12".
        /// </summary>
        private static string GetTimestamp()
        {
            return string.Format("{0:0.}", Math.Floor(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds / 1000));
        }

        /// <summary>
        /// Returns a new table with the same columns, all typed as string, holding the same rows;
        /// null gives null. The clone has no rows yet, which is what allows each column's DataType
        /// to be changed. ImportRow then stores each value into the string columns.
        /// </summary>
        protected DataTable ConvertDataColumnStringType(DataTable dt)
        {
            if (dt == null)
            {
                return null;
            }

            DataTable dtCopy = dt.Clone();

            foreach (DataColumn dc in dtCopy.Columns)
            {
                dc.DataType = typeof(String);
            }

            foreach (DataRow dr in dt.Rows)
            {
                dtCopy.ImportRow(dr);
            }

            return dtCopy;
        }

        /// <summary>
        /// Returns the value for key, or null when the key is absent, so that with
        /// NullValueHandling.Ignore the field is left out of the JSON.
        /// </summary>
        protected string GetDictionaryValue(Dictionary<string, string> param, string key)
        {
            string strValue = string.Empty;

            if (param.ContainsKey(key))
            {
                strValue = param[key];
            }
            else
            {
                strValue = null;
            }

            return strValue;
        }
    }
}
