// Stand-in for the Kingdee BOS platform's dynamic form plug-ins (Kingdee.BOS.Core.DynamicForm.PlugIn): the
// plug-in base that the form runtime calls, and a plain view that remembers what it was told, so that the
// host's caller can read it. Not Kingdee's code.
using System;
using Kingdee.BOS.Core.DynamicForm.PlugIn.Args;

namespace Kingdee.BOS.Core.DynamicForm.PlugIn
{
    /// <summary>
    /// 动态表单插件基类
    /// </summary>
    public abstract class AbstractDynamicFormPlugIn
    {
        public DynamicFormView View { get; set; }

        public virtual void OnInitialize(InitializeEventArgs e)
        {
        }

        public virtual void AfterCreateNewData(EventArgs e)
        {
        }

        public virtual void BarItemClick(BarItemClickEventArgs e)
        {
        }
    }

    /// <summary>
    /// 表单视图：记下关闭与返回给父窗口的数据
    /// </summary>
    public class DynamicFormView
    {
        public bool IsClosed { get; private set; }

        public object ReturnData { get; private set; }

        public void Close()
        {
            IsClosed = true;
        }

        public void ReturnToParentWindow(object data)
        {
            ReturnData = data;
        }
    }
}
