/*
 * Runs each policy in array order, calling Initialize before Do. An exception that escapes one
 * policy stops the ones after it.
 */
namespace Kingdee.BOS.IBPM.Engine
{
    /// <summary>
    /// 业务规则执行引擎，根据初始化设置规则选择具体的策略
    /// </summary>
    public class BusinessRulePolicyEngine
    {
        private IBusinessRulePolicy[] _policys;

        public BusinessRulePolicyEngine(IBusinessRulePolicy[] policys)
        {
            _policys = policys;
        }

        public void Do()
        {
            for (int i = 0; i < _policys.Length; i++)
            {
                _policys[i].Initialize();
                _policys[i].Do();
            }
        }
    }
}
