/*
 * Holds one sub-site's directory path in a property backed by a private field.
 */
namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// 子站点实体
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// 子站点目录
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// Starts as "" so an unassigned Path is never null; the setter stores null unchanged.
        /// </summary>
        private string path = "";
    }
}
