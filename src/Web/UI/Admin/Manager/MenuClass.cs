/*
 * Runs the Manager_MenuClass queries for menu groups, with each method opening and disposing its
 * own Database connection. Add and DirectoryNameIsExist write the resulting ID back into the model
 * passed in. They report success by whether that ID is a positive integer. PathDel removes a
 * directory's groups together with their menu files.
 */
using System.Data;
using Base.Conn;
using Base.Fun;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 管理菜单分组
    /// </summary>
    public class MenuClass
    {
        /// <summary>
        /// 添加分组，回传ID
        /// </summary>
        public bool Add(ref Web.Model.Admin.Manager.MenuClass Model)
        {
            using (Database Sql = new Database())
            {
                // GetNewID runs the insert and reads @@IDENTITY on the same connection; ToString
                // turns a DBNull result into "".
                Model.Id = Sql.GetNewID("INSERT INTO [Manager_MenuClass]([Pid],[Name],[DirectoryName],[Ishow],[Issys]) VALUES(@Pid,@Name,@DirectoryName,@Ishow,@Issys)",
                    Sql.CreateParameter("@Pid", Model.Pid, DbType.Int32),
                    Sql.CreateParameter("@Name", Model.Name, DbType.String),
                    Sql.CreateParameter("@DirectoryName", Model.DirectoryName, DbType.String),
                    Sql.CreateParameter("@Ishow", Model.Ishow, DbType.Int32),
                    Sql.CreateParameter("@Issys", Model.Issys, DbType.Int32)).ToString();
            }
            // For example, "12" gives true, while "" or "0" gives false.
            return fun.pnumeric(Model.Id);
        }
        /// <summary>
        /// 插件目录的分组是否存在，回传ID
        /// </summary>
        public bool DirectoryNameIsExist(ref Web.Model.Admin.Manager.MenuClass Model)
        {
            using (Database Sql = new Database())
            {
                // No matching row gives "" through GetValue, so the check below returns false;
                // with several matches only the first ID is read.
                Model.Id = Sql.GetValue("SELECT [ID] FROM [Manager_MenuClass] WHERE [DirectoryName]=@DirectoryName", Sql.CreateParameter("@DirectoryName", Model.DirectoryName, DbType.String)).ToString();
            }
            return fun.pnumeric(Model.Id);
        }
        /// <summary>
        /// 删除插件目录的分组及其菜单文件
        /// </summary>
        public void PathDel(string DirectoryName)
        {
            using (Database Sql = new Database())
            {
                // The files are deleted first so the subquery can still find their groups; in the
                // reverse order those files would no longer match. Both statements share the one
                // parameter.
                Sql.ExeSql("DELETE FROM [Manager_MenuFiles] WHERE [Mcid] IN (SELECT [ID] FROM [Manager_MenuClass] WHERE [DirectoryName]=@DirectoryName);DELETE FROM [Manager_MenuClass] WHERE [DirectoryName]=@DirectoryName", Sql.CreateParameter("@DirectoryName", DirectoryName, DbType.String));
            }
        }
    }
}
