/*
 * Handles the jump-in orders of one station's queue in t_WorkOrder. GetSwitchWorkOrder lists a
 * station's waiting orders flagged IsJump, ordered by Sort. SwitchWorkOrder then swaps Sort values
 * between one of those orders and the running order, so the inserted order takes the running one's
 * place. EndWorkOrderForManualScale moves a station's order in state 2 straight to state 3.
 */
using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.AWS
{
    /// <summary>
    /// 秤站的插单(表 t_WorkOrder: 插单 IsJump 1, 排程 Sort; 状态 0 待生产, 1 中断待续, 2 计量中, 3 计量完成)
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 本站待插入的工单: 待生产且标为插单的, 按排程; 列 id, SortID(其排程号)
        /// </summary>
        public DataTable GetSwitchWorkOrder(int MachineID)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [id],[Sort] as [SortID] from [t_WorkOrder] where [MachineID]=@MachineID and [OrderState]=0 and [IsJump]=1 order by [Sort],[WorkOrderNo]",
                db.CreateParameter("@MachineID", MachineID));
        }

        /// <summary>
        /// 插单: 工单 id 排到正在生产的 WorkOrderNo 之前(取其排程号, 状态同中断待续),
        /// WorkOrderNo 换到插入工单原来的排程号 SortID; 正在生产的工单由秤站在本批结束后置为中断待续(1)
        /// </summary>
        public void SwitchWorkOrder(string WorkOrderNo, int id, int SortID)
        {
            DB db = new DB();
            // Sort is read before either update because the second update overwrites it. A missing
            // order or null Sort gives 0. Example: running Sort 5 and SortID 9 give the inserted
            // order 5 and the running order 9.
            object sort = db.ExecuteScalar("select [Sort] from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo", db.CreateParameter("@WorkOrderNo", WorkOrderNo));
            // State 1 places the inserted order among the interrupted orders waiting to resume.
            db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=1,[Sort]=@Sort,[UpdateTime]=@UpdateTime where [id]=@id",
                db.CreateParameter("@Sort", sort == null || sort == DBNull.Value ? 0 : Convert.ToInt32(sort)), db.CreateParameter("@UpdateTime", DateTime.Now), db.CreateParameter("@id", id));
            // IsJump is cleared on the WorkOrderNo row, while the id row keeps its flag.
            db.ExecuteNonQuery("update [t_WorkOrder] set [IsJump]=0,[Sort]=@SortID,[UpdateTime]=@UpdateTime where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@SortID", SortID), db.CreateParameter("@UpdateTime", DateTime.Now), db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// 强制结束: 站(料桶) MachineID 计量中的工单记为计量完成
        /// </summary>
        public void EndWorkOrderForManualScale(int MachineID)
        {
            DB db = new DB();
            // Only rows in state 2 change, and FinishTime and UpdateTime share one instant.
            db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=3,[FinishTime]=@Now,[UpdateTime]=@Now where [MachineID]=@MachineID and [OrderState]=2",
                db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@MachineID", MachineID));
        }
    }
}
