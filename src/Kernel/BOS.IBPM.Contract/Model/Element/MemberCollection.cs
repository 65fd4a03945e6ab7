using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 成员集合
    /// </summary>
    [DataEntityType("MemberCollection")]
    public class MemberCollection : BaseElement
    {
    }
}
