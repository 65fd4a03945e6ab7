using System.Collections.Generic;
using Kingdee.BOS.Condition;
using Kingdee.BOS.IBPM.Model.Designer;

namespace Kingdee.BOS.IBPM.PlugInDefine
{
    /// <summary>
    /// 自定制条件执行器插件,提供给自定制条件执行器插件使用
    /// </summary>
    public interface ICustomizeConditionExecutorPlugIn
    {
        /// <summary>
        /// 自定制条件任务
        /// </summary>
        /// <param name="expressionCtx">表达式上下文</param>
        /// <param name="customizeConditionList">仅包含自定义条件待解析的条件行集合</param>
        void Execute(IBPMExpressionContext expressionCtx, List<CustomizeConditionRow> customizeConditionList);
    }
}
