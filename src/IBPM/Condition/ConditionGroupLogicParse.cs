/*
 * Turns an ordered list of condition group rows into a text boolean expression stored in
 * Expression. Each row adds its left bracket, its evaluated True/False result and its right
 * bracket, then the connective that joins it to the next row.
 */
using System.Collections.Generic;
using System.Text;
using Kingdee.BOS.Condition;
using Kingdee.BOS.Util;
using Kingdee.BOS.Workflow.Enumeration;

namespace Kingdee.BOS.IBPM.Condition
{
    /// <summary>
    /// 条件组逻辑解析类
    /// </summary>
    public class ConditionGroupLogicParse : LogicParseBase<ConditionGroupRow>
    {
        public ConditionGroupLogicParse(IEnumerable<ConditionGroupRow> logicCollection)
        {
            // The rows are copied into a new list, so later changes to the caller's sequence do
            // not change the parse.
            this.LogicCollection = new List<ConditionGroupRow>();
            this.LogicCollection.AddRange(logicCollection);
        }

        public override void Parse()
        {
            StringBuilder sb = new StringBuilder();
            string spaceChar = " ";
            for (int i = 0; i < this.LogicCollection.Count; i++)
            {
                ConditionGroupRow row = this.LogicCollection[i];
                string logic = string.Empty;
                // The last row gets an empty connective. Any other row joins with the C_And text
                // unless its Logic is C_Or. Example: a first row "(" true ")" marked Or and a
                // second row false without brackets give "(True) ", then the C_Or text, then "
                // False" and two trailing spaces. An empty list leaves Expression empty.
                if (i < this.LogicCollection.Count - 1)
                {
                    logic = ConditionLogic.C_And.ToString();
                    if (row.Logic == ConditionLogic.C_Or)
                    {
                        logic = ConditionLogic.C_Or.ToString();
                    }
                }
                sb.Append(row.LeftBracket)
                    .Append(row.ConditionResult.ToString())
                    .Append(row.RightBracket)
                    .Append(spaceChar)
                    .Append(logic)
                    .Append(spaceChar);
            }
            this.Expression = sb.ToString();
        }
    }
}
