using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 手动/自动秤站(ManualAutoScale, ManualAutoScale_OPC)的工单排程
    /// </summary>
    public partial class B_ManualScale
    {
        /// <summary>
        /// 本站未完成的工单, 按生产顺序(计量中的优先, 再按插单与排程): 工单号、批次数(BatchNum)、状态(OrderState)
        /// </summary>
        public DataSet GetWorkOrderSchedule(string MachineID)
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            ds.Tables.Add(db.ExecuteDataTable("select [WorkOrderNo],[TargetBatchNum] as [BatchNum],[OrderState] from [t_WorkOrder] "
                + "where [MachineID]=@MachineID and [OrderState]<3 order by [OrderState] desc,[IsJump] desc,[Sort],[WorkOrderNo]", db.CreateParameter("@MachineID", MachineID)));
            return ds;
        }
    }
}
