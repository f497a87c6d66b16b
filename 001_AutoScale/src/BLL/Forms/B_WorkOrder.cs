using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// Modbus接口用的工单信息: FormulaCode, TargetBatchNum
        /// </summary>
        public DataTable GetWorkOrderInfoForModbus(string WorkOrder)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [FormulaCode],[TargetBatchNum] from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrder));
        }
    }
}
