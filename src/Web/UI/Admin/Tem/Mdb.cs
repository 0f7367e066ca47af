/*
 * Maintains content-model records in Tem_Mdb and their fields in Tem_Mdb_Word. It also regenerates
 * JavaScript files under the management directory that list them. CreateJS writes every model's ID
 * and title to Js/Mdb.js, newest first. Create writes one model's field names and titles to
 * Js/Mdb/ID.js. Both go through WriteJs, which writes an array assignment followed by one push per
 * row.
 */
using System.Data;
using System.Text;
using Base.Conn;
using Base.Fun;
using Base.IO;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class Mdb
    {
        /// <summary>
        /// 删除该表名的模型及其字段
        /// </summary>
        public void DelTableName(string TableName)
        {
            using (Database Sql = new Database())
            {
                // Field rows are deleted first so the subquery can still find their models by
                // TableName.
                Sql.ExeSql("DELETE FROM [Tem_Mdb_Word] WHERE [MdbID] IN (SELECT [ID] FROM [Tem_Mdb] WHERE [TableName]=@TableName);DELETE FROM [Tem_Mdb] WHERE [TableName]=@TableName", Sql.CreateParameter("@TableName", TableName, DbType.String));
            }
        }
        /// <summary>
        /// 生成模型列表脚本Js/Mdb.js
        /// </summary>
        public void CreateJS()
        {
            using (Database Sql = new Database())
            {
                WriteJs("Menu_Mdb", Sql.GetData("SELECT [ID],[Title] FROM [Tem_Mdb] order by [id] desc"), "Js/Mdb.js");
            }
        }
        /// <summary>
        /// 生成该模型的表单脚本Js/Mdb/ID.js
        /// </summary>
        public static void Create(string ID)
        {
            using (Database Sql = new Database())
            {
                WriteJs("Mdb_Word", Sql.GetData("SELECT [FieldName],[Title] FROM [Tem_Mdb_Word] WHERE [MdbID]=@MdbID order by [id]", Sql.CreateParameter("@MdbID", ID, DbType.Int32)), "Js/Mdb/" + ID + ".js");
            }
        }
        /// <summary>
        /// 把两列数据写成管理目录下的脚本数组
        /// </summary>
        private static void WriteJs(string Name, DataTable dt, string FileName)
        {
            // For example, the rows (3, "News") and (1, "Page") give
            // Menu_Mdb=[];Menu_Mdb.push(["3", "News"]);Menu_Mdb.push(["1", "Page"]);
            StringBuilder js = new StringBuilder(Name + "=[];");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only the first two columns are read, so each query must select the key first and
                // the label second.
                js.Append(Name + ".push([\"" + JScript.htmltojavascriptNoD(dt.Rows[i][0].ToString()) + "\", \"" + JScript.htmltojavascriptNoD(dt.Rows[i][1].ToString()) + "\"]);");
            }
            // The table is disposed once its rows have been turned into script.
            dt.Dispose();
            // createfile creates the Js or Js/Mdb folder if it is missing and overwrites any
            // earlier script.
            File.createfile(js.ToString(), Base.Fun.Management.RealManagementDirectory() + FileName);
        }
    }
}
