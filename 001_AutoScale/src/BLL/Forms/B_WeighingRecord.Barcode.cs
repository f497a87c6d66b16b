using System;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 批次条码: 前缀加流水号(6 位); 流水号按 SerialKey 记在 t_AppConfig, 每取一次加 1
        /// </summary>
        public string GetBarcode(string Prefix, string SerialKey)
        {
            DB db = new DB();
            object last = db.ExecuteScalar("select [ConfigValue] from [t_AppConfig] where [ConfigKey]=@Key", db.CreateParameter("@Key", SerialKey));
            int serial = last == null || last == DBNull.Value ? 1 : int.Parse(last.ToString()) + 1;
            if (last == null)
                db.ExecuteNonQuery("insert into [t_AppConfig]([ConfigKey],[ConfigValue]) values(@Key,@Value)", db.CreateParameter("@Key", SerialKey), db.CreateParameter("@Value", serial.ToString()));
            else
                db.ExecuteNonQuery("update [t_AppConfig] set [ConfigValue]=@Value where [ConfigKey]=@Key", db.CreateParameter("@Key", SerialKey), db.CreateParameter("@Value", serial.ToString()));
            return Prefix + serial.ToString("000000");
        }
    }
}
