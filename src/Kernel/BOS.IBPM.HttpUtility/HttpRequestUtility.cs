/*
 * Sends one HTTP request described by an HttpItem and returns the outcome as an HttpResult instead
 * of throwing. SendHttpRequest copies the item's settings onto an HttpWebRequest and writes a body
 * only in the byte-post case. It then passes any response to ReadResponse to fill in the status,
 * headers, cookie and body. On failure it sets IsException, and if the failure still carries a
 * server response, that response is read the same way.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Kingdee.BOS.IBPM.Utils
{
    /// <summary>
    /// HTTP请求发送
    /// </summary>
    public class HttpRequestUtility
    {
        /// <summary>
        /// 按请求参数发送请求，返回响应；异常时IsException为true
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public HttpResult SendHttpRequest(HttpItem item)
        {
            HttpResult result = new HttpResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
                request.Method = item.Method;
                request.Accept = item.Accept;
                request.ContentType = item.ContentType;
                request.UserAgent = item.UserAgent;
                request.Timeout = item.Timeout;
                request.Referer = item.Referer;
                request.KeepAlive = item.KeepAlive;
                request.AllowAutoRedirect = item.AllowAutoRedirect;
                foreach (string key in item.Header.AllKeys)
                {
                    request.Headers.Add(key, item.Header[key]);
                }
                // A body is sent only when PostDataType is Byte, the bytes are non-null and the
                // method is not GET, compared case-insensitively; otherwise PostdataByte is
                // ignored.
                if (item.PostDataType == PostDataType.Byte && item.PostdataByte != null
                    && !string.Equals(item.Method, "GET", StringComparison.OrdinalIgnoreCase))
                {
                    // ContentLength must be set before the request stream is opened.
                    request.ContentLength = item.PostdataByte.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(item.PostdataByte, 0, item.PostdataByte.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    ReadResponse(response, result);
                }
            }
            catch (Exception ex)
            {
                result.IsException = true;
                WebException webEx = ex as WebException;
                // HttpWebRequest throws WebException for error statuses such as 404, and its
                // Response is read so the result keeps that status and body while IsException
                // stays true.
                HttpWebResponse response = webEx == null ? null : webEx.Response as HttpWebResponse;
                if (response == null)
                {
                    // With no server response, for example on a timeout, only the exception
                    // message is recorded.
                    result.ResultString = ex.Message;
                    return result;
                }
                using (response)
                {
                    ReadResponse(response, result);
                }
            }
            return result;
        }

        private static void ReadResponse(HttpWebResponse response, HttpResult result)
        {
            result.StatusCode = response.StatusCode;
            result.StatusDescription = response.StatusDescription;
            result.Header = response.Headers;
            // Cookie holds the raw Set-Cookie header text, and the body is always decoded as
            // UTF-8.
            result.Cookie = response.Headers["Set-Cookie"];
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                result.ResultString = reader.ReadToEnd();
            }
        }
    }
}
