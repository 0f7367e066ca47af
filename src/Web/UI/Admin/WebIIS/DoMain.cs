/*
 * Reads every sub-site Path from WebIIS_DoMain in id order into a list of models. The site tests
 * register their Sub folder here, and installs then also write the plugin's dll and web.config
 * entries into that folder.
 */
using System.Collections.Generic;
using System.Data;
using Base.Conn;

namespace Web.UI.Admin.WebIIS
{
    /// <summary>
    /// 子站点
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// 读取全部子站点
        /// </summary>
        public static List<Web.Model.Admin.WebIIS.DoMain> ViewDataTable()
        {
            List<Web.Model.Admin.WebIIS.DoMain> list = new List<Web.Model.Admin.WebIIS.DoMain>();
            using (Database Sql = new Database())
            {
                // Only the Path column is selected, so every other model field keeps its default
                // value.
                foreach (DataRow row in Sql.GetData("SELECT [Path] FROM [WebIIS_DoMain] order by [id]").Rows)
                {
                    Web.Model.Admin.WebIIS.DoMain model = new Web.Model.Admin.WebIIS.DoMain();
                    model.Path = row[0].ToString();
                    list.Add(model);
                }
            }
            // An empty table yields an empty list, never null.
            return list;
        }
    }
}
