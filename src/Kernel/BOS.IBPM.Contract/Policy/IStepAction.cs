using System;
using Kingdee.BOS.IBPM.Model;
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.IBPM.Utils;
using Kingdee.BOS.Orm;

namespace Kingdee.BOS.IBPM.Engine
{
    /// <summary>
    /// 动作策略接口
    /// </summary>
    public interface IStepAction
    {
        /// <summary>
        /// 当前动作实体
        /// </summary>
        ActionEntryModel Action { get; }

        /// <summary>
        /// 动作业务属性模型
        /// </summary>
        OperateOption OperateContext { get; }

        /// <summary>
        /// 条件解析
        /// </summary>
        /// <returns></returns>
        bool ParseCondition();

        /// <summary>
        /// 执行动作
        /// </summary>
        void Do();

        /// <summary>
        /// 条件为否时需要执行的逻辑
        /// </summary>
        void AfterConditionFalseExecute();
    }
}
