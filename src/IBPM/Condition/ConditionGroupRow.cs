using Kingdee.BOS.Orm.DataEntity;
using Kingdee.BOS.Workflow.Model;

namespace Kingdee.BOS.IBPM.Condition
{
    /// <summary>
    /// This is one row of a condition group. ConditionResult is the only member that
    /// ConditionGroupLogicParse writes into the expression.
    /// </summary>
    public class ConditionGroupRow : WfCustomizeCondition
    {
        /// <summary>
        /// 条件id
        /// </summary>
        public string ConditionId { get; set; }

        /// <summary>
        /// 业务数据
        /// </summary>
        public DynamicObject ConditionData { get; set; }

        /// <summary>
        /// 验证排它条
        /// </summary>
        public bool ValidateValue { get; set; }

        /// <summary>
        /// 条件结果
        /// </summary>
        public bool ConditionResult { get; set; }
    }
}
