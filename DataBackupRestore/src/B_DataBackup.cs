/*
 * Reads and writes the single backup settings row (id 1) and runs SQL Server backup and restore of
 * the program's own database. The database name comes from the configured connection string and is
 * bracket-quoted into the T-SQL text, while file paths always go in as parameters. Backup also
 * removes old .bak files from the backup directory once the new backup has been written.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using UserAuthority.dbHelper;

namespace DataBackupRestore
{
    /// <summary>
    /// 数据库备份与还原(SQL Server 的 BACKUP/RESTORE DATABASE, 备份文件在数据库服务器的磁盘上)与备份设置(t_DBAutoBackupConfig, id 1)
    /// </summary>
    public class B_DataBackup
    {
        /// <summary>
        /// 程序的数据库名(连接字符串的 Initial Catalog / Database)
        /// </summary>
        public string DatabaseName()
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder() { ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString };
            object name;
            // The connection string builder matches keys without regard to case; Initial Catalog
            // is tried first and Database only when it is absent.
            return b.TryGetValue("Initial Catalog", out name) || b.TryGetValue("Database", out name) ? name.ToString() : "";
        }

        private string Quoted()
        {
            // Doubling every closing bracket keeps the name one T-SQL identifier, so a name a]b
            // becomes [a]]b].
            return "[" + DatabaseName().Replace("]", "]]") + "]";
        }

        public DBAutoBackupConfigModel GetConfig()
        {
            DataTable dt = new DB().ExecuteDataTable("select [id],[BackupPath],[DeleteFileWeeks] from [t_DBAutoBackupConfig] where [id]=1");
            DBAutoBackupConfigModel m = new DBAutoBackupConfigModel() { id = 1 };
            // When no row with id 1 exists, the model comes back with only id set. A DBNull
            // DeleteFileWeeks would make Convert.ToInt32 throw.
            if (dt.Rows.Count > 0)
            {
                m.BackupPath = dt.Rows[0]["BackupPath"].ToString();
                m.DeleteFileWeeks = Convert.ToInt32(dt.Rows[0]["DeleteFileWeeks"]);
            }
            return m;
        }

        public void SaveConfig(DBAutoBackupConfigModel m)
        {
            DB db = new DB();
            // Deleting before inserting leaves exactly one row with id 1, whether or not such a
            // row existed before.
            db.ExecuteNonQuery("delete from [t_DBAutoBackupConfig] where [id]=1");
            db.ExecuteNonQuery("insert into [t_DBAutoBackupConfig]([id],[BackupPath],[DeleteFileWeeks]) values(1,@BackupPath,@DeleteFileWeeks)",
                db.CreateParameter("@BackupPath", m.BackupPath), db.CreateParameter("@DeleteFileWeeks", m.DeleteFileWeeks));
        }

        /// <summary>
        /// 备份到 BackupPath 下的 数据库名_yyyyMMddHHmmss.bak, 再删除该目录中早于 DeleteFileWeeks 周的 .bak(0 不删); 回传备份文件
        /// </summary>
        public string Backup(DBAutoBackupConfigModel m)
        {
            string file = Path.Combine(m.BackupPath, DatabaseName() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak");
            DB db = new DB();
            // WITH INIT overwrites any backup sets already in that file. The database name cannot
            // be passed as a parameter, so it is quoted into the text.
            db.ExecuteNonQuery("BACKUP DATABASE " + Quoted() + " TO DISK=@File WITH INIT", db.CreateParameter("@File", file));
            if (m.DeleteFileWeeks > 0 && Directory.Exists(m.BackupPath))
            {
                foreach (string f in Directory.GetFiles(m.BackupPath, "*.bak"))
                {
                    // Example: with DeleteFileWeeks 2, every .bak in the directory last written
                    // more than 14 days ago is deleted. The file just written is newer than that
                    // cutoff, so it is kept.
                    if (File.GetLastWriteTime(f) < DateTime.Now.AddDays(-7 * m.DeleteFileWeeks)) File.Delete(f);
                }
            }
            return file;
        }

        /// <summary>
        /// 以备份文件覆盖数据库(先断开其他连接, 还原后恢复多用户)
        /// </summary>
        public void Restore(string file)
        {
            string name = Quoted();
            DB db = new DB();
            // Switching to master and forcing single-user mode with immediate rollback ends the
            // other sessions, so RESTORE can take the database. REPLACE lets it overwrite the
            // existing one, and MULTI_USER reopens it afterwards.
            db.ExecuteNonQuery("USE [master]; ALTER DATABASE " + name + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE; RESTORE DATABASE " + name
                + " FROM DISK=@File WITH REPLACE; ALTER DATABASE " + name + " SET MULTI_USER;", db.CreateParameter("@File", file));
        }
    }
}
