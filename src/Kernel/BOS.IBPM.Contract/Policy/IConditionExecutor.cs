using System;
using Kingdee.BOS.IBPM.Model;
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.Orm;

namespace Kingdee.BOS.IBPM.Engine
{
    /// <summary>
    /// 自定义条件执行接口,提供给自定义条件执行用
    /// </summary>
    public interface IConditionExecutor
    {
        /// <summary>
        /// 动作模型
        /// </summary>
        ActionEntryModel Action { get; }

        /// <summary>
        /// 业务对象操作上下文
        /// </summary>
        OperateOption OperateContext { get; }

        /// <summary>
        /// 条件解析方法
        /// </summary>
        /// <returns></returns>
        bool ParseCondition();
    }
}
