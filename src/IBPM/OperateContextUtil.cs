/*
 * Extension methods that store and fetch process runtime data as named variables on an
 * OperateOption, so one option object carries the data through rule execution. The data is the
 * context, the activity instance id, the service parameters, the bill data, the action operation
 * data and the business info. Each Get/Set pair shares one key string. Each getter returns
 * whatever TryGetVariableValue writes to its out variable and does not report whether the key was
 * present.
 */
using System.Collections.Generic;
using Kingdee.BOS.Core.Metadata;
using Kingdee.BOS.Core.Objects.IBPM;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Orm.DataEntity;

namespace Kingdee.BOS.IBPM
{
    /// <summary>
    /// OperateContext添加工作流环境变量相关的存取方法
    /// </summary>
    public static class OperateContextUtil
    {
        public static Context GetBOSContext(this OperateOption operateContext)
        {
            Context context = null;
            // Reads the value that SetBOSContext stores under the same key, so renaming either
            // literal breaks the pair.
            operateContext.TryGetVariableValue<Context>("IBPM_Context", out context);

            return context;
        }

        public static void SetBOSContext(this OperateOption operateContext, Context ctx)
        {
            operateContext.SetVariableValue("IBPM_Context", ctx);
        }

        /// <summary>
        /// 获取工作流活动实例ID
        /// </summary>
        /// <param name="operateContext"></param>
        /// <returns></returns>
        public static string GetActInstId(this OperateOption operateContext)
        {
            string actInstId = string.Empty;
            operateContext.TryGetVariableValue<string>("IBPM_ActInstId", out actInstId);

            return actInstId;
        }

        /// <summary>
        /// 设置并放置在OperateOption中
        /// </summary>
        /// <param name="operateContext">ORM之OperateOption</param>
        /// <param name="actInstId">工作流活动实例ID</param>
        public static void SetActInstId(this OperateOption operateContext, string actInstId)
        {
            operateContext.SetVariableValue("IBPM_ActInstId", actInstId);
        }

        /// <summary>
        /// 获取服务参数
        /// </summary>
        /// <param name="operateContext"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetServiceParams(this OperateOption operateContext)
        {
            Dictionary<string, string> customParams = null;
            // All service parameters travel as one dictionary under a single key, and callers look
            // up individual parameters in the returned dictionary.
            operateContext.TryGetVariableValue<Dictionary<string, string>>("IBPM_ServicePara", out customParams);

            return customParams;
        }

        /// <summary>
        /// 设置并放置在OperateOption中
        /// </summary>
        /// <param name="operateContext"></param>
        /// <param name="customParams"></param>
        public static void SetServiceParams(this OperateOption operateContext, Dictionary<string, string> customParams)
        {
            operateContext.SetVariableValue("IBPM_ServicePara", customParams);
        }

        /// <summary>
        /// 获取单据数据
        /// </summary>
        /// <param name="operateContext"></param>
        /// <returns></returns>
        public static DynamicObject GetActionBillData(this OperateOption operateContext)
        {
            DynamicObject billData = null;
            // Reads with the DynamicObject type argument, so the value must be stored through
            // SetActionBillData or under the same key.
            operateContext.TryGetVariableValue<DynamicObject>("IBPM_BillData", out billData);

            return billData;    
        }

        /// <summary>
        /// 设置并放置在OperateOption中
        /// </summary>
        /// <param name="operateContext"></param>
        /// <param name="actionBillData"></param>
        public static void SetActionBillData(this OperateOption operateContext, DynamicObject actionBillData)
        {
            operateContext.SetVariableValue("IBPM_BillData", actionBillData);
        }

        /// <summary>
        /// 获取IBPM动作对象里的数据
        /// </summary>
        /// <param name="operateContext"></param>
        /// <returns></returns>
        public static ActionOperationData GetActionOperationData(this OperateOption operateContext)
        {
            ActionOperationData actionOperationData = null;
            operateContext.TryGetVariableValue<ActionOperationData>("IBPM_ActionOperationData", out actionOperationData);

            return actionOperationData;
        }

        /// <summary>
        /// 设置并放置在OperateOption中
        /// </summary>
        /// <param name="operateContext"></param>
        /// <param name="actionOperationData"></param>
        public static void SetActionOperationData(this OperateOption operateContext, ActionOperationData actionOperationData)
        {
            operateContext.SetVariableValue("IBPM_ActionOperationData", actionOperationData);
        }

        public static BusinessInfo GetActionBusinessInfo(this OperateOption operateContext)
        {
            BusinessInfo info = null;
            // Paired with SetActionBusinessInfo through the "IBPM_BusinessInfo" key.
            operateContext.TryGetVariableValue<BusinessInfo>("IBPM_BusinessInfo", out info);

            return info;
        }

        public static void SetActionBusinessInfo(this OperateOption operateContext, BusinessInfo info)
        {
            operateContext.SetVariableValue("IBPM_BusinessInfo", info);
        }

    }
}
