// Stand-in for the Kingdee BOS platform's workflow enumerations (Kingdee.BOS.Workflow.Enumeration). Not
// Kingdee's code.
namespace Kingdee.BOS.Workflow.Enumeration
{
    /// <summary>
    /// 条件行之间的逻辑
    /// </summary>
    public enum ConditionLogic
    {
        C_And,
        C_Or
    }
}
