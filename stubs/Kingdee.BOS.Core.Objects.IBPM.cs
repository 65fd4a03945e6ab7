// Stand-in for the Kingdee BOS platform's IBPM action data (Kingdee.BOS.Core.Objects.IBPM): IBPM only
// carries it on an OperateOption. Not Kingdee's code.
namespace Kingdee.BOS.Core.Objects.IBPM
{
    /// <summary>
    /// IBPM动作操作数据（占位）
    /// </summary>
    public class ActionOperationData
    {
    }
}
