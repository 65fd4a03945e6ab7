/*
 * Checks the Set/Get accessor pairs on OperateOption. Each getter checked reads null before its
 * setter runs. After setting, reference values come back as the same instances and the activity
 * instance id as an equal string.
 */
using System.Collections.Generic;
using Kingdee.BOS.Core.Metadata;
using Kingdee.BOS.Core.Objects.IBPM;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Orm.DataEntity;
using Xunit;

namespace Kingdee.BOS.IBPM.Tests
{
    public class OperateContextUtilTests
    {
        [Fact]
        public void EachValueSet_IsReadBack_AndAnUnsetOneReadsNull()
        {
            // A fresh option has nothing stored, so these getters are expected to return null
            // rather than throw.
            OperateOption option = new OperateOption();
            Assert.Null(option.GetActInstId());
            Assert.Null(option.GetServiceParams());

            Context ctx = new Context();
            Dictionary<string, string> paras = new Dictionary<string, string>();
            DynamicObject bill = new DynamicObject();
            ActionOperationData opData = new ActionOperationData();
            BusinessInfo info = new BusinessInfo();
            option.SetBOSContext(ctx);
            option.SetActInstId("act-1");
            option.SetServiceParams(paras);
            option.SetActionBillData(bill);
            option.SetActionOperationData(opData);
            option.SetActionBusinessInfo(info);

            // Assert.Same requires identity, so the stored objects must not be copied on the way
            // in or out.
            Assert.Same(ctx, option.GetBOSContext());
            Assert.Equal("act-1", option.GetActInstId());
            Assert.Same(paras, option.GetServiceParams());
            Assert.Same(bill, option.GetActionBillData());
            Assert.Same(opData, option.GetActionOperationData());
            Assert.Same(info, option.GetActionBusinessInfo());
        }
    }
}
