/*
 * Tests how AbstractDesignerPlugIn handles the save and cancel toolbar items, using a small node
 * designer. Open builds a node, serializes it with IBPMSerializer into the "inputData" custom
 * parameter, and then calls OnInitialize followed by AfterCreateNewData, in the order the form
 * runtime uses. The tests then press toolbar items and read what the view recorded: whether it
 * closed, and the data handed back to the parent. A saved element comes back in the same
 * serialized string form, so the tests read it with DeserializeFromBase64.
 */
using System;
using Kingdee.BOS.Core.DynamicForm.PlugIn;
using Kingdee.BOS.Core.DynamicForm.PlugIn.Args;
using Kingdee.BOS.IBPM.Core;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.IBPM.PlugInDefine;
using Xunit;

namespace Kingdee.BOS.IBPM.Tests
{
    public class DesignerPlugInTests
    {
        /// <summary>
        /// SetValue copies the element's name into a plain field, and GetValue writes it back.
        /// Valid lets a test make GetValue report failure even after it has written the name.
        /// </summary>
        private class NodeDesigner : AbstractDesignerPlugIn<NodeElement>
        {
            public string NameField;
            public bool Valid = true;

            protected override void SetValue() { NameField = ElementInfo.Name[2052]; }

            protected override bool GetValue()
            {
                ElementInfo.Name[2052] = NameField;
                return Valid;
            }
        }

        private static NodeDesigner Open(string name)
        {
            NodeElement node = new NodeElement();
            node.Name[2052] = name;
            DynamicFormOpenParameter param = new DynamicFormOpenParameter();
            param.SetCustomParameter("inputData", new IBPMSerializer().SerializeToBase64(node));
            NodeDesigner designer = new NodeDesigner { View = new DynamicFormView() };
            designer.OnInitialize(new InitializeEventArgs(param));
            // The first test expects SetValue to have run once both calls return, so NameField
            // already holds the name that was passed in.
            designer.AfterCreateNewData(EventArgs.Empty);
            return designer;
        }

        [Fact]
        public void Save_ReturnsTheEditedElementToTheParent_AndCloses()
        {
            NodeDesigner designer = Open("审核");
            Assert.Equal("审核", designer.NameField);

            designer.NameField = "复核";
            designer.BarItemClick(new BarItemClickEventArgs("tbSave"));

            // ReturnData holds whatever was passed to ReturnToParentWindow. The test expects the
            // element to have been serialized after GetValue wrote the edited name, so it reads
            // "复核" rather than "审核".
            NodeElement returned = new IBPMSerializer().DeserializeFromBase64<NodeElement>((string)designer.View.ReturnData);
            Assert.Equal("复核", returned.Name[2052]);
            Assert.True(designer.View.IsClosed);
        }

        [Fact]
        public void Save_WhenGetValueFails_ReturnsNothing_AndCancelClosesWithoutReturning()
        {
            NodeDesigner designer = Open("审核");
            designer.Valid = false;
            // When GetValue returns false, saving must neither hand data to the parent nor close
            // the view. Cancel then closes it, still without returning anything.
            designer.BarItemClick(new BarItemClickEventArgs("tbSave"));
            Assert.Null(designer.View.ReturnData);
            Assert.False(designer.View.IsClosed);

            designer.BarItemClick(new BarItemClickEventArgs("tbCancel"));
            Assert.Null(designer.View.ReturnData);
            Assert.True(designer.View.IsClosed);
        }
    }
}
