using System;

namespace Kingdee.BOS.IBPM.Utils
{
    /// <summary>
    /// Post提交数据编码类型(Byte或String)
    /// </summary>
    public enum PostDataType
    {
        /// <summary>
        /// SendData always sends bodies as Byte, for both JSON and form data.
        /// </summary>
        String,
        Byte,
        FilePath
    }
    /// <summary>
    /// HTTP返回参数类型
    /// </summary>
    public enum ResultType
    {
        String,
        Byte
    }
    /// <summary>
    /// Http返回参数类型
    /// </summary>
    public enum ResultCookieType
    {
        String,
        CookieCollection
    }
}
