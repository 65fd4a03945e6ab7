using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 开始节点
    /// </summary>
    [DataEntityType("StartNode")]
    public class StartNodeElement : NodeElement
    {
    }
}
