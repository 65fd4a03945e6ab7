namespace Kingdee.BOS.IBPM.Model.Designer
{
    /// <summary>
    /// 自定义条件行
    /// </summary>
    public class CustomizeConditionRow
    {
    }
}
