// Stand-in for the Kingdee BOS platform's workflow model (Kingdee.BOS.Workflow.Model), with only the
// members that IBPM calls. Not Kingdee's code.
using Kingdee.BOS.Workflow.Enumeration;

namespace Kingdee.BOS.Workflow.Model
{
    /// <summary>
    /// 自定义条件行
    /// </summary>
    public class WfCustomizeCondition
    {
        public ConditionLogic Logic { get; set; }

        public string LeftBracket { get; set; }

        public string RightBracket { get; set; }
    }
}
