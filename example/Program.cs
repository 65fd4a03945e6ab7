/*
 * Runs two sample flows one after the other. First it serializes a line element into the open
 * parameters and drives the designer plug-in through initialize, new-data and save. It then prints
 * the returned data, decoded from Base64 as UTF-8 text. Next it packs the service parameters and a
 * new Context into an OperateOption and hands one HttpServicePolicy to the rule engine. That
 * policy's single step runs HttpServiceJobHandler only when the parameters hold a URL key, and
 * prints the outcome.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kingdee.BOS;
using Kingdee.BOS.Core.DynamicForm.PlugIn;
using Kingdee.BOS.Core.DynamicForm.PlugIn.Args;
using Kingdee.BOS.IBPM;
using Kingdee.BOS.IBPM.Core;
using Kingdee.BOS.IBPM.Engine;
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.IBPM.PlugInDefine;
using Kingdee.BOS.IBPM.ServiceHandler;
using Kingdee.BOS.IBPM.Utils;
using Kingdee.BOS.JSON;
using Kingdee.BOS.Orm;

// 宿主：打开连线设计器，再以业务规则执行HTTP服务任务
public static class Program
{
    public static void Main(string[] args)
    {
        LineElement line = new LineElement();
        line.Name[2052] = "审批通过";
        DynamicFormOpenParameter param = new DynamicFormOpenParameter();
        // The element reaches the plug-in only as a Base64 serialized string under the inputData
        // key.
        param.SetCustomParameter("inputData", new IBPMSerializer().SerializeToBase64(line));
        LineDesignerPlugIn plugIn = new LineDesignerPlugIn { View = new DynamicFormView() };
        plugIn.OnInitialize(new InitializeEventArgs(param));
        plugIn.AfterCreateNewData(EventArgs.Empty);
        plugIn.BarItemClick(new BarItemClickEventArgs("tbSave"));
        // ReturnData is cast to string and decoded from Base64; a null or non-Base64 value throws
        // here.
        Console.WriteLine("Designer returned: " + Encoding.UTF8.GetString(Convert.FromBase64String((string)plugIn.View.ReturnData)));

        Dictionary<string, string> paras = new Dictionary<string, string>();
        // URL comes only from the first argument; with no arguments HasUrlCondition is false, so
        // the skip message prints and no request is sent.
        if (args.Length > 0)
        {
            paras["URL"] = args[0];
        }
        paras["RequestType"] = "0";
        paras["UrlParams"] = "[{\"UrlKey\":\"billNo\",\"UrlValue\":\"SO0001\",\"UrlTestValue\":\"TEST\"}]";
        OperateOption option = new OperateOption();
        option.SetBOSContext(new Context());
        option.SetServiceParams(paras);
        new BusinessRulePolicyEngine(new IBusinessRulePolicy[] { new HttpServicePolicy(option) }).Do();
    }
}

// 连线设计器插件：名称在窗体与元素之间传递
public class LineDesignerPlugIn : AbstractDesignerPlugIn<LineElement>
{
    private string _name;
    /// <summary>
    /// Only the name under locale key 2052 makes the round trip through _name; other locale entries
    /// are not copied.
    /// </summary>
    protected override void SetValue() { _name = ElementInfo.Name[2052]; }
    protected override bool GetValue() { ElementInfo.Name[2052] = _name; return true; }
}

// HTTP服务任务：以服务参数发送请求
public class HttpServiceJobHandler : IServiceJobHandler
{
    public OperateOption JobContext { get; set; }
    public Context BOSContext { get; set; }
    public Dictionary<string, string> ServiceParas { get; set; }

    public void Initialize(OperateOption ctx)
    {
        JobContext = ctx;
        BOSContext = ctx.GetBOSContext();
        ServiceParas = ctx.GetServiceParams();
    }

    public void BeforeExecute() { }
    public void AfterExecute() { }

    public ExecuteJobResult Execute()
    {
        JSONObject serviceParas = new JSONObject();
        // Every service parameter is copied as a string into one JSON object for the helper, so
        // UrlParams stays JSON text rather than a parsed array.
        foreach (var kv in ServiceParas)
        {
            serviceParas.Put(kv.Key, kv.Value);
        }
        HttpResult result = HttpServiceHelper.SendData(serviceParas);
        // Message joins the numeric status and the response text with a space, e.g. status 200
        // with body ok gives "200 ok".
        return new ExecuteJobResult { IsSuccess = !result.IsException, Message = (int)result.StatusCode + " " + result.ResultString };
    }
}

// 条件：服务参数带有URL
public class HasUrlCondition : AbstractConditionExecutor
{
    public HasUrlCondition(OperateOption context, ActionEntryModel action) : base(context, action) { }
    /// <summary>
    /// Only the presence of the key is checked; an empty or malformed URL still passes.
    /// </summary>
    public override bool ParseCondition() { return OperateContext.GetServiceParams().ContainsKey("URL"); }
}

// 步骤：执行HTTP服务任务并打印结果
public class HttpServiceStep : AbstractStepAction<HasUrlCondition>
{
    public HttpServiceStep(OperateOption context) : base(context, new ActionEntryModel()) { }
    public override HasUrlCondition CreateConditionExecutor() { return new HasUrlCondition(OperateContext, Action); }
    public override void AfterConditionFalseExecute() { Console.WriteLine("Service step skipped: no URL in the service params."); }

    protected override void Execute()
    {
        // Initialize must run before Execute, because Execute enumerates the ServiceParas that
        // Initialize sets.
        IServiceJobHandler handler = new HttpServiceJobHandler();
        handler.Initialize(OperateContext);
        handler.BeforeExecute();
        ExecuteJobResult result = handler.Execute();
        handler.AfterExecute();
        Console.WriteLine("Service " + (result.IsSuccess ? "succeeded: " : "failed: ") + result.Message);
    }
}

// 业务规则：条件成立的步骤执行，否则执行其条件为否的逻辑
public class HttpServicePolicy : AbstractBusinessRulePolicy
{
    public HttpServicePolicy(OperateOption context) : base(context, new ActionModel()) { }
    protected override IStepAction[] BuildSteps() { return new IStepAction[] { new HttpServiceStep(OperateContext) }; }
    protected override void DoErrorPolicy(IStepAction step, Exception ex) { Console.WriteLine("Service step error: " + ex.Message); }
    protected override void AfterDo() { }

    /// <summary>
    /// A true condition runs Do; otherwise only AfterConditionFalseExecute runs, which prints a
    /// skip notice.
    /// </summary>
    protected override void DoExecutePolicy(IStepAction step)
    {
        if (step.ParseCondition())
        {
            step.Do();
        }
        else
        {
            step.AfterConditionFalseExecute();
        }
    }
}
