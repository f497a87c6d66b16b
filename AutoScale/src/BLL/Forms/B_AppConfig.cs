using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 系统程序参数(表 t_AppConfig)
    /// </summary>
    public class B_AppConfig
    {
        /// <summary>
        /// 程序参数列表: ConfigKey, ConfigValue, Notes, 按 ConfigKey 排序
        /// </summary>
        public DataTable GetAppConfigList()
        {
            return new DB().ExecuteDataTable("select [ConfigKey],[ConfigValue],[Notes] from [t_AppConfig] order by [ConfigKey]");
        }

        /// <summary>
        /// 存程序参数的值(ConfigKey, ConfigValue 两列)
        /// </summary>
        public void SaveAppConfig(DataTable dt)
        {
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
                db.ExecuteNonQuery("update [t_AppConfig] set [ConfigValue]=@ConfigValue where [ConfigKey]=@ConfigKey",
                    db.CreateParameter("@ConfigValue", dr["ConfigValue"]), db.CreateParameter("@ConfigKey", dr["ConfigKey"]));
        }
    }
}
