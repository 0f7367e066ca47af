/*
 * Appends each exception, with a timestamp and its full ToString text including the stack trace,
 * to App_Data/Error.txt under the application base directory.
 */
using System;

namespace Base.Error
{
    /// <summary>
    /// 错误日志
    /// </summary>
    public class Error
    {
        /// <summary>
        /// 记录错误，写入App_Data/Error.txt
        /// </summary>
        public static void WriteError(Exception ex)
        {
            System.IO.File.AppendAllText(Fun.Management.RealDirectory() + "App_Data/Error.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex + "\r\n");
        }
    }
}
