/*
 * Carries one row of Manager_MenuClass between code and database, with every column held as a
 * string that starts empty so no property reads as null.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 管理菜单分组实体
    /// </summary>
    public class MenuClass
    {
        /// <summary>
        /// 自增ID
        /// </summary>
        public string Id
        {
            // Filled by the UI Add with the new identity, or by DirectoryNameIsExist with the
            // matching ID, or "" when no group matches.
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 上级ID
        /// </summary>
        public string Pid
        {
            get { return pid; }
            set { pid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 插件目录
        /// </summary>
        public string DirectoryName
        {
            // Links the group to a plugin directory; DirectoryNameIsExist and PathDel find groups
            // by this value.
            get { return directoryname; }
            set { directoryname = value; }
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public string Ishow
        {
            get { return ishow; }
            set { ishow = value; }
        }
        /// <summary>
        /// 是否系统
        /// </summary>
        public string Issys
        {
            get { return issys; }
            set { issys = value; }
        }
        /// <summary>
        /// Numeric columns are kept as strings, and the UI layer sends Pid, Ishow and Issys as
        /// Int32 parameters.
        /// </summary>
        private string id = "", pid = "", name = "", directoryname = "", ishow = "", issys = "";
    }
}
