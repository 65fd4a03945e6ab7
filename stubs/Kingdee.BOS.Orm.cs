// Stand-in for the Kingdee BOS platform's ORM (Kingdee.BOS.Orm): operation variables and the data entity
// types read off CLR classes, with only the members that IBPM calls. Not Kingdee's code.
using System;
using System.Collections.Generic;
using Kingdee.BOS.Orm.DataEntity;
using Kingdee.BOS.Orm.Metadata.DataEntity;

namespace Kingdee.BOS.Orm
{
    /// <summary>
    /// 操作选项：按名称存取的操作变量
    /// </summary>
    public class OperateOption
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value)
        {
            _variables[name] = value;
        }

        public bool TryGetVariableValue<T>(string name, out T value)
        {
            object obj;
            if (_variables.TryGetValue(name, out obj))
            {
                value = (T)obj;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    public static class OrmUtils
    {
        /// <summary>
        /// 类型的实体类型：名称取自DataEntityType特性（未给出时为类型名），属性为公共可读写属性
        /// </summary>
        public static IDataEntityType GetDataEntityType(Type type)
        {
            DataEntityTypeAttribute attr = (DataEntityTypeAttribute)Attribute.GetCustomAttribute(type, typeof(DataEntityTypeAttribute));
            string name = attr == null || string.IsNullOrEmpty(attr.Name) ? type.Name : attr.Name;
            return new ClrDataEntityType(name, type);
        }
    }
}
