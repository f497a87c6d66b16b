using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 机台 IO/参数设定(表 t_IO_Config: 每笔一个 PLC 地址)
    /// </summary>
    public partial class B_SystemConfig
    {
        /// <summary>
        /// 一机台一组的设定: id, IOName, IOAddress, IOValue, UpdateTime(按 id)
        /// </summary>
        public DataTable GetIO_Config(string MachineCode, string IOGroup)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [id],[IOName],[IOAddress],[IOValue],[UpdateTime] from [t_IO_Config] where [MachineCode]=@MachineCode and [IOGroup]=@IOGroup order by [id]",
                db.CreateParameter("@MachineCode", MachineCode), db.CreateParameter("@IOGroup", IOGroup));
        }
    }
}
