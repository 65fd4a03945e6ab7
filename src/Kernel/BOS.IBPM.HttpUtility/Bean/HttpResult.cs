/*
 * A plain holder for one HTTP response: the body as text or bytes, cookies as a string or a
 * CookieCollection, headers, the status code and description, and a flag for a caught exception.
 * HttpServiceHelper returns instances filled in by HttpRequestUtility.
 */
using System.Net;

namespace Kingdee.BOS.IBPM.Utils
{
    public class HttpResult
    {
        /// <summary>
        /// Starts as an empty string, so ResultString reads as "" rather than null until something
        /// assigns it.
        /// </summary>
        private string _resultString = string.Empty;
        /// <summary>
        /// Starts false and changes only when IsException is set.
        /// </summary>
        private bool _isException = false;

        /// <summary>
        /// Cookie返回类型为CookieCollection时可用
        /// </summary>
        public CookieCollection CookieCollection { get; set; }

        /// <summary>
        /// 返回Cookie字符串如
        /// </summary>
        public string Cookie { get; set; }

        /// <summary>
        /// 返回数据类型为字符串时使用
        /// </summary>
        public string ResultString
        {
            get { return _resultString; }
            set { _resultString = value; }
        }

        /// <summary>
        /// 返回数据类型为字节时可用
        /// </summary>
        public byte[] ResultByte { get; set; }

        /// <summary>
        /// header对象
        /// </summary>
        public WebHeaderCollection Header { get; set; }

        /// <summary>
        /// 响应状态描述如OK
        /// </summary>
        public string StatusDescription { get; set; }

        /// <summary>
        /// 响应状态码如200
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// 是否捕获到异常
        /// </summary>
        public bool IsException
        {
            get { return _isException; }
            set { _isException = value; }
        }
    }
}
