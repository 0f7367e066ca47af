/*
 * Counts and inserts Manager_MenuFiles rows for menu entries, opening a new connection for each
 * call. GetFileNameCount lets a caller check for a duplicate name within a group before calling
 * Add. Add itself does no such check.
 */
using System.Data;
using Base.Conn;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 管理菜单文件
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// 分组下同名菜单数
        /// </summary>
        public int GetFileNameCount(string Mcid, string FileName)
        {
            using (Database Sql = new Database())
            {
                // COUNT(*) always returns one row, so GetValue never substitutes "" and int.Parse
                // receives a number.
                return int.Parse(Sql.GetValue("SELECT COUNT(*) FROM [Manager_MenuFiles] WHERE [Mcid]=@Mcid AND [FileName]=@FileName", Sql.CreateParameter("@Mcid", Mcid, DbType.Int32), Sql.CreateParameter("@FileName", FileName, DbType.String)).ToString());
            }
        }
        /// <summary>
        /// 添加菜单文件
        /// </summary>
        public void Add(ref Web.Model.Admin.Manager.MenuFiles Model)
        {
            using (Database Sql = new Database())
            {
                // The new row's ID is not read back, so Model is left unchanged.
                Sql.ExeSql("INSERT INTO [Manager_MenuFiles]([Mcid],[FileName],[Url],[Ishow],[Issys]) VALUES(@Mcid,@FileName,@Url,@Ishow,@Issys)",
                    Sql.CreateParameter("@Mcid", Model.Mcid, DbType.Int32),
                    Sql.CreateParameter("@FileName", Model.FileName, DbType.String),
                    Sql.CreateParameter("@Url", Model.Url, DbType.String),
                    Sql.CreateParameter("@Ishow", Model.Ishow, DbType.Int32),
                    Sql.CreateParameter("@Issys", Model.Issys, DbType.Int32));
            }
        }
    }
}
