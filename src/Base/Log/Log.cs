/*
 * Appends one timestamped line, holding an operation type number and a table name, to
 * App_Data/Log.txt under the application base directory.
 */
using System;

namespace Base.Log
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 记录操作，写入App_Data/Log.txt
        /// </summary>
        public static void Add(int Type, string Table)
        {
            System.IO.File.AppendAllText(Fun.Management.RealDirectory() + "App_Data/Log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Type + " " + Table + "\r\n");
        }
    }
}
