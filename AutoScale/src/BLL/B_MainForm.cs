/*
 * Checks that the database answers a trivial query, then stores the outcome in the shared
 * Mtd.DatabaseConnectionOK flag and returns it.
 */
using System;
using Common;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面业务
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 测试数据库连接, 结果存入 Mtd.DatabaseConnectionOK(主界面据此提示 "Database connection failure");
        /// 连接失败只记日志, 不抛出
        /// </summary>
        public bool TestDBConn()
        {
            try
            {
                // Any exception counts as failure and is logged, not only connection errors.
                new DB().ExecuteScalar("select 1");
                Mtd.DatabaseConnectionOK = true;
            }
            catch (Exception ex)
            {
                Mtd.DatabaseConnectionOK = false;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
            // Returns the shared flag, so the caller sees the same value that other screens read
            // later.
            return Mtd.DatabaseConnectionOK;
        }
    }
}
