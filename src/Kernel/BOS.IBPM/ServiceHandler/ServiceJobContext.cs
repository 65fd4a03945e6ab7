using System.Collections.Generic;

namespace Kingdee.BOS.IBPM.ServiceHandler
{
    /// <summary>
    /// 服务类传递的对象模型
    /// </summary>
    public class ServiceJobContext
    {
        /// <summary>
        /// 保存插件执行时的BOS Context
        /// </summary>
        public Context BOSContext { get; set; }

        /// <summary>
        /// 保存插件执行时传入的参数
        /// </summary>
        public Dictionary<string, string> ExecuteParams { get; set; }
    }
}
