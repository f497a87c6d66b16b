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
    }
}
