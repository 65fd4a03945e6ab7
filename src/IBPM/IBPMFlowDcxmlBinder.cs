/*
 * Maps XML element names of flow documents to ORM data entity types for the Dcxml serializer, and
 * changes how ILocaleValue properties are compared, read and written. The name map is static: the
 * static constructor fills it once and every instance shares it, so AddDataEntityType affects all
 * binders. The locale overrides apply only while IsSaveToDatabase is false; otherwise the base
 * binder's behaviour is used. GetIntance wraps a new binder in an IBPMSerializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Orm.DataEntity;
using Kingdee.BOS.Orm.Metadata.DataEntity;
using Kingdee.BOS.Serialization;

namespace Kingdee.BOS.IBPM.Core
{
    public class IBPMFlowDcxmlBinder : DcxmlBinder
    {
        #region 重器数据加载流程元素数据类型

        private static Dictionary<string, IDataEntityType> _dts = new Dictionary<string, IDataEntityType>();

        static IBPMFlowDcxmlBinder()
        {
            // Dictionary.Add throws on a duplicate key, so each element name may appear here only
            // once.
            _dts.Add("Flow", OrmUtils.GetDataEntityType(typeof(FlowElement)));
            _dts.Add("Node", OrmUtils.GetDataEntityType(typeof(NodeElement)));
            _dts.Add("ServiceNode", OrmUtils.GetDataEntityType(typeof(ServiceNodeElement)));
            _dts.Add("HandlerNode", OrmUtils.GetDataEntityType(typeof(HandlerNodeElement)));
            _dts.Add("StartNode", OrmUtils.GetDataEntityType(typeof(StartNodeElement)));
            _dts.Add("EndNode", OrmUtils.GetDataEntityType(typeof(EndNodeElement)));

            _dts.Add("Line", OrmUtils.GetDataEntityType(typeof(LineElement)));

            _dts.Add("UserMember", OrmUtils.GetDataEntityType(typeof(UserMember)));
            _dts.Add("RoleMember", OrmUtils.GetDataEntityType(typeof(RoleMember)));
            _dts.Add("VariableMember", OrmUtils.GetDataEntityType(typeof(VariableMember)));
            _dts.Add("MemberCollection", OrmUtils.GetDataEntityType(typeof(MemberCollection)));
        }

        #endregion

        /// <summary>
        /// 该序列化器需要为数据库时
        /// </summary>
        public bool IsSaveToDatabase { get; set; }

        /// <summary>
        /// A new binder has IsSaveToDatabase false, so the locale overrides below are active for
        /// the serializer it returns.
        /// </summary>
        public static DcxmlSerializer GetIntance()
        {
            return new IBPMSerializer(new IBPMFlowDcxmlBinder());
        }

        public void AddDataEntityType(string elementName, IDataEntityType type)
        {
            // The first registration wins: a later call with an existing name is ignored and does
            // not replace the type.
            if (!_dts.ContainsKey(elementName))
            {
                _dts.Add(elementName, type);
            }
        }

        public override bool TryBindToType(string elementName, IDictionary<string, string> attributes, out IDataEntityType result)
        {
            // Only the element name is used to bind, and the attributes are ignored. An unknown
            // name returns false with a null result.
            return _dts.TryGetValue(elementName, out result);
        }

        public override IDataEntityType GetDataEntityType(object dataEntity)
        {
            IDataEntityType dt = base.GetDataEntityType(dataEntity);
            // When the base binder has no type for the object, this falls back to reflecting its
            // runtime type. A null entity still gives null.
            if (dt == null && dataEntity != null)
            {
                dt = OrmUtils.GetDataEntityType(dataEntity.GetType());
            }

            return dt;
        }

        public override Func<object, object, bool> BindEqualsFunc(Type dataType, Func<object, object, bool> defaultFunc)
        {
            // Two locale values are equal when both are null. They are also equal when they have
            // the same number of entries and each key of the first maps to an ordinally equal
            // string in the second.
            if (typeof(ILocaleValue).IsAssignableFrom(dataType) && !IsSaveToDatabase)
            {
                return (a, b) =>
                {
                    ILocaleValue la = (ILocaleValue)a;
                    ILocaleValue lb = (ILocaleValue)b;
                    if (la == null)
                    {
                        if (lb == null)
                        {
                            return true;
                        }
                        return false;
                    }

                    if (lb == null || la.Count() != lb.Count())
                    {
                        return false;
                    }

                    foreach (var v in la)
                    {
                        if (lb[v.Key] != v.Value)
                        {
                            return false;
                        }
                    }

                    return true;
                };
            }

            return base.BindEqualsFunc(dataType, defaultFunc);
        }

        protected override Action<ISimpleProperty, System.Xml.XmlReader, object> BindReadAction(Type dataType, Action<ISimpleProperty, System.Xml.XmlReader, object> defaultAction)
        {
            if (typeof(ILocaleValue).IsAssignableFrom(dataType) && !IsSaveToDatabase)
            {
                return (property, reader, entity) =>
                {
                    // Reading merges into the existing value, so entries already on the property
                    // for keys that are not in the XML are kept. A null property starts from an
                    // empty LocaleValue.
                    ILocaleValue lv = (ILocaleValue)property.GetValue(entity);
                    if (lv == null)
                    {
                        lv = new LocaleValue();
                    }

                    string valueStr = reader.ReadString();
                    ILocaleValue valueLv = null;
                    // Empty element text adds no entries, so the existing value, or a new empty
                    // one, is set back unchanged.
                    if (string.IsNullOrEmpty(valueStr))
                    {
                        valueLv = new LocaleValue();
                    }
                    else
                    {
                        valueLv = LocaleValue.Parse(valueStr, this.Culture);
                    }

                    foreach (var v in valueLv)
                    {
                        string value = v.Value;
                        // Each value is parsed again with the same culture. If that inner parse
                        // has an entry under the same key, its text replaces the outer value,
                        // which unwraps a value that was itself stored in locale-string form.
                        // Otherwise the value is kept as read.
                        LocaleValue lvCut = LocaleValue.Parse(v.Value, this.Culture);
                        foreach (var lvV in lvCut)
                        {
                            if (lvV.Key == v.Key)
                            {
                                value = lvV.Value;
                                break;
                            }
                        }

                        lv[v.Key] = value;
                    }

                    property.SetValue(entity, lv);
                };
            }

            return base.BindReadAction(dataType, defaultAction);
        }

        public override Func<ISimpleProperty, object, object, string> BindToStringFunc(Type dataType, Func<ISimpleProperty, object, object, string> defaultFunc, out bool isCData)
        {
            if (typeof(ILocaleValue).IsAssignableFrom(dataType) && !IsSaveToDatabase)
            {
                // The value is written as plain text, not CDATA, and a null value produces a null
                // string.
                isCData = false;
                return (property, dataEntity, value) =>
                {
                    if (value == null)
                    {
                        return null;
                    }

                    StringBuilder sb = new StringBuilder();

                    foreach (var v in (ILocaleValue)value)
                    {
                        // Each entry becomes "/key/text" with slashes in the text doubled. For
                        // example, k1→"a/b" and k2 blank give "/k1/a//b/k2/", because a blank
                        // value writes only the key part.
                        sb.Append("/");
                        sb.Append(v.Key);
                        sb.Append("/");
                        if (!string.IsNullOrWhiteSpace(v.Value))
                        {
                            string text = v.Value;
                            // Values are unwrapped the same way as when reading: if the value
                            // re-parses to an entry under its own key, that inner text is written
                            // instead.
                            LocaleValue lvCut = LocaleValue.Parse(v.Value, this.Culture);
                            foreach (var lvV in lvCut)
                            {
                                if (lvV.Key == v.Key)
                                {
                                    text = lvV.Value;
                                    break;
                                }
                            }
                            sb.Append(text.Replace("/", "//"));
                        }
                    }

                    return sb.ToString();
                };
            }

            return base.BindToStringFunc(dataType, defaultFunc, out isCData);
        }
    }
}
