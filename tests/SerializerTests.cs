/*
 * Exercises serialization of flow elements. IBPMSerializer converts an element to XML or Base64
 * and back, while the IBPMFlowDcxmlBinder serializer maps XML tag names to element types.
 * LineElement samples built by Line carry names keyed by locale id. The last test shows the two
 * paths treating a nested multi-locale name differently unless IsSaveToDatabase is set.
 */
using System.Xml;
using Kingdee.BOS;
using Kingdee.BOS.IBPM.Core;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Serialization;
using Xunit;

namespace Kingdee.BOS.IBPM.Tests
{
    public class SerializerTests
    {
        /// <summary>
        /// Sets the 2052 name, and the 1033 name only when one is given.
        /// </summary>
        private static LineElement Line(string zh, string en = null)
        {
            LineElement line = new LineElement();
            line.Name[2052] = zh;
            if (en != null)
            {
                line.Name[1033] = en;
            }
            return line;
        }

        [Fact]
        public void IBPMSerializer_RoundTripsXmlAndBase64_AndLeavesOutAnEmptyName()
        {
            IBPMSerializer serializer = new IBPMSerializer();
            LineElement fromXml = serializer.Deserialize<LineElement>(serializer.Serialize(Line("同意/通过", "Agree")));
            LineElement fromBase64 = serializer.DeserializeFromBase64<LineElement>(serializer.SerializeToBase64(Line("同意/通过", "Agree")));

            foreach (LineElement line in new[] { fromXml, fromBase64 })
            {
                Assert.Equal("同意/通过", line.Name[2052]);
                Assert.Equal("Agree", line.Name[1033]);
            }
            // An element with no name writes no Name tag, while a null 2052 name still writes the
            // /2052/ prefix with empty text.
            Assert.Equal("<Line />", serializer.Serialize(new LineElement()));
            Assert.Equal("<Line><Name>/2052/</Name></Line>", serializer.Serialize(Line(null)));
            // The equality function bound for LocaleValue must treat a filled name and null as
            // different.
            Assert.False(IBPMSerializeBinder.Current.BindEqualsFunc(typeof(LocaleValue), object.Equals)(Line("同意").Name, null));
        }

        [Fact]
        public void FlowBinder_ReadsAndWritesElementsByTableName()
        {
            DcxmlSerializer serializer = IBPMFlowDcxmlBinder.GetIntance();
            string xml = "<ServiceNode><Name>/2052/发送订单</Name></ServiceNode>";

            ServiceNodeElement node = Assert.IsType<ServiceNodeElement>(serializer.DeserializeFromString(xml));
            Assert.Equal("发送订单", node.Name[2052]);
            Assert.Equal(xml, serializer.SerializeToString(node));
            // A tag with no registered type fails with an XmlException.
            Assert.Throws<XmlException>(() => serializer.DeserializeFromString("<Gateway />"));
            Assert.False(new IBPMFlowDcxmlBinder().BindEqualsFunc(typeof(LocaleValue), object.Equals)(node.Name, null));
        }

        [Fact]
        public void FlowBinder_AddDataEntityType_BindsANewName()
        {
            // The type is registered through a new binder instance but read through GetIntance, so
            // the mapping is expected to be shared.
            new IBPMFlowDcxmlBinder().AddDataEntityType("Transition", OrmUtils.GetDataEntityType(typeof(LineElement)));

            object element = IBPMFlowDcxmlBinder.GetIntance().DeserializeFromString("<Transition><Name>/2052/转移</Name></Transition>");
            Assert.Equal("转移", Assert.IsType<LineElement>(element).Name[2052]);
        }

        [Fact]
        public void FlowBinder_CutsANestedLanguageText_UnlessSavingToDatabase()
        {
            DcxmlSerializer serializer = IBPMFlowDcxmlBinder.GetIntance();
            string nested = "/2052/中文/1033/English";

            // The flow binder keeps only the first locale segment of the nested text.
            // IBPMSerializer writes it whole, yet the binder still cuts it to 中文 when reading.
            Assert.Equal("<Line><Name>/2052/中文</Name></Line>", serializer.SerializeToString(Line(nested)));
            string written = new IBPMSerializer().Serialize(Line(nested));
            Assert.Equal("中文", ((LineElement)serializer.DeserializeFromString(written)).Name[2052]);

            // With IsSaveToDatabase set, the nested string survives unchanged in both directions.
            IBPMSerializer plain = new IBPMSerializer(new IBPMFlowDcxmlBinder { IsSaveToDatabase = true });
            Assert.Equal(nested, plain.Deserialize<LineElement>(plain.Serialize(Line(nested))).Name[2052]);
        }
    }
}
