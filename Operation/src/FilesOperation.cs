/*
 * Writes text to disk and copies directory trees. SaveFile makes sure the target folder exists,
 * then appends the text to path plus file name in the named encoding. It reports success as a bool
 * and swallows every failure. copyDirectory copies the top-level files through copyFile, then
 * recurses into each subfolder, overwriting destination files that already exist.
 */
using System;
using System.IO;
using System.Text;
namespace Operation
{
    /// <summary>
    /// 模块名称:文件操作
    /// 模块功能:文件操作类
    /// </summary>
    public class FilesOperation
    {
        /// <summary>
        /// Lock object for SaveFile. It belongs to the instance, so it only orders writes made
        /// through the same FilesOperation object.
        /// </summary>
        private Object lockHelper = new Object();
        /// <summary>
        /// 保存内容 
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="path">路径</param>
        /// <param name="encoding">编码方式</param>
        public bool SaveFile(string path, string fileName, string content,string encoding="UTF-8")
        {
            // Stays false unless the append finishes, so any exception from folder creation,
            // encoding lookup or writing yields false.
            bool bSave = false;
            try
            {

                lock (lockHelper)
                {
                    try
                    {
                        // The result is ignored because CreateDirectory returns false both when
                        // the folder already exists and when creation fails. A real failure shows
                        // up as the FileStream error below.
                        CreateDirectory(path);
                        // The full path is plain concatenation, so path must end with a separator.
                        // Append creates the file if it is missing and otherwise writes after its
                        // current end.
                        using (FileStream fs = new FileStream(path + fileName, FileMode.Append, FileAccess.Write))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(encoding)))
                            {
                                sw.Write(content);
                            }
                        }
                        bSave = true;
                    }
                    catch { }
                    finally { }
                }
                return bSave;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="path">路径</param>
        public bool CreateDirectory(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                else { return false; }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static void copyDirectory(string sourceDirectory, string destDirectory)
        {
            if (!Directory.Exists(sourceDirectory))
            {
                // A missing source is created empty, so the copy then produces an empty
                // destination instead of throwing.
                Directory.CreateDirectory(sourceDirectory);
            }
            if (!Directory.Exists(destDirectory))
            {
                Directory.CreateDirectory(destDirectory);
            }
            copyFile(sourceDirectory, destDirectory);
            //是否有文件夹
            string[] directionName = Directory.GetDirectories(sourceDirectory);
            foreach (string directionPath in directionName)
            {
                // The subfolder name is the child path with the source prefix removed. With source
                // C:\a\ and child C:\a\b, the destination becomes the dest folder, a backslash,
                // then b.
                string destDirectionName = destDirectory + @"\" + directionPath.Substring(sourceDirectory.Length);
                copyDirectory(directionPath, destDirectionName);
            }
        }

        public static void copyFile(string sourceDirectory, string destDirectory)
        {
            //获取所有文件名称
            string[] fileName = Directory.GetFiles(sourceDirectory);
            foreach (string filePath in fileName)
            {
                string destFileName = destDirectory + @"\" + filePath.Substring(sourceDirectory.Length);
                // Existing destination files are overwritten, and new ones are copied with the
                // overload that does not overwrite.
                if (File.Exists(destFileName))
                {
                    File.Copy(filePath, destFileName, true);

                }
                else
                    File.Copy(filePath, destFileName);
            }

        }
    }
}
