using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 流程
    /// </summary>
    [DataEntityType("Flow")]
    public class FlowElement : BaseElement
    {
    }
}
