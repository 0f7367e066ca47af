/*
 * Carries one row of Manager_MenuFiles, a menu entry that belongs to a group through Mcid. All
 * values are strings that start empty.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>
    /// 管理菜单文件实体
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// 菜单分组ID
        /// </summary>
        public string Mcid
        {
            // Must hold the Id of a Manager_MenuClass row; PathDel removes files whose Mcid points
            // at the groups being deleted.
            get { return mcid; }
            set { mcid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        /// <summary>
        /// 地址
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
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
        /// Starting values are empty strings, so an unset property never reads as null.
        /// </summary>
        private string mcid = "", filename = "", url = "", ishow = "", issys = "";
    }
}
