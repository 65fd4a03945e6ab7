/*
 * Binds element names to each type marked with DataEntityTypeAttribute in a set of assemblies. One
 * shared instance is held in Current once InitializeBinder has run. It also strips the generic
 * arity marker from element names. It handles ILocaleValue properties with its own equality, read
 * and write rules, always, and without the merging and unwrapping that IBPMFlowDcxmlBinder does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Orm.DataEntity;
using Kingdee.BOS.Orm.Metadata.DataEntity;
using Kingdee.BOS.Serialization;
using Kingdee.BOS.IBPM.Model.Element;
using Kingdee.BOS.IBPM.Model;

namespace Kingdee.BOS.IBPM.Core
{
    /// <summary>
    /// IBPM序列化动态类型绑定
    /// </summary>
    internal class IBPMSerializeBinder : ListDcxmlBinder
    {
        /// <summary>
        /// Null until InitializeBinder runs. Each later call replaces it with a binder built from
        /// the new assembly list.
        /// </summary>
        private static IBPMSerializeBinder _current;
        private static readonly Type T_ATTR_DATAENTITYTYPE = typeof(DataEntityTypeAttribute);

        /// <summary>
        /// 构造IBPM序列化处理器
        /// 继承ListDcxmlBinder
        /// </summary>
        /// <param name="dts"></param>
        private IBPMSerializeBinder(IEnumerable<IDataEntityType> dts)
            : base(dts)
        {
        }


        public static IBPMSerializeBinder Current
        {
            get { return _current; }
        }

        public static void InitializeBinder(IEnumerable<Assembly> assemblies)
        {
            List<IDataEntityType> dts = new List<IDataEntityType>(50);
            foreach (Assembly assembly in assemblies)
            {
                foreach (var type in assembly.GetTypes())
                {
                    // Only types that carry the attribute are collected. A type whose metadata
                    // cannot be built stops the whole scan with an InitializeException that names
                    // it, and Current is left as it was.
                    if (Attribute.IsDefined(type, T_ATTR_DATAENTITYTYPE))
                    {
                        try
                        {
                            dts.Add(OrmUtils.GetDataEntityType(type));
                        }
                        catch (Exception ex)
                        {
                            throw new InitializeException("Fail to parse element to IDataEntityType: " + type.FullName, ex);
                        }
                    }
                }
            }

            _current = new IBPMSerializeBinder(dts);
        }

        public override IDataEntityType GetDataEntityType(object dataEntity)
        {
            // When the initial type list lacks the object's type, this falls back to reflecting
            // its runtime type. A null entity still gives null.
            IDataEntityType dt = base.GetDataEntityType(dataEntity);
            if (dt == null && dataEntity != null)
            {
                dt = OrmUtils.GetDataEntityType(dataEntity.GetType());
            }

            return dt;
        }

        public override string BindToName(IDataEntityType dt)
        {
            string elementName = base.BindToName(dt);

            // Removes the "`1" suffix of single-parameter generic types, so a type named Foo`1 is
            // written as Foo. Other suffixes such as `2 are kept.
            return elementName.Replace("`1", string.Empty);
        }

        public override Func<object, object, bool> BindEqualsFunc(Type dataType, Func<object, object, bool> defaultFunc)
        {
            // Two locale values are equal when both are null, or when they have equal entry counts
            // and each key of the first maps to an ordinally equal string in the second.
            if (typeof(ILocaleValue).IsAssignableFrom(dataType))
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

        protected override Action<ISimpleProperty, XmlReader, object> BindReadAction(Type dataType, Action<ISimpleProperty, XmlReader, object> defaultAction)
        {
            if (typeof(ILocaleValue).IsAssignableFrom(dataType))
            {
                return (property, reader, entity) =>
                {
                    string valueStr = reader.ReadString();
                    // Empty element text leaves the property untouched. Otherwise the parsed value
                    // replaces the whole property instead of merging into it.
                    if (!string.IsNullOrEmpty(valueStr))
                    {
                        ILocaleValue lv = LocaleValue.Parse(valueStr, this.Culture);
                        property.SetValue(entity, lv);
                    }
                };
            }

            return base.BindReadAction(dataType, defaultAction);
        }


        public override Func<ISimpleProperty, object, object, string> BindToStringFunc(Type dataType, Func<ISimpleProperty, object, object, string> defaultFunc, out bool isCData)
        {
            if (typeof(ILocaleValue).IsAssignableFrom(dataType))
            {
                // The value is written as plain text, and a null value gives a null string.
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
                        // Each entry is written as "/key/value" with slashes in the value doubled.
                        // A null value adds nothing after the key's closing slash, so k→null gives
                        // "/k/".
                        sb.Append("/");
                        sb.Append(v.Key);
                        sb.Append("/");
                        sb.Append(v.Value?.Replace("/", "//"));
                    }

                    return sb.ToString();
                };
            }

            return base.BindToStringFunc(dataType, defaultFunc, out isCData);
        }
    }
}
