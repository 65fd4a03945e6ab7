// Stand-in for the Kingdee BOS platform's data entities (Kingdee.BOS.Orm.DataEntity), with only the
// members that IBPM calls. Not Kingdee's code.
using System;

namespace Kingdee.BOS.Orm.DataEntity
{
    /// <summary>
    /// 动态实体（占位）
    /// </summary>
    public class DynamicObject
    {
    }

    /// <summary>
    /// 标记类为实体类型，可给出其名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataEntityTypeAttribute : Attribute
    {
        public DataEntityTypeAttribute()
        {
        }

        public DataEntityTypeAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
