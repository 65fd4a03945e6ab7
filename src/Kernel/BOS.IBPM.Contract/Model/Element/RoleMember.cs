using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 角色成员
    /// </summary>
    [DataEntityType("RoleMember")]
    public class RoleMember : BaseElement
    {
    }
}
