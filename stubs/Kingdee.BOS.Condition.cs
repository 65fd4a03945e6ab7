// Stand-in for the Kingdee BOS platform's condition parsing (Kingdee.BOS.Condition), with only the members
// that IBPM calls. Not Kingdee's code.
using System.Collections.Generic;

namespace Kingdee.BOS.Condition
{
    /// <summary>
    /// 逻辑解析基类：由条件行集合解析出表达式
    /// </summary>
    public abstract class LogicParseBase<T>
    {
        public List<T> LogicCollection { get; set; }

        public string Expression { get; set; }

        public abstract void Parse();
    }
}
