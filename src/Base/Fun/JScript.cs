/*
 * Escapes text so it can sit inside a double-quoted JavaScript string literal.
 */
namespace Base.Fun
{
    /// <summary>
    /// 脚本字符串处理
    /// </summary>
    public class JScript
    {
        /// <summary>
        /// 转为双引号脚本字符串内容
        /// </summary>
        public static string htmltojavascriptNoD(string s)
        {
            // Backslashes are doubled first so the backslashes added by the later replacements are
            // not doubled again; for example, a"b becomes a\"b.
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }
    }
}
