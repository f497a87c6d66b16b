using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面的工单队列与跳单 (start windows and the older machine windows)
    /// </summary>
    public partial class B_MainForm
    {
        /// <summary>
        /// 生产队列: 未完工的工单, 按产线取单的次序(计量中的在前, 其次按建立时间):
        /// WorkOrderNo, BatchNum(目标批次), FormulaCode, FormulaName, OrderState
        /// </summary>
        public DataTable GetWorkOrderList()
        {
            return new DB().ExecuteDataTable("select w.[WorkOrderNo],w.[TargetBatchNum] as [BatchNum],w.[FormulaCode],f.[FormulaName],w.[OrderState] "
                + "from [t_WorkOrder] w left join [t_Formula] f on f.[GUID]=w.[FormulaGUID] where w.[OrderState]<3 order by w.[OrderState] desc,w.[CreateTime],w.[WorkOrderNo]");
        }

        /// <summary>
        /// 可否跳单: 还有等待计量(OrderState 0)的工单可接上
        /// </summary>
        public bool CanJumpOrderQueue()
        {
            return Convert.ToInt32(new DB().ExecuteScalar("select count(*) from [t_WorkOrder] where [OrderState]=0")) > 0;
        }

        /// <summary>
        /// 跳单: 工单回到等待(OrderState 0), 记为跳过(IsJump 1)并排到队列最后(CreateTime 取现在)
        /// </summary>
        public void UpdateJumpState(string WorkOrderNo)
        {
            DB db = new DB();
            db.ExecuteNonQuery("update [t_WorkOrder] set [OrderState]=0,[IsJump]=1,[CreateTime]=@Now,[UpdateTime]=@Now where [WorkOrderNo]=@WorkOrderNo",
                db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@WorkOrderNo", WorkOrderNo));
        }
    }
}
