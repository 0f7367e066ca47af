/*
 * Wraps directory operations: listing the names of files and subdirectories, making sure a
 * directory exists, copying a whole tree and deleting one. The listing methods return bare names
 * rather than full paths. They return an empty list when the directory is missing, so callers need
 * no existence check first. CopyDir recurses through subdirectories, overwriting any files already
 * at the target.
 */
using System.Collections.Generic;
using System.IO;

namespace Base.IO
{
    /// <summary>
    /// 目录操作
    /// </summary>
    public class Dir
    {
        /// <summary>
        /// 读取目录下符合的文件名，目录不存在时为空
        /// </summary>
        public static List<string> ReadDirFile(string DirPath, string Pattern)
        {
            List<string> list = new List<string>();
            if (Directory.Exists(DirPath))
            {
                // Pattern takes Directory.GetFiles wildcards such as "*.xml" and matches only the
                // top level, not subdirectories.
                foreach (string f in Directory.GetFiles(DirPath, Pattern))
                {
                    // The directory part is stripped, so "C:\a\b.txt" is listed as "b.txt".
                    list.Add(Path.GetFileName(f));
                }
            }
            return list;
        }
        /// <summary>
        /// 读取子目录名，目录不存在时为空
        /// </summary>
        public static List<string> ReadDir(string DirPath)
        {
            List<string> list = new List<string>();
            if (Directory.Exists(DirPath))
            {
                foreach (string d in Directory.GetDirectories(DirPath))
                {
                    // For a directory path, GetFileName returns its last segment, which is the
                    // subdirectory's name.
                    list.Add(Path.GetFileName(d));
                }
            }
            return list;
        }
        /// <summary>
        /// 目录不存在时建立
        /// </summary>
        public static void CheckDir(string DirPath)
        {
            // CreateDirectory does nothing when the directory exists and creates any missing
            // parent directories.
            Directory.CreateDirectory(DirPath);
        }
        /// <summary>
        /// 复制整个目录，覆盖已有
        /// </summary>
        public static void CopyDir(string From, string To)
        {
            // The target is created first so the File.Copy calls have a destination; a missing
            // From throws at GetFiles.
            Directory.CreateDirectory(To);
            foreach (string f in Directory.GetFiles(From))
            {
                System.IO.File.Copy(f, Path.Combine(To, Path.GetFileName(f)), true);
            }
            foreach (string d in Directory.GetDirectories(From))
            {
                // Each subdirectory is copied by recursion into a same-named folder under To,
                // mirroring the whole tree.
                CopyDir(d, Path.Combine(To, Path.GetFileName(d)));
            }
        }
        /// <summary>
        /// 删除整个目录
        /// </summary>
        public static void DelDir(string DirPath)
        {
            // Recursive delete removes all contents; an absent path is ignored.
            if (Directory.Exists(DirPath)) { Directory.Delete(DirPath, true); }
        }
    }
}
