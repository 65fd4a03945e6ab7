using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 结束节点
    /// </summary>
    [DataEntityType("EndNode")]
    public class EndNodeElement : NodeElement
    {
    }
}
