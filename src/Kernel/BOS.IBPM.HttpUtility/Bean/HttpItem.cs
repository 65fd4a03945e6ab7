using System.Net;

namespace Kingdee.BOS.IBPM.Utils
{
    /// <summary>
    /// HTTP请求参数
    /// </summary>
    public class HttpItem
    {
        public HttpItem()
        {
            this.Method = "GET";
            this.ContentType = "application/x-www-form-urlencoded";
            this.Timeout = 30000;
            this.KeepAlive = true;
            this.AllowAutoRedirect = true;
            this.Header = new WebHeaderCollection();
        }

        /// <summary>
        /// 请求URL
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// 请求方式，默认GET
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 请求标头Accept
        /// </summary>
        public string Accept { get; set; }

        /// <summary>
        /// 请求内容类型，默认application/x-www-form-urlencoded
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// 客户端访问信息
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// 超时时间(毫秒)，默认30000
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// 来源地址
        /// </summary>
        public string Referer { get; set; }

        /// <summary>
        /// 是否保持连接，默认true
        /// </summary>
        public bool KeepAlive { get; set; }

        /// <summary>
        /// 是否跟随重定向，默认true
        /// </summary>
        public bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// 其它请求标头
        /// </summary>
        public WebHeaderCollection Header { get; set; }

        /// <summary>
        /// Post数据类型
        /// </summary>
        public PostDataType PostDataType { get; set; }

        /// <summary>
        /// PostDataType为Byte时提交的数据
        /// </summary>
        public byte[] PostdataByte { get; set; }
    }
}
