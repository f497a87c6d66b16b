/*
 * Wraps provider-neutral ADO.NET access. Every public call opens its own connection from the
 * configured connection string, builds a command with optional parameters, runs it, and disposes
 * everything before it returns. The provider factory is looked up by the configured provider name
 * on each call, so CreateParameter makes parameters that match the connection. ExecuteSqlTran_1 is
 * the only path that runs several statements on one connection inside one transaction.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace UserAuthority.dbHelper
{
    /// <summary>
    /// 数据库访问: 连接字符串与数据提供程序取自配置文件的 connectionStrings "ConnectionString"
    /// (providerName 经 DbProviderFactories 取得工厂)
    /// </summary>
    public class DB
    {
        private static DbProviderFactory GetFactory()
        {
            // This throws if the ConnectionString entry is missing from the configuration.
            return DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["ConnectionString"].ProviderName);
        }

        private static DbConnection OpenConnection()
        {
            DbConnection conn = GetFactory().CreateConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
            // The connection comes back open, and the caller owns it and must dispose it.
            conn.Open();
            return conn;
        }

        private static DbCommand CreateCommand(DbConnection conn, string sql, DbParameter[] parameters)
        {
            DbCommand cmd = conn.CreateCommand();
            // The MariaDB stand-in (provider MySqlConnector) gets the T-SQL adapted by stubs/mariadb/TSql.cs
            cmd.CommandText = ConfigurationManager.ConnectionStrings["ConnectionString"].ProviderName == "MySqlConnector" ? MariaDbStandIn.TSql.ToMariaDb(sql) : sql;
            // A null array means the SQL runs with no parameters.
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }

        /// <summary>
        /// 新建参数(@name)
        /// </summary>
        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter p = GetFactory().CreateParameter();
            p.ParameterName = name;
            // A null value becomes DBNull.Value, so it is sent as SQL NULL.
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public DataTable ExecuteDataTable(string sql, params DbParameter[] parameters)
        {
            using (DbConnection conn = OpenConnection())
            using (DbCommand cmd = CreateCommand(conn, sql, parameters))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                DataTable dt = new DataTable();
                // Load reads every row before the reader and the connection are disposed, so the
                // table can still be used afterwards.
                dt.Load(reader);
                return dt;
            }
        }

        public int ExecuteNonQuery(string sql, params DbParameter[] parameters)
        {
            using (DbConnection conn = OpenConnection())
            using (DbCommand cmd = CreateCommand(conn, sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string sql, params DbParameter[] parameters)
        {
            using (DbConnection conn = OpenConnection())
            using (DbCommand cmd = CreateCommand(conn, sql, parameters))
            {
                // Returns the first column of the first row, or null when no rows come back.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句; 任一条失败则全部回滚, 返回false
        /// </summary>
        public bool ExecuteSqlTran_1(ArrayList sqlList)
        {
            // Failures while opening the connection or starting the transaction happen outside the
            // try, so they propagate instead of returning false.
            using (DbConnection conn = OpenConnection())
            using (DbTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // Each element becomes SQL through ToString, and an empty list commits nothing
                    // and returns true.
                    foreach (object sql in sqlList)
                    {
                        using (DbCommand cmd = CreateCommand(conn, sql.ToString(), null))
                        {
                            // Each command must be enlisted in the transaction so that all
                            // statements commit or roll back together.
                            cmd.Transaction = tran;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                    return true;
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
        }
    }
}
