/*
 * Reads a named request value, preferring the posted form over the query string. Callers never
 * receive null.
 */
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 读取请求
    /// </summary>
    public class Fetch
    {
        /// <summary>
        /// 读取提交或地址参数，没有时为空
        /// </summary>
        public static string getpost(string Name)
        {
            // Outside a request there is no context, so "" is returned without touching Request.
            if (HttpContext.Current == null) { return ""; }
            HttpRequest request = HttpContext.Current.Request;
            return request.Form[Name] ?? request.QueryString[Name] ?? "";
        }
    }
}
