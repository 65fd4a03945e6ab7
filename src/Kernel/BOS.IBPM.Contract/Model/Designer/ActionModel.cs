namespace Kingdee.BOS.IBPM.Model.Designer
{
    /// <summary>
    /// 业务规则动作模型
    /// </summary>
    public class ActionModel
    {
    }
}
