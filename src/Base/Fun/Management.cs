/*
 * Resolves site paths: the physical base directory of the app domain, the management directory's
 * virtual path from the ManagementDirectory app setting, and the two joined into a physical path.
 */
using System;
using System.Configuration;

namespace Base.Fun
{
    /// <summary>
    /// 站点与管理目录
    /// </summary>
    public class Management
    {
        /// <summary>
        /// 站点物理根目录
        /// </summary>
        public static string RealDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
        /// <summary>
        /// 管理目录虚拟路径
        /// </summary>
        public static string GetDirectory()
        {
            return ConfigurationManager.AppSettings["ManagementDirectory"];
        }
        /// <summary>
        /// 管理目录物理路径
        /// </summary>
        public static string RealManagementDirectory()
        {
            // The leading slash is trimmed so the virtual path appends to the physical base
            // directory; for example, "/Admin/" becomes "Admin/". A missing setting gives null,
            // and TrimStart then throws.
            return RealDirectory() + GetDirectory().TrimStart('/');
        }
    }
}
