using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 连线
    /// </summary>
    [DataEntityType("Line")]
    public class LineElement : BaseElement
    {
    }
}
