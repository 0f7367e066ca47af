/*
 * Small helpers for checking numeric request text, making short random strings and replacing text.
 */
using System;
using System.Globalization;

namespace Base.Fun
{
    /// <summary>
    /// 常用函数
    /// </summary>
    public class fun
    {
        /// <summary>
        /// 是整数时原样返回，否则为0
        /// </summary>
        public static string IsZero(string s)
        {
            int n;
            // NumberStyles.None accepts digits only, with no sign, spaces or separators. For
            // example, "12" stays "12", while "-3", " 5" and "99999999999" (which overflows int)
            // give "0".
            return int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out n) ? s : "0";
        }
        /// <summary>
        /// 是否为大于0的整数
        /// </summary>
        public static bool pnumeric(string s)
        {
            int n;
            // For example, "7" is true, while "0" and "" are false.
            return int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out n) && n > 0;
        }
        /// <summary>
        /// 由GUID取指定长度的随机字符串
        /// </summary>
        public static string GetGuidRandom(int Length, string Type)
        {
            // The "N" format yields 32 hexadecimal digits without hyphens, so Length must be
            // between 0 and 32 or Substring throws.
            return Guid.NewGuid().ToString("N").Substring(0, Length);
        }
        /// <summary>
        /// 替换字符串
        /// </summary>
        public static string Replace(string s, string OldValue, string NewValue)
        {
            // Replaces every occurrence; an empty OldValue makes String.Replace throw.
            return s.Replace(OldValue, NewValue);
        }
    }
}
