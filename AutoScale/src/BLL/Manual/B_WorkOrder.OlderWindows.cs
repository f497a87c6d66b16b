/*
 * Returns one machine's orders from state 2 to 0 so they are offered again. FinishBatchNum is left
 * alone, so the order query resumes at the first batch not yet recorded.
 */
using System;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Manual
{
    /// <summary>
    /// 手动/自动秤站(ManualAutoScale)的复位
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 复位: 本站停在计量中的工单回到待生产, 下次启动从其下一未完成批次续做
        /// </summary>
        public void UpdateWorkOrderState(string MachineID)
        {
            DB db = new DB();
            // Orders of other machines, and orders in any other state, are not touched.
            db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=0,[UpdateTime]=@UpdateTime where [MachineID]=@MachineID and [OrderState]=2",
                db.CreateParameter("@UpdateTime", DateTime.Now), db.CreateParameter("@MachineID", MachineID));
        }
    }
}
