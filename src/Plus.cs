/*
 * Handles admin plugin requests. For each request it reads id and action from the form or query
 * string and fills a new Manage object. It then calls one Manage operation and writes a short text
 * or JSON reply. Replies use "1" for success and "0" for failure, and a failed install adds the
 * message returned by Manage. An unknown or missing action writes nothing.
 */
using System.Web;
using System.Web.Script.Serialization;
using Base.Fun;

namespace Management
{
    /// <summary>
    /// 插件管理请求入口Admin/Plus.ashx，按action执行一项操作
    /// </summary>
    public class Plus : IHttpHandler
    {
        /// <summary>
        /// 不重用
        /// </summary>
        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new handler for each request instead of
            // reusing this instance.
            get { return false; }
        }
        /// <summary>
        /// 执行请求
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            Manage plus = new Manage();
            plus.ID = Fetch.getpost("id");
            string message = "";
            switch (Fetch.getpost("action"))
            {
                case "list":
                    plus.Title = Fetch.getpost("keyword");
                    // A non-numeric rp becomes 0 through IsZero before parsing, so int.Parse does
                    // not throw.
                    context.Response.Write(plus.View(int.Parse(fun.IsZero(Fetch.getpost("rp"))), Fetch.getpost("type")));
                    break;
                case "install":
                    plus.Path = Fetch.getpost("path");
                    // The conditional operator binds more loosely than +, so this reads ok ? "1" :
                    // ("0" + message); for example, a failure with message "exists" writes
                    // "0exists".
                    context.Response.Write(plus.Install(Fetch.getpost("file"), ref message) ? "1" : "0" + message);
                    break;
                case "uninstall":
                    context.Response.Write(plus.UnInstall() ? "1" : "0");
                    break;
                case "del":
                    plus.Del();
                    context.Response.Write("1");
                    break;
                case "view":
                    // On success the Manage object's public properties are serialized; otherwise
                    // an empty JSON object is written.
                    context.Response.Write(plus.View() ? new JavaScriptSerializer().Serialize(plus) : "{}");
                    break;
                case "exist":
                    plus.PlusID = Fetch.getpost("plusid");
                    context.Response.Write(plus.isexist() ? "1" : "0");
                    break;
                case "createjs":
                    Manage.CreateJs();
                    context.Response.Write("1");
                    break;
                case "fieldcall":
                    context.Response.Write(Manage.ReadFieldCallList(Fetch.getpost("id")));
                    break;
                case "js":
                    context.Response.Write(Manage.ReadJavascript(Fetch.getpost("path"), Fetch.getpost("namelist"), Fetch.getpost("namepass")));
                    break;
            }
        }
    }
}
