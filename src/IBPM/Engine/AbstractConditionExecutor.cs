/*
 * Decides whether an action's condition holds. It keeps the operate option and action entry given
 * at construction and exposes them read-only. Subclasses do the true/false evaluation in
 * ParseCondition.
 */
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.Orm;

namespace Kingdee.BOS.IBPM.Engine
{
    /// <summary>
    /// 动作条件执行器
    /// 根据规则模型，解析条件判断返回true、false
    /// </summary>
    public abstract class AbstractConditionExecutor : IConditionExecutor
    {
        private ActionEntryModel _action;
        private OperateOption _operateContext;

        public AbstractConditionExecutor(OperateOption context, ActionEntryModel action)
        {
            _operateContext = context;
            _action = action;
        }
        /// <summary>
        /// 条件解析
        /// </summary>
        /// <returns></returns>
        public abstract bool ParseCondition();

        #region IConditionExecutor
        /// <summary>
        /// 该条件所在的动作
        /// </summary>
        public ActionEntryModel Action
        {
            get { return _action; }
        }
        /// <summary>
        /// 操作上下文
        /// </summary>
        public OperateOption OperateContext
        {
            get { return _operateContext; }
        }
        #endregion
    }
}
