// Stand-in for the Kingdee BOS platform's dynamic form event arguments
// (Kingdee.BOS.Core.DynamicForm.PlugIn.Args), with only the members that IBPM calls. Not Kingdee's code.
using System.Collections.Generic;

namespace Kingdee.BOS.Core.DynamicForm.PlugIn.Args
{
    /// <summary>
    /// 表单打开参数：宿主设置的自定义参数
    /// </summary>
    public class DynamicFormOpenParameter
    {
        private readonly Dictionary<string, object> _customParameters = new Dictionary<string, object>();

        public void SetCustomParameter(string key, object value)
        {
            _customParameters[key] = value;
        }

        public object GetCustomParameter(string key)
        {
            object value;
            return _customParameters.TryGetValue(key, out value) ? value : null;
        }
    }

    public class InitializeEventArgs
    {
        public InitializeEventArgs(DynamicFormOpenParameter paramter)
        {
            Paramter = paramter;
        }

        public DynamicFormOpenParameter Paramter { get; private set; }
    }

    public class BarItemClickEventArgs
    {
        public BarItemClickEventArgs(string barItemKey)
        {
            BarItemKey = barItemKey;
        }

        public string BarItemKey { get; private set; }
    }
}
