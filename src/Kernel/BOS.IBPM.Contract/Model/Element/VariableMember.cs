using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 变量成员
    /// </summary>
    [DataEntityType("VariableMember")]
    public class VariableMember : BaseElement
    {
    }
}
