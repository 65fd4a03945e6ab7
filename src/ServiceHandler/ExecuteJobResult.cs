namespace Kingdee.BOS.IBPM.ServiceHandler
{
    /// <summary>
    /// 服务处理结果
    /// </summary>
    public class ExecuteJobResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// 处理消息
        /// </summary>
        public string Message { get; set; }
    }
}
