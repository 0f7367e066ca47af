/*
 * Builds a paging JSON object with page and total. When rows exist, it adds a rows array in which
 * each row carries its first column as id and all its columns as cells. Every value is escaped
 * with the JavaScript string escaper and written as a string.
 */
using System.Data;
using System.Text;
using Base.Fun;

namespace Base.Page
{
    /// <summary>
    /// Json输出
    /// </summary>
    public class Json
    {
        /// <summary>
        /// 数据表转为分页Json
        /// </summary>
        public static string DataTable2Json(int Page, int Total, DataTable dt)
        {
            StringBuilder JsonString = new StringBuilder();
            JsonString.Append("{\"page\":" + Page + ",\"total\":" + Total);
            // With no rows the rows key is left out entirely, giving for example
            // {"page":1,"total":0}.
            if (dt.Rows.Count > 0)
            {
                JsonString.Append(",\"rows\": [");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The first column serves as id and is also repeated as the first cell; for
                    // example, the row (5, "A") gives {"id":"5", "cell":["5","A"]}.
                    JsonString.Append((i > 0 ? "," : "") + "{\"id\":\"" + JScript.htmltojavascriptNoD(dt.Rows[i][0].ToString()) + "\", \"cell\":[");
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        JsonString.Append((j > 0 ? "," : "") + "\"" + JScript.htmltojavascriptNoD(dt.Rows[i][j].ToString()) + "\"");
                    }
                    JsonString.Append("]}");
                }
                JsonString.Append("]");
            }
            JsonString.Append("}");
            return JsonString.ToString();
        }
    }
}
