/*
 * Base for a form plug-in that edits one process element of type T. The element arrives
 * Base64-serialized in the "inputData" parameter and is shown through SetValue. On Save it is read
 * back with GetValue, serialized again and returned to the parent window. Cancel closes the form
 * without returning anything.
 */
using Kingdee.BOS.Core.DynamicForm.PlugIn;
using Kingdee.BOS.Core.DynamicForm.PlugIn.Args;
using Kingdee.BOS.IBPM.Core;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.Util;

namespace Kingdee.BOS.IBPM.PlugInDefine
{
    public abstract class AbstractDesignerPlugIn<T> : AbstractDynamicFormPlugIn where T : BaseElement
    {
        protected T ElementInfo;

        public override void OnInitialize(InitializeEventArgs e)
        {
            base.OnInitialize(e);

            // The parameter must hold SerializeToBase64 output for an element of type T; an
            // element of another type fails the cast in DeserializeFromBase64.
            string inputElement = e.Paramter.GetCustomParameter("inputData").ToString();
            this.ElementInfo = new IBPMSerializer().DeserializeFromBase64<T>(inputElement);
        }

        public override void AfterCreateNewData(System.EventArgs e)
        {
            SetValue();
        }

        public override void BarItemClick(BarItemClickEventArgs e)
        {
            base.BarItemClick(e);
            // Toolbar keys are matched case-insensitively, and other buttons get only the base
            // handling.
            if (StringUtils.EqualsIgnoreCase(e.BarItemKey, "tbSave"))
            {
                Save();
                return;
            }

            if (StringUtils.EqualsIgnoreCase(e.BarItemKey, "tbCancel"))
            {
                Cancel();
            }
        }

        /// <summary>
        /// BOS实体带元素对象
        /// </summary>
        protected abstract void SetValue();
        /// <summary>
        /// 元素对象带BOS实体
        /// </summary>
        protected abstract bool GetValue();

        /// <summary>
        /// 操作
        /// </summary>
        protected virtual void Save()
        {
            // If either hook returns false, the save stops with the form still open and nothing is
            // returned to the parent.
            if(!BeforeGetValue())
            {
                return;
            }
            if(!GetValue())
            {
                return;
            }
            AfterGetValue();
        }

        protected virtual void Cancel()
        {
            this.View.Close();
        }

        protected virtual bool BeforeGetValue()
        {
            return true;
        }

        protected virtual void AfterGetValue()
        {
            IBPMSerializer serializer = new IBPMSerializer();
            string data = serializer.SerializeToBase64(this.ElementInfo);
            this.View.ReturnToParentWindow(data);
            this.View.Close();
        }
    }
}
