/*
 * Wraps file reading, writing, copying and deleting. A missing file gives an empty result or a
 * no-op, and writes and copies create their parent directories first.
 */
using System.IO;

namespace Base.IO
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public class File
    {
        /// <summary>
        /// 以UTF-8写文件，自动建目录
        /// </summary>
        public static void createfile(string Content, string FilePath)
        {
            // The parent directory is created first so writing into a new folder does not throw.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // WriteAllText without an encoding writes UTF-8 and replaces any existing content.
            System.IO.File.WriteAllText(FilePath, Content);
        }
        /// <summary>
        /// 读文件，不存在时为空
        /// </summary>
        public static string ReadFile(string FilePath)
        {
            // A missing file gives "" instead of an exception.
            return isexist(FilePath) ? System.IO.File.ReadAllText(FilePath) : "";
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        public static void DelFile(string FilePath)
        {
            if (isexist(FilePath)) { System.IO.File.Delete(FilePath); }
        }
        /// <summary>
        /// 文件是否存在
        /// </summary>
        public static bool isexist(string FilePath)
        {
            return System.IO.File.Exists(FilePath);
        }
        /// <summary>
        /// 复制文件，覆盖已有
        /// </summary>
        public static void CopyFile(string From, string To)
        {
            // The destination folder is created before the copy, and an existing target file is
            // overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(To));
            System.IO.File.Copy(From, To, true);
        }
    }
}
