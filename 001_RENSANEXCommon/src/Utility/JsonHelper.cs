/*
 * Pulls single values out of JSON by path and serializes dictionaries to JSON with
 * Newtonsoft.Json. The getString overloads return an empty string when the input is null or empty
 * or the path finds nothing, while getJToken returns null in those cases. The makeJson overloads
 * return an empty string for null input or a failed serialization.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace RENSANEX.Common.Utility
{
    public static class JsonHelper
    {
        /// <summary>
        /// json string 체크
        /// </summary> 
        public static string getString(string jStr, string key)
        {
            string rtnStr = "";
            if (!string.IsNullOrEmpty(jStr))
            {
                // A string token comes back as its raw text without quotes, and an object or array
                // as indented JSON. Text whose root is not a JSON object makes JObject.Parse
                // throw, and that exception reaches the caller.
                JObject json = JObject.Parse(jStr);
                JToken jtoken = json.SelectToken(key);

                if (jtoken != null) return jtoken.ToString();
            }

            return rtnStr;
        }

        /// <summary>
        /// json string 체크
        /// </summary> 
        public static string getString(JObject jobject, string key)
        {
            string rtnStr = "";
            if (jobject != null)
            {
                // Same lookup on an already parsed object, so no parse error can arise here.
                JToken jtoken = jobject.SelectToken(key);

                if (jtoken != null) return jtoken.ToString();
            }

            return rtnStr;
        }

        /// <summary>
        /// json string 체크
        /// </summary> 
        public static string getString(JToken jtoken, string key)
        {
            string rtnStr = "";
            if (jtoken != null)
            {
                // Works on any token, including an array, so a path such as [0].id can start from
                // an array.
                JToken jToken = jtoken.SelectToken(key);

                if (jToken != null) return jToken.ToString();
            }

            return rtnStr;
        }

        /// <summary>
        /// json string 체크
        /// </summary> 
        public static JToken getJToken(string jStr, string key)
        {
            if (!string.IsNullOrEmpty(jStr))
            {
                JObject json = JObject.Parse(jStr);
                JToken jtoken = json.SelectToken(key);

                if (jtoken != null) return jtoken;
            }
            return null;
        }

        /// <summary>
        /// Dictionary -> json Converter
        /// </summary> 
        public static string makeJson(Dictionary<string, object> item)
        {
            string json = string.Empty;

            if (item == null) return json;

            try
            {
                json = JsonConvert.SerializeObject(item);
            }
            catch { return json; }

            return json;
        }

        /// <summary>
        /// List.Dictionary -> json Converter
        /// </summary> 
        public static string makeJson(List<List<Dictionary<string, object>>> AllList)
        {
            string json = string.Empty;

            if (AllList == null) return json;

            try
            {
                json = JsonConvert.SerializeObject(AllList);
            }
            catch { return json; }

            return json;
        }
    }
}
