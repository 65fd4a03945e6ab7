/*
 * Turns a JSON description of an HTTP call into an HttpItem, sends it through HttpRequestUtility
 * and returns the resulting HttpResult. SendData does the work: it appends URL rows as a query
 * string, maps header rows onto HttpItem properties or raw headers, encodes body rows either as a
 * JSON "parameters" object or as key=value form text, and picks POST or GET. SendHttpForCustomAuth
 * and SendHttpForOAuth2 rename Key/Value/TestValue rows into body rows and call SendData as POST.
 * The OAuth2 variant also adds fixed headers carrying a Basic credential. Each row has a real
 * value and a test value, and isTest chooses between them.
 */
using Kingdee.BOS.IBPM.Utils;
using Kingdee.BOS.JSON;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Kingdee.BOS.IBPM.ServiceHandler
{
    /// <summary>
    /// 基于HTTP协议的请求发送、响应接受处理
    /// </summary>
    public class HttpServiceHelper
    {
        #region 发送数据
        /// <summary>
        /// 以第二版HTTP服务为基础实现
        /// </summary>
        /// <param name="serviceParas"></param>
        /// <param name="isTest">true-由测试界面发起；false-由实际调用系统地方发起</param>
        /// <returns></returns>
        public static HttpResult SendData(JSONObject serviceParas, bool isTest = false)
        {
            var httpItem = new HttpItem();
            string url = serviceParas["URL"].ToString();
            // URL参数部分提取
            var tmpUrlParaDic = new Dictionary<string, string>();
            // 由于针对数据进行了校验，故此时不需要处理空值情况
            JSONArray urlParamsArray;
            if (serviceParas.ContainsKey("UrlParams") && serviceParas["UrlParams"] != null)
            {
                urlParamsArray = JSONArray.Parse(serviceParas["UrlParams"].ToString());
                foreach (Dictionary<string, object> urlParaObj in urlParamsArray)
                {
                    // Rows with a blank UrlKey are skipped. Dictionary.Add throws
                    // ArgumentException if the same UrlKey appears twice.
                    if (!ObjectUtils.IsNullOrEmptyOrWhiteSpace(urlParaObj["UrlKey"]))
                    {
                        tmpUrlParaDic.Add(urlParaObj["UrlKey"].ToString(),
                            isTest ? ObjectUtils.GetString(urlParaObj["UrlTestValue"]) : ObjectUtils.GetString(urlParaObj["UrlValue"]));
                    } 
                }
                // Example: URL "api/q" with rows a=1 and b="x y" becomes "api/q?a=1&b=x%20y". If
                // no row is usable, the URL is left unchanged.
                url = JointUrlParameters(url, tmpUrlParaDic);
            }
            httpItem.URL = url;

            if (serviceParas.ContainsKey("HeadParams") && serviceParas["HeadParams"] != null)
            {
                var headParamsArray = JSONArray.Parse(serviceParas["HeadParams"].ToString());
                foreach (Dictionary<string, object> httpItemObj in headParamsArray)
                {
                    if (!ObjectUtils.IsNullOrEmptyOrWhiteSpace(httpItemObj["HeadKey"]))
                    {
                        string keyName = httpItemObj["HeadKey"].ToString();
                        string keyValue = isTest ? ObjectUtils.GetString(httpItemObj["HeadTestValue"]) : ObjectUtils.GetString(httpItemObj["HeadValue"]);
                        // Keys are matched case-insensitively against compact names, so
                        // "Content-Type" with a hyphen does not match "contenttype". It falls to
                        // the default branch and becomes a raw header, and then the JSON check
                        // further down does not see it.
                        switch (keyName.ToLowerInvariant())
                        {
                            case "accept":
                                httpItem.Accept = keyValue;
                                break;
                            case "contenttype":
                                httpItem.ContentType = keyValue;
                                break;
                            case "useragent":
                                httpItem.UserAgent = keyValue;
                                break;
                            case "timeout":
                                // The header text is converted to int, with 30000 passed to
                                // Object2Int as its default.
                                httpItem.Timeout = ObjectUtils.Object2Int(keyValue, 30000);
                                break;
                            case "referer":
                                httpItem.Referer = keyValue;
                                break;
                            case "cerpath":
                                httpItem.Referer = keyValue;
                                break;
                            case "keep-alive":
                                // Only the text "true", in any letter case, enables the flag. Any
                                // other text, including empty, turns it off. AllowAutoRedirect
                                // below follows the same rule.
                                httpItem.KeepAlive = StringUtils.EqualsIgnoreCase("true", keyValue);
                                break;
                            case "allowautoredirect":
                                httpItem.AllowAutoRedirect = StringUtils.EqualsIgnoreCase("true", keyValue);
                                break;
                            default:
                                // Any unrecognised key, such as Authorization, is added to the
                                // request's header collection as given.
                                httpItem.Header.Add(keyName, keyValue);
                                break;
                        }
                    }
                }
            }

            // Body rows are handled after the headers because the choice of encoding reads the
            // ContentType that HeadParams may have set.
            if (serviceParas.ContainsKey("BodyParams") && serviceParas["BodyParams"] != null)
            {
                var bodyParams = JSONArray.Parse(serviceParas["BodyParams"].ToString());
                // Only the exact media type "application/json", ignoring case, selects JSON. A
                // value with a charset suffix goes to the form branch.
                if (StringUtils.EqualsIgnoreCase(httpItem.ContentType, "application/json"))
                {
                    httpItem.PostDataType = PostDataType.Byte;

                    JSONObject parameters = new JSONObject();
                    foreach (Dictionary<string, object> bodyObj in bodyParams)
                    {
                        if (!ObjectUtils.IsNullOrEmptyOrWhiteSpace(bodyObj["BodyKey"]))
                        {
                            parameters.Add(bodyObj["BodyKey"].ToString(),
                                isTest ? ObjectUtils.GetString(bodyObj["BodyTestValue"]) : ObjectUtils.GetString(bodyObj["BodyValue"]));
                        }
                    }
                    // Rows a=1 and b=2 are sent as a UTF-8 JSON object of the form
                    // {"parameters":{"a":"1","b":"2"}}. Values are strings from GetString. With no
                    // usable rows, an empty byte array is sent instead of the wrapper.
                    JSONObject oApiPara = new JSONObject();
                    oApiPara.Add("parameters", parameters);
                    httpItem.PostdataByte = parameters.Count == 0 ? new byte[0] : Encoding.UTF8.GetBytes(oApiPara.ToJSONString());
                }
                else
                {
                    // The dictionary still holds the URL parameters, so it is cleared before
                    // reuse. Otherwise the URL parameters would also go into the body.
                    tmpUrlParaDic.Clear();
                    foreach (Dictionary<string, object> bodyObj in bodyParams)
                    {
                        if (!ObjectUtils.IsNullOrEmptyOrWhiteSpace(bodyObj["BodyKey"]))
                        {
                            tmpUrlParaDic.Add(bodyObj["BodyKey"].ToString(),
                                isTest ? ObjectUtils.GetString(bodyObj["BodyTestValue"]) : ObjectUtils.GetString(bodyObj["BodyValue"]));
                        }
                    }
                    httpItem.PostDataType = PostDataType.Byte;
                    var postDataStr = BuildUrlQueryString(tmpUrlParaDic);
                    // Form text such as "a=1&b=2" is UTF-8 encoded. Empty text gives an empty byte
                    // array.
                    httpItem.PostdataByte = postDataStr == string.Empty ? new byte[0] : Encoding.UTF8.GetBytes(postDataStr);
                }
            }

            // A RequestType whose string form is "1" selects POST. Any other value selects GET,
            // even when body rows were built.
            httpItem.Method = "1" == ObjectUtils.GetString(serviceParas["RequestType"]) ? "POST" : "GET";

            return new HttpRequestUtility().SendHttpRequest(httpItem);
        }
        #endregion

        #region 发送HTTP请求
        /// <summary>
        /// 发送HTTP请求
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="paramsArray">参数表</param>
        /// <param name="isTest">是否是测试调用</param>
        /// <returns></returns>
        public static HttpResult SendHttpForCustomAuth(string url, JSONArray paramsArray, bool isTest = false)
        {
            var oHttpServicePars = new JSONObject();
            var bodyParams = new JSONArray();
            oHttpServicePars.Put("URL", url);
            // Each caller-supplied parameter object is rewritten in place: Key, Value and
            // TestValue move to BodyKey, BodyValue and BodyTestValue. After the call, the caller's
            // array holds only the Body* names.
            if (paramsArray != null && paramsArray.Count > 0)
            {
                foreach (JSONObject parameter in paramsArray)
                {
                    string keyStr = parameter["Key"].ToString();
                    string valueStr = parameter["Value"].ToString();
                    string testValueStr = parameter["TestValue"].ToString();
                    parameter.Put("BodyKey", keyStr);
                    parameter.Put("BodyValue", valueStr);
                    parameter.Put("BodyTestValue", testValueStr);
                    parameter.Remove("Key");
                    parameter.Remove("Value");
                    parameter.Remove("TestValue");
                    bodyParams.Add(parameter);
                }
            }
            // No HeadParams are passed, so the body encoding depends only on the ContentType that
            // HttpItem has without header rows.
            oHttpServicePars.Put("BodyParams", bodyParams);
            oHttpServicePars.Put("RequestType", "1");
            return SendData(oHttpServicePars, isTest);
        }
        #endregion

        #region 发送OAuth2协议验证的HTTP请求
        /// <summary>
        /// 发送OAuth2协议验证的HTTP请求(授权码方式验证)
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="paramsArray">参数表</param>
        /// <param name="clientId">客户端标识</param>
        /// <param name="clientSecret">客户端密钥</param>
        /// <param name="isTest">是否是测试调用(如获取Cookie时，需要确定)</param>
        /// <returns></returns>
        public static HttpResult SendHttpForOAuth2(string url, JSONArray paramsArray,
            string clientId, string clientSecret, bool isTest = false)
        {
            var oHttpServicePars = new JSONObject(); // 接受一个可序列化字符串
            var bodyParams = new JSONArray();
            oHttpServicePars.Put("URL", url);
            if (paramsArray != null && paramsArray.Count > 0)
            {
                // The same in-place renaming as in SendHttpForCustomAuth: the caller's objects end
                // up with BodyKey, BodyValue and BodyTestValue instead of Key, Value and
                // TestValue.
                foreach (JSONObject parameter in paramsArray)
                {
                    string keyStr = parameter["Key"].ToString();
                    string valueStr = parameter["Value"].ToString();
                    string testValueStr = parameter["TestValue"].ToString();
                    parameter.Put("BodyKey", keyStr);
                    parameter.Put("BodyValue", valueStr);
                    parameter.Put("BodyTestValue", testValueStr);
                    parameter.Remove("Key");
                    parameter.Remove("Value");
                    parameter.Remove("TestValue");
                    bodyParams.Add(parameter);
                }
            }
            // 程序写死
            JSONArray headParams = new JSONArray(); // 请求头
            // Keep-Alive and AllowAutoRedirect match the dedicated cases in SendData after
            // lower-casing. Their values are booleans, so they rely on GetString producing text
            // that compares equal to "true".
            headParams.Add(CreateHeadParam("Keep-Alive", false));
            headParams.Add(CreateHeadParam("AllowAutoRedirect", true));
            // This header has no dedicated case in SendData, so it is added as a raw header with
            // the Basic credential.
            headParams.Add(CreateHeadParam("Authorization", GetAuthorization(clientId, clientSecret)));
            oHttpServicePars.Put("BodyParams", bodyParams);
            oHttpServicePars.Put("HeadParams", headParams);
            oHttpServicePars.Put("RequestType", "1");
            return SendData(oHttpServicePars, isTest);
        }

        /// <summary>
        /// 构造请求头参数行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static JSONObject CreateHeadParam(string key, object value)
        {
            // The real and test values are the same, so the row gives the same header whatever
            // isTest is.
            var headParam = new JSONObject();
            headParam.Put("HeadKey", key);
            headParam.Put("HeadValue", value);
            headParam.Put("HeadTestValue", value);
            return headParam;
        }

        /// <summary>
        /// 获取Authorization信息
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="clientSecret"></param>
        /// <returns></returns>
        private static string GetAuthorization(string clientId, string clientSecret)
        {
            // Example: client "id" with secret "pw" gives "id:pw", encoded as ASCII and Base64,
            // producing "Basic aWQ6cHc=".
            string strTemp = string.Format("{0}:{1}", clientId, clientSecret);
            return "Basic " + Convert.ToBase64String(new System.Text.ASCIIEncoding().GetBytes(strTemp));
        } 
        #endregion

        /// <summary>
        /// 通过Key从JSONStr中获取Tag值
        /// </summary>
        /// <param name="json"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetJsonTagByKey(string json, string key)
        {
            // Walks a dotted path. A segment whose value is a JSONObject descends into it, a
            // scalar value becomes the result, an array value is ignored, and a missing segment is
            // skipped while the lookup stays at the same level. Example: {"a":{"b":5}} with key
            // "a.b" returns "5", while key "a" alone returns "" because objects are never returned
            // as text.
            string tagValue = string.Empty;
            JSONObject oJson = JSONObject.Parse(json);
            string[] keys = key.Split('.');
            foreach (string tmp in keys)
            {
                if (oJson.ContainsKey(tmp))
                {
                    object obj = oJson[tmp];
                    if (obj is JSONObject)
                    {
                        oJson = JSONObject.Parse(obj.ToString());
                        continue;
                    }

                    if (!(obj is JSONArray))
                    {
                        tagValue = ObjectUtils.GetString(obj);
                    }
                    
                }
            }
            return tagValue;
        }

        /// <summary>
        /// 拼接URL参数[URL?key1=value1&key2=value2&...]
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string JointUrlParameters(string url, Dictionary<string, string> parameters)
        {
            var prepareJointSuffix = BuildUrlQueryString(parameters);
            // An empty or whitespace query returns the URL as given, so no lone "?" is appended.
            if (string.IsNullOrWhiteSpace(prepareJointSuffix))
            {
                return url;
            }
            return string.Format("{0}?{1}", url, prepareJointSuffix);
        }

        /// <summary>
        /// 组装URL参数[key1=value1&key2=value2&...]
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static string BuildUrlQueryString(Dictionary<string, string> parameters)
        {
            // Null or empty input returns "". SendData checks for this to send an empty body, and
            // JointUrlParameters checks for it to leave the URL as it is.
            if (parameters == null || parameters.Count == 0)
            {
                return string.Empty;
            }
            var keyValueList = new List<string>();
            foreach (var kv in parameters)
            {
                // Both key and value are escaped with Uri.EscapeDataString, so {"a b":"x&y"} gives
                // "a%20b=x%26y". Pairs follow the dictionary's enumeration order.
                keyValueList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            return string.Join("&", keyValueList);
        }
    }
}
