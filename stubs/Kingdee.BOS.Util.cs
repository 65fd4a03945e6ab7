// Stand-in for the Kingdee BOS platform's utilities (Kingdee.BOS.Util), with only the members that IBPM
// calls. Not Kingdee's code.
using System;
using System.Globalization;

namespace Kingdee.BOS.Util
{
    public static class ObjectUtils
    {
        public static bool IsNullOrEmptyOrWhiteSpace(object value)
        {
            return value == null || string.IsNullOrWhiteSpace(value.ToString());
        }

        public static string GetString(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int Object2Int(object value, int defaultValue)
        {
            int result;
            return int.TryParse(GetString(value), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }

    public static class StringUtils
    {
        public static bool EqualsIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
