/*
 * Runs a business rule as a sequence of step actions. Initialize asks the subclass to build the
 * steps. Do passes each step to DoExecutePolicy in array order, routes any exception to
 * DoErrorPolicy and then calls AfterDo once. The rule model and operate option are fixed at
 * construction and exposed read-only.
 */
using System;
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.Orm;

namespace Kingdee.BOS.IBPM.Engine
{
    public abstract class AbstractBusinessRulePolicy : IBusinessRulePolicy
    {
        private ActionModel _rule;
        private OperateOption _operateContext;
        private IStepAction[] _steps;
        #region IBusinessRulePolicy
        public ActionModel Rule
        {
            get { return _rule; }
        }

        public OperateOption OperateContext
        {
            get { return _operateContext; }
        }
        #endregion

        /// <summary>
        /// 构建业务规则步骤
        /// </summary>
        /// <returns></returns>
        protected abstract IStepAction[] BuildSteps();
        /// <summary>
        /// 执行规则中步骤
        /// </summary>
        /// <param name="step"></param>
        protected abstract void DoExecutePolicy(IStepAction step);
        /// <summary>
        /// 执行规则中步骤错误
        /// </summary>
        /// <param name="step"></param>
        protected abstract void DoErrorPolicy(IStepAction step, Exception ex);
        /// <summary>
        /// 业务规则执行后
        /// </summary>
        protected abstract void AfterDo();
        /// <summary>
        /// 构造业务规则
        /// </summary>
        /// <param name="context"></param>
        /// <param name="rule"></param>
        public AbstractBusinessRulePolicy(OperateOption context, ActionModel rule)
        {
            _operateContext = context;
            _rule = rule;
        }

        #region IBusinessRulePolicy实现
        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Initialize()
        {
            _steps = BuildSteps();
        }

        /// <summary>
        /// 执行动作步骤
        /// </summary>
        public virtual void Do()
        {
            // If no steps were built, Do returns without calling AfterDo. This happens when
            // Initialize was not called or BuildSteps returned null. An empty array still reaches
            // AfterDo.
            if (_steps == null)
            {
                return;
            }
            for (int i = 0; i < _steps.Length; i++)
            {
                IStepAction step = _steps[i];
                try
                {
                    DoExecutePolicy(step);
                }
                catch (Exception ex)
                {
                    // A failing step does not stop the loop, and the next step still runs. An
                    // exception thrown by DoErrorPolicy itself escapes Do and skips AfterDo.
                    DoErrorPolicy(step, ex);
                }
            }
            AfterDo();
        }
        #endregion
    }
}
