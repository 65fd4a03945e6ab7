using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 用户成员
    /// </summary>
    [DataEntityType("UserMember")]
    public class UserMember : BaseElement
    {
    }
}
