using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 处理节点
    /// </summary>
    [DataEntityType("HandlerNode")]
    public class HandlerNodeElement : NodeElement
    {
    }
}
