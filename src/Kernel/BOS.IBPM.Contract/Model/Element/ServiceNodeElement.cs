using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 服务节点
    /// </summary>
    [DataEntityType("ServiceNode")]
    public class ServiceNodeElement : NodeElement
    {
    }
}
