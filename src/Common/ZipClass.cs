/*
 * Extracts every entry of a zip archive under a target folder, overwriting existing files. Any
 * failure is logged and returns false, and files written before the failure stay in place.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Common
{
    public class ZipClass
    {
        // 解压到目录（覆盖同名文件），出错返回 false
        public static bool UnZip(string zipFile, string targetDir)
        {
            try
            {
                string root = Path.GetFullPath(targetDir);
                using (ZipArchive zip = ZipFile.OpenRead(zipFile))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string path = Path.Combine(root, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Directory entries have an empty Name, so for them only the folder is
                        // created.
                        if (entry.Name != "")
                        {
                            entry.ExtractToFile(path, true);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // A file that is not a zip fails at OpenRead and ends here.
                PublicClass.log("解压 " + zipFile + " 失败：" + e.Message);
                return false;
            }
        }
    }
}
