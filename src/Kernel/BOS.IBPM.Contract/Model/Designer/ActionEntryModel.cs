namespace Kingdee.BOS.IBPM.Model.Designer
{
    /// <summary>
    /// 动作分录模型
    /// </summary>
    public class ActionEntryModel
    {
    }
}
