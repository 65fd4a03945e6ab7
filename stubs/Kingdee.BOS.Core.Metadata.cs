// Stand-in for the Kingdee BOS platform's business metadata (Kingdee.BOS.Core.Metadata): IBPM only
// carries it on an OperateOption. Not Kingdee's code.
namespace Kingdee.BOS.Core.Metadata
{
    /// <summary>
    /// 业务对象元数据（占位）
    /// </summary>
    public class BusinessInfo
    {
    }
}
