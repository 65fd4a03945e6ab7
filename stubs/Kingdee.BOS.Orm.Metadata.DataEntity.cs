// Stand-in for the Kingdee BOS platform's entity metadata (Kingdee.BOS.Orm.Metadata.DataEntity): entity
// types and simple properties over CLR classes, with only the members that IBPM and the stand-in's
// serializer call. Not Kingdee's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Kingdee.BOS.Orm.Metadata.DataEntity
{
    /// <summary>
    /// 实体类型
    /// </summary>
    public interface IDataEntityType
    {
        string Name { get; }

        object CreateInstance();

        IEnumerable<ISimpleProperty> Properties { get; }
    }

    /// <summary>
    /// 简单属性
    /// </summary>
    public interface ISimpleProperty
    {
        string Name { get; }

        Type PropertyType { get; }

        object GetValue(object dataEntity);

        void SetValue(object dataEntity, object value);
    }

    internal class ClrDataEntityType : IDataEntityType
    {
        public ClrDataEntityType(string name, Type type)
        {
            Name = name;
            Type = type;
            Properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite)
                .Select(p => (ISimpleProperty)new ClrSimpleProperty(p))
                .ToList();
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public IEnumerable<ISimpleProperty> Properties { get; private set; }

        public object CreateInstance()
        {
            return Activator.CreateInstance(Type);
        }
    }

    internal class ClrSimpleProperty : ISimpleProperty
    {
        private readonly PropertyInfo _property;

        public ClrSimpleProperty(PropertyInfo property)
        {
            _property = property;
        }

        public string Name
        {
            get { return _property.Name; }
        }

        public Type PropertyType
        {
            get { return _property.PropertyType; }
        }

        public object GetValue(object dataEntity)
        {
            return _property.GetValue(dataEntity);
        }

        public void SetValue(object dataEntity, object value)
        {
            _property.SetValue(dataEntity, value);
        }
    }
}
