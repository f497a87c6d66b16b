/*
 * Reads and updates single work orders by order number: one query returns the formula code and
 * target batch count, and the other records the bucket stock stage.
 */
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
            // An unknown order number yields a table with no rows, so callers check the row count.
            return db.ExecuteDataTable("select [FormulaCode],[TargetBatchNum] from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrder));
        }

        /// <summary>
        /// 记下工单的料桶库存阶段(如第一批下载完成时的下料称量中, 完成时的进桶退库存)
        /// </summary>
        public void BucketStockWorkOrder(string WorkOrderNo, int State)
        {
            DB db = new DB();
            // An unknown order number updates no row, and the stage is stored as given, with no
            // check of its range.
            db.ExecuteNonQuery("update [t_WorkOrder] set [BucketStockState]=@State where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@State", State), db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }
    }
}
