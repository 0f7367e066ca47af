/*
 * Downloads the text at a URL and returns it. Any failure is written to the error log and returns
 * an empty string. Callers therefore cannot tell an error from an empty response.
 */
using System;
using System.Net;
using System.Text;

namespace Base.Network
{
    /// <summary>
    /// 远程读取
    /// </summary>
    public class Down
    {
        /// <summary>
        /// 读取地址的文本，失败时为空
        /// </summary>
        public static string DownloadContent(string Url)
        {
            try
            {
                // The using block disposes the WebClient on both success and failure.
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(Url);
                }
            }
            catch (Exception ex) { Error.Error.WriteError(ex); }
            return "";
        }
    }
}
