using Kingdee.BOS.Orm;
using System.Collections.Generic;

namespace Kingdee.BOS.IBPM.ServiceHandler
{
    /// <summary>
    /// 服务任务类操作接口,提供给各服务任务使用
    /// </summary>
    public interface IServiceJobHandler
    {
        /// <summary>
        /// 服务任务操作上下文
        /// </summary>
        OperateOption JobContext { get; set; }
        /// <summary>
        /// 当前上下文
        /// </summary>
        Context BOSContext { get; set; }
        /// <summary>
        /// 保存服务类入参
        /// </summary>
        Dictionary<string, string> ServiceParas { get; set; }
        /// <summary>
        /// 初始化方法
        /// </summary>
        /// <param name="ctx"></param>
        void Initialize(OperateOption ctx);
        /// <summary>
        /// 插件执行前
        /// </summary>
        void BeforeExecute();
        /// <summary>
        /// 插件执行
        /// </summary>
        /// <returns></returns>
        ExecuteJobResult Execute();
        /// <summary>
        /// 插件执行后
        /// </summary>
        void AfterExecute();
    }
}
