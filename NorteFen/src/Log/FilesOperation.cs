/*
 * Appends text to log files and creates the target directory when it is missing. The lock object
 * is static, so writes made through any instance are serialized.
 */
using System;
using System.IO;
using System.Text;

namespace NorteFen.Log
{
  internal class FilesOperation
  {
    private static readonly object lockHelper = new object();

    /// <summary>
    /// 保存入文件，若path路径不存在则会自动创建路径
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="fileName">文件名</param>
    /// <param name="content">文件内容</param>
    /// <param name="encoding">文件编号格式</param>
    /// <returns>创建成功返回：true，创建失败返回：false</returns>
    public bool SaveFile(string path, string fileName, string content, string encoding = "UTF-8")
    {
      try
      {
        bool result = false;
        lock (lockHelper)
        {
          try
          {
            // The result is ignored because CreateDirectory also returns false when the directory
            // already exists.
            CreateDirectory(path);
            // The file path is plain concatenation, so path must end with a separator.
            // FileMode.Append creates the file when it is absent and writes at its end otherwise.
            using (FileStream fileStream = new FileStream(path + fileName, FileMode.Append, FileAccess.Write))
            {
              // An unknown encoding name throws, and the inner catch turns that into a false
              // result.
              using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.GetEncoding(encoding)))
              {
                streamWriter.Write(content);
              }
            }
            result = true;
          }
          catch
          {
          }
        }

        return result;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// 创建路径
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns>创建成功返回：true，创建失败返回：false</returns>
    public bool CreateDirectory(string path)
    {
      try
      {
        if (!Directory.Exists(path))
        {
          Directory.CreateDirectory(path);
        }
        else
        {
          // False is returned both for an existing directory and for a failed creation, so false
          // alone does not mean failure.
          return false;
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }
  }
}
