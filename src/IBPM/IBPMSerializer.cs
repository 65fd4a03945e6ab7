/*
 * A Dcxml serializer for process elements that adds typed string and Base64 round trips. Its
 * static constructor initializes IBPMLoader if needed, so IBPMSerializeBinder.Current is built
 * before any instance can use it. Default lazily caches one serializer over that binder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kingdee.BOS.Orm.Metadata.DataEntity;
using Kingdee.BOS.Serialization;

namespace Kingdee.BOS.IBPM.Core
{
    /// <summary>
    /// Dcxml编码解码序列化
    /// 
    /// BOS书写的数据类型，都采用的是动态类型passer，对于IBPM采用IBPMSerializeBinder实例化序列化处理器
    /// </summary>
    public class IBPMSerializer : DcxmlSerializer
    {
        private static IBPMSerializer _default;
        public static IBPMSerializer Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new IBPMSerializer(IBPMSerializeBinder.Current);
                }
                return _default;
            }
        }

        static IBPMSerializer()
        {
            // This runs before the first instance is created or a static member is used, which is
            // why the parameterless constructor and Default see an initialized binder.
            if (!IBPMLoader.IsInitialized)
            {
                IBPMLoader.Initialize();
            }
        }

        public IBPMSerializer()
            : base(IBPMSerializeBinder.Current)
        {
        }

        public IBPMSerializer(DcxmlBinder binder)
            : base(binder)
        {
        }

        public IBPMSerializer(IEnumerable<IDataEntityType> dts)
            : base(dts)
        {
        }

        public T Deserialize<T>(string xml)
        {
            // The result is cast to T, so a document of another type raises InvalidCastException.
            return (T)this.DeserializeFromString(xml);
        }

        public string Serialize(object obj)
        {
            return this.SerializeToString(obj);
        }

        /// <summary>
        /// 对象序列化成xml后进行base64编码
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string SerializeToBase64(object obj)
        {
            string xml = Serialize(obj);
            // Produces the Base64 of the XML's UTF-8 bytes; DeserializeFromBase64 reverses exactly
            // this encoding.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
        }

        /// <summary>
        /// 从base64编码中反序列化成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="base64Code"></param>
        /// <returns></returns>
        public T DeserializeFromBase64<T>(string base64Code)
        {
            // Input that is not valid Base64 raises FormatException before any XML is parsed.
            byte[] bytes = Convert.FromBase64String(base64Code);
            string xml = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            return (T)this.DeserializeFromString(xml);
        }
    }
}
