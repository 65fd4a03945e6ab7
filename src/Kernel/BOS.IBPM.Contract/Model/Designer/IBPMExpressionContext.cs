namespace Kingdee.BOS.IBPM.Model.Designer
{
    /// <summary>
    /// 表达式上下文
    /// </summary>
    public class IBPMExpressionContext
    {
    }
}
