using Kingdee.BOS.IBPM.ServiceHandler;

namespace Kingdee.BOS.IBPM.Engine
{
    /// <summary>
    /// 自定义业务规则执行接口
    /// </summary>
    public interface IBusinessRulePolicy
    {
        /// <summary>
        /// 初始化方法
        /// </summary>
        void Initialize();

        /// <summary>
        /// 执行逻辑
        /// </summary>
        void Do();
    }
}
