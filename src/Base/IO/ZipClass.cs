/*
 * Extracts a zip archive into a directory and reports success as a boolean, logging any exception
 * to the error log instead of throwing.
 */
using System;
using System.IO.Compression;

namespace Base.IO
{
    /// <summary>
    /// 压缩包操作
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// 解压到目录，成功为真
        /// </summary>
        public bool UnZipFile(string ZipFilePath, string DirPath)
        {
            try
            {
                // ExtractToDirectory throws if a file it would write already exists, so extracting
                // again into the same directory returns false.
                ZipFile.ExtractToDirectory(ZipFilePath, DirPath);
                return true;
            }
            catch (Exception ex) { Error.Error.WriteError(ex); }
            return false;
        }
    }
}
