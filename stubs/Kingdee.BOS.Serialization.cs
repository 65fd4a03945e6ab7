// Stand-in for the Kingdee BOS platform's dcxml serialization (Kingdee.BOS.Serialization): a small XML
// writer and reader for entities with simple properties that goes through every binder hook. Only the
// members that IBPM calls. Not Kingdee's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Kingdee.BOS.Orm.Metadata.DataEntity;

namespace Kingdee.BOS.Serialization
{
    /// <summary>
    /// 绑定元素名与实体类型，并可改写属性的比较、写出和读入
    /// </summary>
    public class DcxmlBinder
    {
        public DcxmlBinder()
        {
            Culture = CultureInfo.CurrentCulture;
        }

        public CultureInfo Culture { get; set; }

        public virtual bool TryBindToType(string elementName, IDictionary<string, string> attributes, out IDataEntityType result)
        {
            result = null;
            return false;
        }

        public virtual IDataEntityType GetDataEntityType(object dataEntity)
        {
            return null;
        }

        public virtual string BindToName(IDataEntityType dt)
        {
            return dt.Name;
        }

        public virtual Func<object, object, bool> BindEqualsFunc(Type dataType, Func<object, object, bool> defaultFunc)
        {
            return defaultFunc;
        }

        public virtual Func<ISimpleProperty, object, object, string> BindToStringFunc(Type dataType, Func<ISimpleProperty, object, object, string> defaultFunc, out bool isCData)
        {
            isCData = false;
            return defaultFunc;
        }

        protected internal virtual Action<ISimpleProperty, XmlReader, object> BindReadAction(Type dataType, Action<ISimpleProperty, XmlReader, object> defaultAction)
        {
            return defaultAction;
        }
    }

    /// <summary>
    /// 按给定的实体类型列表绑定
    /// </summary>
    public class ListDcxmlBinder : DcxmlBinder
    {
        private readonly List<IDataEntityType> _dts;

        public ListDcxmlBinder(IEnumerable<IDataEntityType> dts)
        {
            _dts = dts.ToList();
        }

        public override bool TryBindToType(string elementName, IDictionary<string, string> attributes, out IDataEntityType result)
        {
            result = _dts.FirstOrDefault(dt => BindToName(dt) == elementName);
            return result != null;
        }

        public override IDataEntityType GetDataEntityType(object dataEntity)
        {
            return _dts.OfType<ClrDataEntityType>().FirstOrDefault(dt => dataEntity != null && dt.Type == dataEntity.GetType());
        }
    }

    /// <summary>
    /// dcxml序列化：实体写为以实体类型名为名的元素，每个与新实例值不同的属性写为子元素
    /// </summary>
    public class DcxmlSerializer
    {
        private readonly DcxmlBinder _binder;

        public DcxmlSerializer(DcxmlBinder binder)
        {
            _binder = binder;
        }

        public DcxmlSerializer(IEnumerable<IDataEntityType> dts)
            : this(new ListDcxmlBinder(dts))
        {
        }

        public string SerializeToString(object dataEntity)
        {
            IDataEntityType dt = _binder.GetDataEntityType(dataEntity);
            object newEntity = dt.CreateInstance();
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement(_binder.BindToName(dt));
                foreach (ISimpleProperty property in dt.Properties)
                {
                    object value = property.GetValue(dataEntity);
                    if (_binder.BindEqualsFunc(property.PropertyType, object.Equals)(value, property.GetValue(newEntity)))
                    {
                        continue;
                    }
                    bool isCData;
                    string text = _binder.BindToStringFunc(property.PropertyType, DefaultToString, out isCData)(property, dataEntity, value);
                    if (text == null)
                    {
                        continue;
                    }
                    writer.WriteStartElement(property.Name);
                    if (isCData)
                    {
                        writer.WriteCData(text);
                    }
                    else
                    {
                        writer.WriteString(text);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return sb.ToString();
        }

        public object DeserializeFromString(string xml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                string elementName = reader.LocalName;
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                while (reader.MoveToNextAttribute())
                {
                    attributes[reader.LocalName] = reader.Value;
                }
                reader.MoveToElement();
                IDataEntityType dt;
                if (!_binder.TryBindToType(elementName, attributes, out dt))
                {
                    throw new XmlException(string.Format("Element '{0}' is not bound to a data entity type.", elementName));
                }
                object dataEntity = dt.CreateInstance();
                if (reader.IsEmptyElement)
                {
                    return dataEntity;
                }
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    ISimpleProperty property = reader.NodeType == XmlNodeType.Element
                        ? dt.Properties.FirstOrDefault(p => p.Name == reader.LocalName)
                        : null;
                    if (property == null)
                    {
                        reader.Skip();
                        continue;
                    }
                    using (XmlReader subtree = reader.ReadSubtree())
                    {
                        subtree.Read();
                        _binder.BindReadAction(property.PropertyType, DefaultRead)(property, subtree, dataEntity);
                    }
                    reader.Read();
                }
                return dataEntity;
            }
        }

        private static string DefaultToString(ISimpleProperty property, object dataEntity, object value)
        {
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void DefaultRead(ISimpleProperty property, XmlReader reader, object dataEntity)
        {
            string text = reader.ReadString();
            object value = typeof(ILocaleValue).IsAssignableFrom(property.PropertyType)
                ? LocaleValue.Parse(text, _binder.Culture)
                : Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture);
            property.SetValue(dataEntity, value);
        }
    }
}
