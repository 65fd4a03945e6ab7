using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 节点
    /// </summary>
    [DataEntityType("Node")]
    public class NodeElement : BaseElement
    {
    }
}
