// Stand-in for the Kingdee BOS platform (Kingdee.BOS): the context, multi-language texts and the
// initialization error, with only the members that IBPM calls. Not Kingdee's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Kingdee.BOS
{
    /// <summary>
    /// 业务上下文（占位）
    /// </summary>
    public class Context
    {
    }

    /// <summary>
    /// 多语言文本：按LCID存取
    /// </summary>
    public interface ILocaleValue : IEnumerable<KeyValuePair<int, string>>
    {
        string this[int lcid] { get; set; }
    }

    /// <summary>
    /// 多语言文本，文本形式为 /2052/文本/1033/text，文本中的 / 写作 //
    /// </summary>
    public class LocaleValue : ILocaleValue
    {
        private readonly Dictionary<int, string> _values = new Dictionary<int, string>();

        public string this[int lcid]
        {
            get
            {
                string value;
                return _values.TryGetValue(lcid, out value) ? value : null;
            }
            set { _values[lcid] = value; }
        }

        /// <summary>
        /// 解析 /LCID/文本 形式；不是该形式的字符串作为culture语言的文本
        /// </summary>
        public static LocaleValue Parse(string text, CultureInfo culture)
        {
            LocaleValue result = new LocaleValue();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            int i = 0;
            while (i < text.Length && text[i] == '/')
            {
                int keyEnd = text.IndexOf('/', i + 1);
                int lcid;
                if (keyEnd < 0 || !int.TryParse(text.Substring(i + 1, keyEnd - i - 1), NumberStyles.None, CultureInfo.InvariantCulture, out lcid))
                {
                    break;
                }
                StringBuilder sb = new StringBuilder();
                i = keyEnd + 1;
                while (i < text.Length && (text[i] != '/' || (i + 1 < text.Length && text[i + 1] == '/')))
                {
                    sb.Append(text[i]);
                    i += text[i] == '/' ? 2 : 1;
                }
                result[lcid] = sb.ToString();
            }
            if (i < text.Length)
            {
                result = new LocaleValue();
                result[culture.LCID] = text;
            }
            return result;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var v in _values)
            {
                sb.Append('/').Append(v.Key).Append('/').Append((v.Value ?? string.Empty).Replace("/", "//"));
            }
            return sb.ToString();
        }

        public IEnumerator<KeyValuePair<int, string>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// 初始化异常
    /// </summary>
    public class InitializeException : Exception
    {
        public InitializeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
