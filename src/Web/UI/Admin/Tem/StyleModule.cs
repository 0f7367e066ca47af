/*
 * Reads one row's Content from Tem_StyleModule by ID and writes it unchanged to
 * TemPlate/StyleModule/<ID>.html under the site's real directory.
 */
using System.Data;
using Base.Conn;
using Base.IO;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 样式模块
    /// </summary>
    public class StyleModule
    {
        /// <summary>
        /// 把样式模块内容写成TemPlate/StyleModule/ID.html
        /// </summary>
        public void ViewCreate(string ID)
        {
            using (Database Sql = new Database())
            {
                string content = Sql.GetValue("SELECT [Content] FROM [Tem_StyleModule] WHERE [ID]=@ID", Sql.CreateParameter("@ID", ID, DbType.Int32)).ToString();
                // The file name uses ID as given, which is the path the install test reads back
                // for a package's style module.
                File.createfile(content, Base.Fun.Management.RealDirectory() + "TemPlate/StyleModule/" + ID + ".html");
            }
        }
    }
}
