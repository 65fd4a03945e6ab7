/*
 * One step of a business rule, pairing an action entry with a condition executor of type T.
 * ParseCondition gets the executor lazily from CreateConditionExecutor and delegates to it. Do
 * runs the subclass's Execute without checking the condition, so callers decide whether to call
 * ParseCondition first, and whether to call AfterConditionFalseExecute when it is false.
 */
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.Orm;

namespace Kingdee.BOS.IBPM.Engine
{
    public abstract class AbstractStepAction<T> : IStepAction where T : IConditionExecutor
    {
        private ActionEntryModel _action;
        private OperateOption _operateContext;
        private T _conditionExecutor;
        #region IStepAction
        public ActionEntryModel Action
        {
            get
            {
                return _action;
            }
        }
        /// <summary>
        /// 条件验证
        /// </summary>
        private T ConditionExecutor
        {
            get
            {
                // The executor is created on first use. If the factory returns null, it is called
                // again on the next access.
                if (_conditionExecutor == null)
                {
                    _conditionExecutor = CreateConditionExecutor();
                }
                return _conditionExecutor;
            }
        }

        public OperateOption OperateContext
        {
            get { return _operateContext; }
        }
        #endregion

        public AbstractStepAction(OperateOption context, ActionEntryModel action)
        {
            _operateContext = context;
            _action = action;
        }

        /// <summary>
        /// 条件执行器实例化
        /// </summary>
        /// <returns></returns>
        public virtual T CreateConditionExecutor()
        {
            // Subclasses that rely on ParseCondition override this, because the default executor
            // is default(T).
            return default(T);
        }

        /// <summary>
        /// 解析动作是否发生，根据动作条件 
        /// 动作在条件满足后执行，条件不满足时返回false
        /// 该方法由具体的动作类实现
        /// </summary>
        public virtual bool ParseCondition()
        {
            return ConditionExecutor.ParseCondition();
        }

        public void Do()
        {
            Execute();
        }

        protected abstract void Execute();

        public virtual void AfterConditionFalseExecute()
        {
        }
    }
}
