/*
 * Saves a DataTable to an XML file together with its schema and reads it back. D_User uses these
 * methods to persist Mtd's authority tables when Mtd.UseXml is set.
 */
using System.Data;
using System.IO;

namespace UserAuthority.DAL
{
    /// <summary>
    /// 数据访问类的公共方法
    /// </summary>
    public class D_Common
    {
        /// <summary>
        /// 将表连同结构写入XML文件, _ReadXmlToDt可读回
        /// </summary>
        protected void _SaveDtToXml(string pFilePath, DataTable pDt)
        {
            // DataTable.WriteXml refuses a table without a name, so the file name is used instead;
            // for example, cfg/Auth.xml gives Auth. pFilePath must include a directory part for
            // the next line.
            if (string.IsNullOrEmpty(pDt.TableName))
                pDt.TableName = Path.GetFileNameWithoutExtension(pFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(pFilePath));
            // Writing the schema is what lets _ReadXmlToDt rebuild the columns into a new, empty
            // DataTable.
            pDt.WriteXml(pFilePath, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// 读取_SaveDtToXml写入的XML文件
        /// </summary>
        public DataTable _ReadXmlToDt(string pFilePath)
        {
            DataTable dt = new DataTable();
            dt.ReadXml(pFilePath);
            return dt;
        }
    }
}
